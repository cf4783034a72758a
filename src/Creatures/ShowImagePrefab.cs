using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 튜토리얼 도움말 이미지 (EffectUI 프리팹) : 누르면 닫고 튜토리얼을 이어간다.
	/// </summary>
	public class ShowImagePrefab : MonoBehaviour
	{
		private readonly float _minShowTime = 0.5f;		//바로 닫히지 않도록

		private float _showTime = 0.0f;

		private void Start()
		{
			UIButton[] buttons = GetComponentsInChildren<UIButton>(true);
			for (int i = 0; i < buttons.Length; i++)
				EventDelegate.Add(buttons[i].onClick, CloseImage);
		}

		private void Update()
		{
			_showTime += Time.unscaledDeltaTime;

			if (_showTime >= _minShowTime && Input.GetMouseButtonUp(0))
				CloseImage();
		}

		private void CloseImage()
		{
			if (_showTime < _minShowTime)
				return;

			GameHandler.tutorial.isShowImage = false;
			Destroy(gameObject);
		}
	}
}
