using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 어디서나 쓰는 말풍선 툴팁. 프리팹 "UI/GlobalTooltip" 의 부품 1 라벨에 글을 보이고 잠시 뒤 닫는다.
	/// 버튼에 new EventDelegate(GlobalTooltip.instance, "TooltipOpen") 으로 붙여 쓴다.
	/// </summary>
	public class GlobalTooltip : MonoSingleton<GlobalTooltip>
	{
		enum Parts
		{
			Text = 1,
		}

		const float SHOW_TIME = 3f;

		GameObject _tooltip;
		UILabel _textLabel;
		int _defaultFontSize;

		public void Awake()
		{
			_tooltip = ResourceLoader.CreatePrefab("UI/", "GlobalTooltip.prefab", transform);

			// parent 연결
			if (null != FindObjectOfType<UIRoot>())
			{
				transform.parent = FindObjectOfType<UIRoot>().transform;
			}

			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.one;

			_textLabel = UI.GetPart<UILabel>(UI.GetUIChildList<GameObject>(_tooltip), (int)Parts.Text);
			if (null == _textLabel)
			{
				_tooltip = null;
				return;
			}
			_defaultFontSize = _textLabel.fontSize;
			_tooltip.SetActive(false);
		}

		// 툴팁 자리는 프리팹이 정한 한 곳이다
		public static void OpenTooltip(string text, ToolTipAlign align)
		{
			instance.Open(text, instance._defaultFontSize);
		}

		public void TooltipOpen(string text)
		{
			Open(text, _defaultFontSize);
		}

		public void OpenTooltipGrownUp(string text)
		{
			Open(text, _defaultFontSize);
		}

		public void OpenSkillTooltip(string text, int fontSize)
		{
			Open(text, fontSize);
		}

		public void CloseTooltip()
		{
			CancelInvoke("CloseTooltip");
			if (null != _tooltip)
			{
				_tooltip.SetActive(false);
			}
		}

		void Open(string text, int fontSize)
		{
			if (null == _tooltip)
			{
				return;
			}

			_textLabel.fontSize = fontSize;
			_textLabel.text = text;
			_tooltip.SetActive(true);

			CancelInvoke("CloseTooltip");
			Invoke("CloseTooltip", SHOW_TIME);
		}
	}
}
