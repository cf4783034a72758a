/*
 * Maps game enums to UI colors: elements to fixed tints, creature types to arrow and health-gauge
 * colors by side, and races to a creature-book text color. Each method is a plain lookup with a
 * fallback for unmatched input.
 */
using UnityEngine;

namespace Creatures
{
    public static class UIColor
    {
        /// <summary>
        /// These are static fields, not constants, so they can be reassigned at runtime, and
        /// GetUIColor returns whatever they hold at the time of the call.
        /// </summary>
        public static Color fireUIColor = new Color(1f, 0.2f, 0.2f, 1f);
        public static Color waterUIColor = new Color(0.2f, 0.5f, 1f, 1f);
        public static Color forestUIColor = new Color(0.4f, 0.8f, 0f, 1f);
        public static Color darkUIColor = new Color(0.5f, 0f, 1f, 1f);
        public static Color lightUIColor = new Color(1f, 0.8f, 0f, 1f);

        public static Color GetUIColor(ElementalType elemental)
        {
            switch (elemental)
            {
                case ElementalType.Fire: return fireUIColor;
                case ElementalType.Water: return waterUIColor;
                case ElementalType.Forest: return forestUIColor;
                case ElementalType.Dark: return darkUIColor;
                case ElementalType.Light: return lightUIColor;
                // An element with no case here, such as Neutral, gets opaque black.
                default: return new Color(0f, 0f, 0f, 1f);
            }
        }

        public static Color GetAttackArrowColor(CreatureType creatureType)
        {
            // White is the result for None and for any type not listed below.
            Color color = new Color32(255, 255, 255, 255);
            // Enemy-side types share red, Friend is green and player types are yellow. Color32
            // bytes convert to 0..1 floats, so 211 becomes about 0.83.
            switch (creatureType)
            {
                case CreatureType.TestEnemy:
                case CreatureType.Enemy:
                case CreatureType.NormalNPC:
                case CreatureType.DivdeNPC:
                case CreatureType.BigBossNPC:
                case CreatureType.BigBossCombineNPC:
                    color = new Color32(211, 31, 27, 255);
                    break;
                case CreatureType.Friend:
                    color = new Color32(160, 255, 90, 255);
                    break;
                case CreatureType.Player:
                case CreatureType.TestPlayer:
                    color = new Color32(255, 211, 15, 255);
                    break;
            }
            return color;
        }

        public static Color GetHealthGaugeColor(CreatureType creatureType)
        {
            // Uses the same grouping and white fallback as GetAttackArrowColor, with different
            // shades.
            Color color = new Color32(255, 255, 255, 255);
            switch (creatureType)
            {
                case CreatureType.TestEnemy:
                case CreatureType.Enemy:
                case CreatureType.NormalNPC:
                case CreatureType.DivdeNPC:
                case CreatureType.BigBossNPC:
                case CreatureType.BigBossCombineNPC:
                    // Given as floats, this is about 247, 79, 77 in bytes; alpha defaults to 1.
                    color = new Color(0.97f, 0.31f, 0.30f);
                    break;
                case CreatureType.Friend:
                    color = new Color32(160, 220, 90, 255);
                    break;
                case CreatureType.Player:
                case CreatureType.TestPlayer:
                    color = new Color32(255, 220, 20, 255);
                    break;
            }
            return color;
        }

        public static Color GetCreatureBookContentsColor(RaceType raceType)
        {
            // Material gets white; every other race value gets green.
            if (raceType == RaceType.Material)
                return new Color32(255, 255, 255, 255);
            else
                return new Color32(193, 236, 55, 255);

        }

    }
}
