namespace Creatures
{
    /// <summary>
    /// 개선된 아이템 팝업
    /// @brief 
    /// </summary>
    public enum ITEMPOPUP_SIMPLEINFO_TYPE
    {
        NONE = -1,
        DEFAULT = 0,
        EVOLUTION_RESULT,
        INFO,
    }
}
