/*
 * Lists four item slot kinds, numbered zero to three in order.
 */
namespace creatures
{
    public enum ItemSlot
    {
        WEAPON          = 0,
        PROTECTION      = 1,
        ACCESSORY       = 2,
        RUNE            = 3,
    }
}
