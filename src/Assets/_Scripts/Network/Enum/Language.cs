namespace Creatures
{
    ///
    /// @brief 언어
    ///
    public enum Language
    {
        None = 0,

        Korean,
        English,
        TraditionalCN,
        SimplifiedCN,
        Thai,
        Vietnamese,
        Japanese,

        Count,
    }
    public struct LanguageData
    {
        public string _language;			// 언어
        public string _text;				// 텍스트
    }
}
