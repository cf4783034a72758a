namespace Creatures
{
    ///
    /// @brief 이밴트 보너스 타입.
    ///
    public enum EventBonusType
    {
        ApBonus = 0, //< AP 보너스.
        ExpBonus, //< 경험치 보너스.
        GoldBonus, //< 골드 보너스.
        DropBonus,  //< 드랍 보너스.
        CrystalBonus, //< 크리스탈 보너스.
    }
}
