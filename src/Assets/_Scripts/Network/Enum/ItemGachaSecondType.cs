/*
 * Item gacha subtypes run from 1 (All) to 7 (WPA); None is 0 and Count is 8.
 */
using System.Text;

namespace Creatures
{
    ///
    /// @brief 가챠2타입
    ///
    public enum ItemGachaSecondType
    {
        None = 0,

        All,
        Weapon,
        Protection,
        Accessory,
        Rune,
        Dedicated,
        WPA,

        Count,
    }
}
