namespace Creatures
{
    /// <summary>
    /// 유도 팝업 타입
    /// @brief 
    /// </summary>
    public enum InducePopupType
    {
        None = 0, //< 없음
        GachaInduce, //< 가챠 유도
        PurchaseInduce, //< 판매 유도
    }
}
