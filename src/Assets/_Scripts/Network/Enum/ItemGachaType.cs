/*
 * Normal, Premium and High are 1 to 3; Count is 4.
 */
namespace Creatures
{
    public enum ItemGachaType
    {
        None = 0,

        Normal,
        Premium,
        High,

        Count,
    }
}
