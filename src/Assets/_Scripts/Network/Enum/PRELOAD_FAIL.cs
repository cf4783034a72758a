namespace Creatures
{
    /// <summary>
    /// 프리로드 결과
    /// @brief 
    /// </summary>
    public enum PRELOAD_FAIL
    {
        None = -1,

        FAIL,
        FAIL_LOADGAMEDATA,
        SUCCESS,
    }
}
