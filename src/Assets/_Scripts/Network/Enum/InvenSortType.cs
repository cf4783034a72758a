namespace Creatures
{
    ///
    /// @brief 영웅 보유 정렬 타입
    ///
    public enum InvenSortType
    {
        None = -1,
        Grade,
        Rarity,
        Level,
        Elemental,
        Cost,
        Race,
        Class,

        Count,
    }
}
