/*
 * Shows the raid boss's ability icons and makes each icon's button open a global tooltip for that
 * ability. OnInit pairs each child's sprite and button by index, hides every sprite and clears
 * every click list. OpenUI reads the current raid's creature from the shared raid view and fills
 * one slot per ability in the Summoning, Battle and CalculatingReward states. It closes the group
 * in any other state or when there is no raid data, and RefreshUI simply reruns OpenUI.
 */
using UnityEngine;
using System.Collections.Generic;
using RaidState = creatures.Response.RaidInfo.RaidState;
using static Util;

namespace Creatures
{
    public class RaidAbilityUIGroup : RaidViewUIGroup
    {
        /// <summary>
        /// The sprite and the button at the same index belong to the same slot, and OpenUI writes
        /// ability i into slot i.
        /// </summary>
        private List<UISprite> _abilitySpriteList = new List<UISprite>();
        private List<UIButton> _abilityBtnList = new List<UIButton>();

        public override void OnInit()
        {
            if (_isInitialize == true)
                return;

            base.OnInit();

            // Each child transform adds one sprite and one button, so both child lists must hold
            // at least childCount entries in matching order or the indexing throws.
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                _abilitySpriteList.Add(UI.GetUIChildList<UISprite>(gameObject)[i]);
                _abilityBtnList.Add(UI.GetUIChildList<UIButton>(gameObject)[i]);
            }
   
            for (int i = 0; i < _abilitySpriteList.Count; i++)
            {
                _abilitySpriteList[i].gameObject.SetActive(false);
            }

            for(int i = 0; i < _abilitySpriteList.Count; i++)
            {
                _abilityBtnList[i].onClick.Clear();
            }
        }

        public override void OpenUI(bool isApplyOpenStyle = true)
        {
            if (_raidview.curRaidData == null)
            {
                CloseUI();
                return;
            }

            switch (_raidview.curRaidData.state)
            {
                case RaidState.Summoning:
                case RaidState.Battle:
                case RaidState.CalculatingReward:
                    {
                        // Only the first abilityList.Count slots are filled, so the list must not
                        // be longer than the slot lists. Slots past it keep the state left by
                        // OnInit or an earlier call.
                        List<int> abilityList = TableCreature.GetAbilityList(_raidview.curRaidData.creatureTableID);

                        for (int i = 0; i < abilityList.Count; i++)
                        {
                            string iconName = TableCreatureSkill.GetDurationIconName(abilityList[i]);
                            _abilitySpriteList[i].spriteName = TableCreatureSkill.GetDurationIconName(abilityList[i]);
                            _abilitySpriteList[i].gameObject.SetActive(true);

                            EventDelegate bombDescToolTipEventDelegate = new EventDelegate(GlobalTooltip.instance, "TooltipOpen");
                            // The description is a format string whose {0}, {1} and {2} take the
                            // skill's value, multiplier and ratio, each read with arguments 1 and
                            // 0; the name and " : " are then put in front.
                            string skillDescString = string.Format(TableCreatureSkill.GetDescription(abilityList[i]), Util.GameContents.GetSkillValue(abilityList[i], 1, 0), Util.GameContents.GetSkillMulti(abilityList[i], 1, 0), Util.GameContents.GetSkillRatio(abilityList[i], 1, 0));
                            skillDescString = Util.Text.StringFormat(TableCreatureSkill.GetName(abilityList[i]), " : ", skillDescString);
                            bombDescToolTipEventDelegate.parameters[0].value = skillDescString;
                            // Clearing first keeps one tooltip delegate per button, so repeated
                            // OpenUI or RefreshUI calls do not stack them.
                            _abilityBtnList[i].onClick.Clear();
                            EventDelegate.Add(_abilityBtnList[i].onClick, bombDescToolTipEventDelegate);
                        }

                        base.OpenUI(isApplyOpenStyle);
                    }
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
