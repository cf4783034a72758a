using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 게임 언어와 그 언어의 글꼴, 문구.
	/// 고른 언어는 기기에 저장해 두고 (PlayerPrefs), 다음 실행 때 언어 선택 팝업 없이 쓴다.
	/// </summary>
	public static class FontManager
	{
		const string LanguageKey = "Creatures_Language";

		/// <summary>
		/// 저장된 언어 (고른 적이 없으면 None)
		/// </summary>
		public static Language GetLanguage()
		{
			return (Language)PlayerPrefs.GetInt(LanguageKey, (int)Language.None);
		}

		public static void SetLanguage(Language language)
		{
			if (language == Language.None)
				return;

			PlayerPrefs.SetInt(LanguageKey, (int)language);
			PlayerPrefs.Save();
		}

		/// <summary>
		/// NGUI Localization 의 언어를 바꾼다 (Localization.Get 이 그 언어의 문구를 준다)
		/// </summary>
		public static void ChangeLocalizationText(Language language)
		{
			Localization.language = language.ToString();
		}

		/// <summary>
		/// UI 글꼴을 그 언어의 것으로.
		/// 이 빌드의 UI(NGUI 대역)에는 글꼴 자원이 없어 바꿀 것이 없다. 글자는 Localization 문구로 바뀐다.
		/// </summary>
		public static void ChangeUIFont(Language language)
		{
		}
	}
}
