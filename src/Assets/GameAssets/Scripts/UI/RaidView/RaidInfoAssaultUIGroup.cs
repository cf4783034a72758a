/*
 * Shows the raid boss panel while a raid is in battle or calculating rewards. OnInit caches a
 * portrait parent and four move sprites by child index, then starts closed. OpenUI reads the raid
 * view's current raid data and closes the panel when there is none or the state is any other.
 * Otherwise it fills the portrait and move icons before opening. RefreshUI reruns OpenUI, and the
 * last two methods toggle the portrait.
 */
using UnityEngine;
using System.Collections.Generic;
using RaidState = creatures.Response.RaidInfo.RaidState;
using static Util;

namespace Creatures
{
    public class RaidInfoAssaultUIGroup : RaidViewUIGroup
    {
        /// <summary>
        /// Values are used as indices into the lists from UI.GetUIChildList, so the move sprites
        /// are indices 2 to 5.
        /// </summary>
        private enum Child
        {
            AnimationPortraitParent = 1,
            BossMove_01,
            BossMove_02,
            BossMove_03,
            BossMove_04
        }

        public Transform _animationPortraitParent;
        public AnimationPortrait _animationPortrait;
        public List<UISprite> _sprBossMoveList = new List<UISprite>();

        public override void OnInit()
        {
            // Returning early on repeat calls keeps _sprBossMoveList from gaining a second set of
            // four sprites.
            if (_isInitialize == true)
                return;

            base.OnInit();

            _animationPortraitParent = UI.GetUIChildList<Transform>(gameObject)[(int)Child.AnimationPortraitParent];

            UISprite tempUISprite = null;

            // Adds sprites in enum order, so list index 0 is BossMove_01 and index 3 is
            // BossMove_04.
            for (Child i = Child.BossMove_01; i <= Child.BossMove_04; i++)
            {
                tempUISprite = UI.GetUIChildList<UISprite>(gameObject)[(int)i];
                _sprBossMoveList.Add(tempUISprite);
            }


            CloseUI();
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
                    // 보스 일러스트 이펙트.
                    {
                        // The prefab is created only while the parent is empty, so later opens
                        // reuse the same portrait.
                        if (_animationPortraitParent.childCount == 0)
                        {
                            _animationPortrait = ResourceLoader.CreatePrefab("UI/", "AnimationPortrait.prefab", _animationPortraitParent).GetComponent<AnimationPortrait>();
                        }
                        // Only the creature table ID and level come from the raid data; the other
                        // arguments are fixed.
                        CreatureData animationCharacterPortraitCreatureData = new CreatureData(-1, _raidview.curRaidData.creatureTableID, _raidview.curRaidData.creatureLevel, 1, 0, 0, 0, false, 0, 0, 0, 0, 0, 0, 0, 0);
                        _animationPortrait.SetPortrait(animationCharacterPortraitCreatureData);
                    }

                    // 보스 행동 패턴
                    {
                        List<BossMove> bossMoveSlotList = TableRaidList.GetBossMovePatternSlotList(_raidview.curRaidData.raidTableID);
                        
                        for (int i = 0; i < bossMoveSlotList.Count; i++)
                        {
                            // Only four sprites exist. If the pattern has two entries, sprites 2
                            // and 3 keep their state from an earlier open.
                            if (i >= 4)
                                break;

                            // These two values hide their slot; any other value's enum name
                            // becomes the sprite name.
                            if (bossMoveSlotList[i] == BossMove.NotBossMove03 || bossMoveSlotList[i] == BossMove.NotBossMove07)
                            {
                                _sprBossMoveList[i].enabled = false;
                            }
                            else
                            {
                                _sprBossMoveList[i].enabled = true;
                                _sprBossMoveList[i].spriteName = bossMoveSlotList[i].ToString();
                            }
                        }
                    }
                    // The base open runs only after the portrait and icons are filled.
                    base.OpenUI(isApplyOpenStyle);
                    break;
                default:
                    CloseUI();
                    break;
            }
        }

        public override void CloseUI(UIBaseObject nextSwitchingUIGroup = null)
        {
            base.CloseUI(nextSwitchingUIGroup);
        }

        public override void RefreshUI()
        {
            OpenUI();
        }

        public void EnableAnimationPortrait()
        {
            // The portrait exists only after a battle-state open has created it, hence the null
            // check.
            if (_animationPortrait != null)
                _animationPortrait.gameObject.SetActive(true);
        }

        public void DisableAnimationPortrait()
        {
            if(_animationPortrait != null)
                _animationPortrait.gameObject.SetActive(false);
        }
    }
}
