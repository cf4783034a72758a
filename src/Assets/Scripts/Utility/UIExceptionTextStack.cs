/*
 * Shows a title and a row of copies of a given prefab. SetStackinfo must come first to store the
 * prefab and create an empty "grid" child; each UpdateStackinfo then destroys the grid's children
 * and builds value copies, copy i placed at _sellPadding times i.
 */
using UnityEngine;

public class StactViewer : MonoBehaviour {
	private GameObject _prefebObject;
	private UILabel _textTitle;

	private GameObject _gridObj;
	public Vector3 _sellPadding=Vector3.zero;

	// Use this for initialization
	void Start () {
		_textTitle = gameObject.transform.FindChild ( "TextViewer-Title" ).GetComponent<UILabel> ();
	}

	public void SetStackinfo(string title ,GameObject prefebObj)
	{
		if ( !title.Equals( string.Empty ) ) {
			_textTitle.text = title;
		}

		_prefebObject = prefebObj;
		
		_gridObj = new GameObject("grid");

		_gridObj.transform.parent = gameObject.transform;
		
		_gridObj.transform.localScale = new Vector3(1,1,1);
		_gridObj.transform.localPosition = Vector3.zero;
	}

	public void UpdateStackinfo(int value)
	{
		Transform[] obj = _gridObj.transform.GetComponentsInChildren<Transform>(true);
		
		for(int i=0;i<obj.Length;i++)
		{
			if(obj[i] == _gridObj.transform)
				continue;
			// Destroy takes effect at the end of the frame, so the old copies stay in the
			// hierarchy until then.
			Destroy(obj[i].gameObject);
		}
		
		
		for( int i = 0 ; i < value; i++)
		{
			GameObject gameObj=(GameObject)Instantiate(_prefebObject);
			gameObj.transform.parent = _gridObj.transform;
			gameObj.transform.localScale = new Vector3(1,1,1);
			// With padding (40, 0, 0) and value 3, the copies sit at x = 0, 40 and 80.
			gameObj.transform.localPosition = new Vector3(0f + _sellPadding.x*i, 0f+_sellPadding.y*i, 0f + _sellPadding.z*i);
		}
	}
}
