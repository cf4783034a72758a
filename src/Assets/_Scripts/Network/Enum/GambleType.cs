namespace Creatures
{
    ///
    /// @brief 강화 타입.
    ///
    public enum GambleType
    {
        NoRetry = 0, //< 기본형 강화.
        Retry, //< 재도전 강화.
        EventGamble, //< 이벤트 강화.
        FirstGamble, //< 첫 뽑기 (다시 뽑기 없음).
    }
}
