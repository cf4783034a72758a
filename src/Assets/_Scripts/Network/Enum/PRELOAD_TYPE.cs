/*
 * Preload categories are numbered from 0 because None is -1, so Count is 7, the number of real
 * entries.
 */
namespace Creatures
{
    /// <summary>
    /// 프로그래스 카운트
    /// @brief 
    /// </summary>
    public enum PRELOAD_TYPE
    {
        None = -1,
        CREATURE,
        EFFECTCOMBAT,
        EFFECTNGUI,
        EFFECTNGUICOMMON,
        DUNGEONCOMMON,
        SYSTEMPREFAB,
        POPUPUI,
        Count,
    }
}
