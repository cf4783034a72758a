using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 텍스트 리소스를 줄 목록으로 읽는다 (튜토리얼 스크립트 "TutorialData/파일").
	/// </summary>
	public static class ReadLineTXT
	{
		public static List<string> LoadTxtForLines(string folder, string fileName)
		{
			List<string> lines = new List<string>();

			TextAsset textAsset = ResourceLoader.LoadResource(folder, fileName, typeof(TextAsset)) as TextAsset;
			if (null == textAsset)
			{
				Debug.LogError("ReadLineTXT.cs> no text : " + folder + "/" + fileName);
				return lines;
			}

			string[] splitLines = textAsset.text.Split('\n');
			for (int i = 0; i < splitLines.Length; i++)
				lines.Add(splitLines[i].TrimEnd('\r'));

			return lines;
		}
	}
}
