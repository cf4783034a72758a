/*
 * Fills the raid boss header with level and name, elemental icon and localized race from the
 * creature table, and picks by raid state whether the boss illustration is shown too. OnInit
 * caches four widgets and starts hidden. OpenUI, which RefreshUI repeats, closes the group when
 * there is no raid data or the state is not one of the four it handles.
 */
using UnityEngine;
using RaidState = creatures.Response.RaidInfo.RaidState;
using static Util;

namespace Creatures
{
    public class RaidInfoBasicUIGroup : RaidViewUIGroup
    {
        private UILabel _labelNameAndLevel;
        private UISprite _sprElemental;
        private UILabel _labelRaceType;
        private UISprite _sprIllust;

        public override void OnInit()
        {
            if (_isInitialize == true)
                return;

            base.OnInit();

            // Each widget comes from a fixed index of UI.GetUIChildList, so these indices depend
            // on the prefab's child layout.
            _labelNameAndLevel = UI.GetUIChildList<UILabel>(gameObject)[1];
            _sprElemental = UI.GetUIChildList<UISprite>(gameObject)[2];
            _labelRaceType = UI.GetUIChildList<UILabel>(gameObject)[3];
            _sprIllust = UI.GetUIChildList<UISprite>(gameObject)[4];

            CloseUI();
        }

        public override void OpenUI(bool isApplyOpenStyle = true)
        {
            if (_raidview.curRaidData == null)
            {
                CloseUI();
                return;
            }

            int creatureID = _raidview.curRaidData.creatureTableID;
            int creatureLevel = _raidview.curRaidData.creatureLevel;

            // Prefixes an NGUI color tag, so level 30 yields "[f5d526]LV.30 " followed by the
            // grade-colored name.
            string nameAndLevelString = string.Format("[f5d526]LV.{0} {1}", creatureLevel, Util.GameContents.GetCreatureGradeColorName(creatureID));
            ElementalType elemental = TableCreature.GetElemental(creatureID);


            switch (_raidview.curRaidData.state)
            {
                // Summoning and Successed show the header text but keep the illustration sprite
                // disabled.
                case RaidState.Summoning:
                case RaidState.Successed:
                    _labelNameAndLevel.text = nameAndLevelString;
                    _sprElemental.spriteName = UIFindFileName.GetElementalIconFileName(elemental);
                    _labelRaceType.text = Localization.Get(TableCreature.GetRace(creatureID).ToString());
                    _sprIllust.enabled = false;
                    base.OpenUI(isApplyOpenStyle);
                    break;

                case RaidState.Battle:
                case RaidState.CalculatingReward:
                    _labelNameAndLevel.text = nameAndLevelString;
                    _sprElemental.spriteName = UIFindFileName.GetElementalIconFileName(elemental);
                    _labelRaceType.text = Localization.Get(TableCreature.GetRace(creatureID).ToString());
                    // During Battle and CalculatingReward the sprite is enabled and switched to
                    // the creature's illustration atlas and sprite before the group opens.
                    _sprIllust.enabled = true;
                    string atlasFileName = TableCreature.GetIllustAtlasName(creatureID);
                    string spriteName = TableCreature.GetIllustName(creatureID);
                    ATLAS.ChangeAtlasWithSprite(_sprIllust, atlasFileName, spriteName);
                    base.OpenUI(isApplyOpenStyle);
                    break;

                default:
                    CloseUI();
                    break;
            }
        }

        public override void RefreshUI()
        {
            OpenUI();
        }
    }
}
