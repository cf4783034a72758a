namespace Creatures
{
    ///
    /// @brief 리그 타입.
    ///
    public enum LeagueType
    {
        None = 0, //< 없음.
        Unrank = 1, //< Unrank.
        Bronze3 = 2, //< 브론즈3rd.
        Bronze2 = 3, //< 브론즈2nd
        Bronze1 = 4, //< 브론즈1st
        Silver3 = 5, //< 실버3rd.
        Silver2 = 6, //< 실버2nd
        Silver1 = 7, //< 실버1st
        Gold3 = 8, //< 금3rd.
        Gold2 = 9, //< 금2nd
        Gold1 = 10, //< 금1st
        Platinum3 = 11, //< 백금3rd.
        Platinum2 = 12, //< 백금2nd
        Platinum1 = 13, //< 백금1st
        Diamond3 = 14, //< 금강3rd.
        Diamond2 = 15, //< 금강2nd
        Diamond1 = 16, //< 금강1st
        Master = 17, //< 마스터.

        Count = 18, //< 개수.

        Challenge = 19, //< 도전 리그 (리그 표에 없는 번호: 보상과 정보 목록에서 뺀다).
    }
}
