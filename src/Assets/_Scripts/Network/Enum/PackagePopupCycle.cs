namespace Creatures
{
    /// <summary>
    /// 패키지 판촉 팝업을 다시 띄우는 주기 (서버 popup_list 의 second_period)
    /// 마지막 구매가 이 주기 안이면 띄우지 않는다.
    /// </summary>
    public enum PackagePopupCycle
    {
        None = 0,
        Day,
        Week,
        Month,
        Always,                                         // 한 번 사면 다시 띄우지 않는다.
    }
}
