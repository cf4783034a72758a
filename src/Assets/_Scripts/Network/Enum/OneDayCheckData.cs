namespace Creatures
{
    ///
    /// @brief 하루 체크 데이터.
    ///
    public struct OneDayCheckData
    {
        public string _url; //< Url.
        public int _year; //< 년.
        public int _month; //< 월.
        public int _day; //< 일.
    }
}
