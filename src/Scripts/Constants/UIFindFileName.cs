/*
 * Turns an element into the sprite or image name used for its icon or map illustration. Each
 * method is a switch with its own fallback for elements it does not list, and the fallbacks
 * differ.
 */
using UnityEngine;

namespace Creatures
{
    public static class UIFindFileName
    {
        public static string GetElementalIconFileName(ElementalType elemental)
        {
            switch (elemental)
            {
                case ElementalType.Fire: return "icon_elemental_fire";
                case ElementalType.Water: return "icon_elemental_water";
                case ElementalType.Forest: return "icon_elemental_forest";
                case ElementalType.Dark: return "icon_elemental_dark";
                case ElementalType.Light: return "icon_elemental_light";
                // Elements with no case, such as Neutral, get the neutral icon.
                default: return "icon_elemental_neutral";
            }
        }

        public static string GetInGameElementalIconFileName(ElementalType elemental)
        {
            switch (elemental)
            {
                case ElementalType.Fire: return "icon_ingame_elemental_fire";
                case ElementalType.Water: return "icon_ingame_elemental_water";
                // The in-game forest icon is named nature, unlike the forest name in
                // GetElementalIconFileName.
                case ElementalType.Forest: return "icon_ingame_elemental_nature";
                case ElementalType.Dark: return "icon_ingame_elemental_dark";
                case ElementalType.Light: return "icon_ingame_elemental_light";
                // Elements with no case, including Neutral, fall back to the fire icon.
                default: return "icon_ingame_elemental_fire";
            }
        }
        /// <summary>
        /// Numbers run Fire 01, Water 02, Forest 03, Light 04, Dark 05, Neutral 06; Light comes
        /// before Dark here, the reverse of the other two methods' order.
        /// </summary>
        public static string GetDungeonMapIllust(ElementalType elemental)
        {
            switch (elemental)
            {
                case ElementalType.Fire: return "img_deck_01";
                case ElementalType.Water: return "img_deck_02";
                case ElementalType.Forest: return "img_deck_03";
                case ElementalType.Light: return "img_deck_04";
                case ElementalType.Dark: return "img_deck_05";
                case ElementalType.Neutral: return "img_deck_06";
                // Any element with no case returns the Fire illustration.
                default: return "img_deck_01";
            }
        }
    }
}
