/*
 * Shows a title and value in two child labels found by name. Each update looks the labels up again
 * if either is missing, so updates work before Start has run, and an empty title leaves the old
 * title shown.
 */
using UnityEngine;

public class TextViewer : MonoBehaviour {
	
	private UILabel _textTitle;
	private UILabel _textValue;
	
	// Use this for initialization
	void Start () {
		_textTitle = gameObject.transform.FindChild ( "02_textTitle" ).GetComponent<UILabel> ();
		_textValue = gameObject.transform.FindChild ( "01_textValue" ).GetComponent<UILabel> ();
	}
	
	public void UpdateTextinfo( string title, string value )
	{
		if( _textTitle == null ) Start();
		if( _textValue == null ) Start();

		if ( !title.Equals( string.Empty ) ) {
			_textTitle.text = title;
		}

		_textValue.text = value;
	}

	public void UpdateTextinfo( string value ){

		if( _textTitle == null ) Start();
		if( _textValue == null ) Start();

		_textValue.text = value;
	}
}
