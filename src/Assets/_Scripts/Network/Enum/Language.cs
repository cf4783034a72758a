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
        Turkish,

        Count,

        // "언어 없음" 의 다른 표기 (테이블들이 이 이름으로 씀)
        NONE = None, none = None, Unknown = None, UNKNOWN = None, Undefined = None,
        Invalid = None, __NULL = None, ALL = None, kor = None, fr = None,
        Max_Count = Count,
    }
    public struct LanguageData
    {
        public string _language;			// 언어
        public string _text;				// 텍스트
    }
}
