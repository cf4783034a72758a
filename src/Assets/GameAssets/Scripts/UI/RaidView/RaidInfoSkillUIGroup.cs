/*
 * Shows the boss's unit skill description while the current raid is in Battle or
 * CalculatingReward, and hides the group in any other state or when there is no raid data;
 * RefreshUI repeats OpenUI.
 */
using UnityEngine;
using RaidState = creatures.Response.RaidInfo.RaidState;
using static Util;

namespace Creatures
{
    public class RaidInfoSkillUIGroup : RaidViewUIGroup
    {
        public UILabel _labelSkillDesc;

        public override void OnInit()
        {
            if (_isInitialize == true)
                return;

            base.OnInit();

            // Unlike the other raid info groups, OnInit does not close the group here.
            _labelSkillDesc = UI.GetUIChildList<UILabel>(gameObject)[1];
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
                case RaidState.Battle:
                case RaidState.CalculatingReward:
                    int skillID = TableCreature.GetUnitSkill(_raidview.curRaidData.creatureTableID);
                    // A skill ID of zero or less leaves the label's previous text in place while
                    // the group still opens.
                    if(skillID > 0)
                        _labelSkillDesc.text = TableCreatureSkill.GetDescription(skillID);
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
