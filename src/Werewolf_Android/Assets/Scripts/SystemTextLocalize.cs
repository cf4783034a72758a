using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
    /// <summary>
    /// 시스템 문구 (언어 선택, 약관, 패치처럼 게임 데이터를 받기 전에 쓰는 문구).
    /// "SystemText/SystemTextLocalize" : 탭으로 나눈 열, 첫 줄은 "Key" 와 언어 이름들, 다음 줄부터 키와 언어별 문구.
    /// 언어에 문구가 없으면 영어, 그것도 없으면 키를 돌려준다.
    /// </summary>
    public class SystemTextLocalize : GSingleton<SystemTextLocalize>
    {
        private Dictionary<string, List<LanguageData>> _textDic = new Dictionary<string, List<LanguageData>>();

        public SystemTextLocalize()
        {
            TextAsset asset = ResourceLoader.LoadResource("SystemText/SystemTextLocalize", typeof(TextAsset)) as TextAsset;
            if (asset == null)
            {
                Debug.LogError("SystemTextLocalize.cs> not found : SystemText/SystemTextLocalize");
                return;
            }

            string[] rows = asset.text.Split('\n');
            string[] languages = rows[0].TrimEnd('\r').Split('\t');

            for (int i = 1; i < rows.Length; i++)
            {
                string[] cols = rows[i].TrimEnd('\r').Split('\t');
                if (cols.Length <= 1)
                    continue;

                List<LanguageData> textList = new List<LanguageData>();
                for (int j = 1; j < cols.Length && j < languages.Length; j++)
                {
                    LanguageData data = new LanguageData();
                    data._language = languages[j];
                    data._text = cols[j].Replace("\\n", "\n");
                    textList.Add(data);
                }

                _textDic[cols[0]] = textList;
            }
        }

        /// <summary>
        /// 지금 언어(CreaturesConfig._language)의 문구
        /// </summary>
        public string GetText(string key)
        {
            return GetText(key, CreaturesConfig._language);
        }

        public string GetText(string key, Language language)
        {
            List<LanguageData> textList;
            if (key == null || !_textDic.TryGetValue(key, out textList))
                return key;

            string text = FindText(textList, language.ToString());
            if (string.IsNullOrEmpty(text))
                text = FindText(textList, Language.English.ToString());

            return string.IsNullOrEmpty(text) ? key : text;
        }

        private string FindText(List<LanguageData> textList, string language)
        {
            for (int i = 0; i < textList.Count; i++)
            {
                if (textList[i]._language == language)
                    return textList[i]._text;
            }

            return null;
        }
    }
}
