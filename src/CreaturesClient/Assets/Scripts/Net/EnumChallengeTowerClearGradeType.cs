/*
 * Ranks a challenge tower clear grade, with values rising from NONE through GOLD.
 */
namespace creatures
{
    public enum ChallengeTowerClearGradeType
    {
        NONE   = 0,
        BRONZE = 1,
        SILVER = 2,
        GOLD   = 3,
    };
}
