/*
 * Popup styles; NONE is -1, so DEFAULT starts at 0.
 */
namespace Creatures
{
    public enum ItemPopupStyle
    {
        NONE = -1,
        DEFAULT = 0,
        ITEMBOOK,

        INFO,
        INFO_NOGETINFO,
    }
}
