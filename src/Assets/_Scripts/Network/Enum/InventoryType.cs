/*
 * Inventory kinds are numbered from 0, CreatureInv first and RuneInv as 4.
 */
namespace Creatures
{
    public enum InventoryType
    {
        CreatureInv,
        WeaponInv,
        ProtectionInv,
        AccessoryInv,
        RuneInv,
    }
}
