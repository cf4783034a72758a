namespace Creatures
{
    /// <summary>
    /// PVP 튜토리얼의 상태
    /// @brief 
    /// </summary>
    public enum PVPTUTO_STATE
    {
        NONE = 0,
        RUNNING,
        COMPLETE,
    }
}
