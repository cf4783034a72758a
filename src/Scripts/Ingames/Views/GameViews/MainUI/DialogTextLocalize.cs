using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
	/// <summary>
	/// 대화(스토리, 튜토리얼) 대사. 언어별 파일 "DialogText/Dialog_{언어}" 를 읽는다.
	/// 탭으로 나눈 열: 대화 이름, 말하는 이, 대사 (첫 줄은 머리글, 대사의 "\n" 은 줄바꿈).
	/// 같은 이름의 줄이 순서대로 한 대화가 된다.
	/// </summary>
	public static class DialogTextLocalize
	{
		public class DialogLine
		{
			public string _speaker;
			public string _text;
		}

		static Dictionary<string, List<DialogLine>> _dialogDic = new Dictionary<string, List<DialogLine>>();
		static Language _language = Language.None;

		public static void LoadDialogText(Language language)
		{
			_language = language;
			_dialogDic.Clear();

			TextAsset asset = ResourceLoader.LoadResource("DialogText/Dialog_" + language.ToString(), typeof(TextAsset)) as TextAsset;
			if (asset == null)
			{
				Debug.LogWarning("DialogTextLocalize.cs> no dialog text : " + language);
				return;
			}

			string[] rows = asset.text.Split('\n');
			for (int i = 1; i < rows.Length; i++)
			{
				string[] cols = rows[i].TrimEnd('\r').Split('\t');
				if (cols.Length < 3 || string.IsNullOrEmpty(cols[0]))
					continue;

				List<DialogLine> lineList;
				if (!_dialogDic.TryGetValue(cols[0], out lineList))
				{
					lineList = new List<DialogLine>();
					_dialogDic.Add(cols[0], lineList);
				}

				DialogLine line = new DialogLine();
				line._speaker = cols[1];
				line._text = cols[2].Replace("\\n", "\n");
				lineList.Add(line);
			}
		}

		/// <summary>
		/// 지금 언어의 대화. 없으면 null.
		/// </summary>
		public static List<DialogLine> GetDialog(string dialogName)
		{
			if (_language != CreaturesConfig._language)
				LoadDialogText(CreaturesConfig._language);

			List<DialogLine> lineList;
			if (dialogName == null || !_dialogDic.TryGetValue(dialogName, out lineList))
				return null;

			return lineList;
		}
	}
}
