namespace Creatures
{
    /// <summary>
    /// 길드 보조 어빌리티 (테이블 열 값)
    /// </summary>
    public enum SubAbilityType
    {
        None = 0,
        ApIncreaseRatio,
        BpIncareseRatio,
        CreatureExpRatio,
        EnforceRateRatio,
        EvolveCostReduceRatio,
        LevelupCostReduceRatio,
        MixCostReduceRatio,
        UserExpRatio,
    }
}
