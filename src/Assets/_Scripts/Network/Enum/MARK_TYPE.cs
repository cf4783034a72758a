namespace Creatures
{
    /// <summary>
    /// 컨텐츠 마크 타입
    /// @brief 
    /// </summary>
    public enum MARK_TYPE
    {
        NONE = -1,

        DISABLE_BY_PACKET,
        DISABLE_BY_OPEN,
    }
}
