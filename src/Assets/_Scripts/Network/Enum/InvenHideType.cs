/*
 * Values follow declaration order with MaxLevel as 0, so inserting a member renumbers every later
 * one.
 */
namespace Creatures
{
    public enum InvenHideType
    {
        MaxLevel,
        NotMaxLevel,
        NotMaxReinforce,
        DifferentRarity,
        Equipped,
        Upgrade,
        MaterialCreature,
        MaxRarity,
        Lock,
        NotTranscendence,

        AttackerType,
        BalanceType,
        DefenderType,
        HealerType,
        MageType,
    }
}
