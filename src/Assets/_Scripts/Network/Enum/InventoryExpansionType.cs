/*
 * Numbered 1 to 6 after None, and Count is 7; the names match ItemType's expansion members, but
 * the values differ.
 */
namespace Creatures
{
    /// <summary>
    /// 인벤토리 확장 타입
    /// @brief 
    /// </summary>
    public enum InventoryExpansionType
    {
        None = 0,
        InventoryExpansion,             //1
        WeaponInventoryExpansion,
        ProtectionInventoryExpansion,
        AccessoryInventoryExpansion,
        RuneInventoryExpansion,
        DedicatedInventoryExpansion,

        Count, // 7
    }
}
