namespace Creatures
{
    ///
    /// @brief 포트레이트 상태.
    ///
    public enum PortraitState
    {
        Empty = 0, //< 비어있음.
        Unknown, //< 모름.
        Normal, //< 보통.
        Equipped, // 착용중.
        Checked, //< 체크.
        Upgrade, //< 승급가능.
    }
}
