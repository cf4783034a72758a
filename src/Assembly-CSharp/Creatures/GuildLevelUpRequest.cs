/*
 * Runs a guild screen where the player asks guild members to send creatures that level up one of
 * their own creatures. OnInitialize looks up the widgets and hooks the two buttons, and OpenView
 * sets up the guild tabs and then calls SetViewState. SetViewState shows one of two states. With
 * no requested creature, it shows the select group, with a cool-time countdown run by the
 * UpdateTimer coroutine. With a requested creature, it shows its stats and asks the server for the
 * creatures received so far. That response fills the ten slots and computes the expected exp and
 * level. The level-up button then either upgrades with those creatures or, when none arrived,
 * cancels the request after a confirmation popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace Creatures
{
    public class GuildLevelUpRequest : ListViewerBase
    {
        /// <summary>
        /// Indices into the child list of the root object, used by OnInitialize to find the three
        /// top-level groups.
        /// </summary>
        private enum Parts
        {
            CreatureInfoGroup = 0,
            CreatureSelectGroup,

            ReceivedGroup,
        }
        /// <summary>
        /// Each value indexes the list of children of one component type, not a shared list.
        /// LevelValue = 10 therefore picks the eleventh UILabel under the info group, while
        /// PortraitPos and AnimationPortraitPos index the Transform children.
        /// </summary>
        private enum CreatureInfoParts
        {
            PortraitPos = 0,
            AnimationPortraitPos,

            LevelValue = 10,
            CostValue,
            HpValue,
            AttackValue,
            DefenceValue,
        }
        private enum CreatureSelectParts
        {
            DescLabel = 0,
            CoolTimeLabel,

            CreatureSelectButton,
        }
        /// <summary>
        /// Like the other part enums, each value is an index within the child list of the type it
        /// is read as. ExpGage and BackGage index UISlider children, ExpLabel indexes UILabel
        /// children, and LevelUpButton indexes UIButton children.
        /// </summary>
        private enum ReceivedSlotParts
        {
            ExpGage = 0,
            BackGage,
            ExpLabel,

            LevelUpButton,
            ReceivedSlotGroup,
        }
        private enum SlotParts
        {
            CraetureIcon = 0,

            MaxRarity,
            Rarity,
        }

        /// <summary>
        /// Top-level groups. SetViewState shows either the select group or the received group,
        /// never both, while the info group stays visible.
        /// </summary>
        private GameObject _creatureInfoGroup;
        private GameObject _creatureSelectGroup;
        private GameObject _receivedGroup;

        /// <summary>
        /// Created in OnInitialize under the first Transform child of the info group and hidden
        /// until a creature is set.
        /// </summary>
        private IconPortrait _portrait = null;
        private Transform _animationPortraitParent = null;
        /// <summary>
        /// Created lazily by SetCreatureInfo the first time a creature is shown, then reused and
        /// only toggled after that.
        /// </summary>
        private AnimationPortrait _animationCreature = null;

        private UILabel _levelValueLabel = null;
        private UILabel _costValueLabel = null;
        private UILabel _hpValueLabel = null;
        private UILabel _attackValueLabel = null;
        private UILabel _defenseValueLabel = null;

        private GameObject _descObj = null;

        private UILabel _coolTime = null;
        private UIButton _selectButton = null;

        /// <summary>
        /// Current exp gauge. _expPreGage shows the exp the creature would reach once the received
        /// creatures are used.
        /// </summary>
        private UISlider _expCurGage = null;
        private UISlider _expPreGage = null;
        private UILabel _expLabel = null;

        private UIButton _levelUpButton = null;
        private GameObject _receivedSlotList = null;

        /// <summary>
        /// Ten slot wrappers built once in OnInitialize. They are refilled on each
        /// received-creature response.
        /// </summary>
        private List<ParentPortraitUI> _receivedPortraitList = new List<ParentPortraitUI>();

        /// <summary>
        /// The moment the cool time ends, copied from StorageUser. It is compared against
        /// DateTime.Now rather than being counted down.
        /// </summary>
        private DateTime _coolTimeTimer;
        private bool _isCoolTime = false;

        /// <summary>
        /// Count of received creatures from the last server response. It stays -1 until the first
        /// response, so only an actual 0 makes the level-up button take the cancel path.
        /// </summary>
        private int _receivedCount = -1;
        private CreatureData _creatureData = null;
        /// <summary>
        /// Received creatures decoded from the last response. CalculateSupportedGainExp reads this
        /// list, so the exp figures always match the latest fetch.
        /// </summary>
        private List<CreatureData> _supportList = new List<CreatureData>();

        public override void OnInitialize()
        {
            base.OnInitialize();

            SetSimpleInfoGap(95, 1);

            _creatureInfoGroup = GetPart<GameObject>(Parts.CreatureInfoGroup);
            _creatureSelectGroup = GetPart<GameObject>(Parts.CreatureSelectGroup);
            _receivedGroup = GetPart<GameObject>(Parts.ReceivedGroup);

            {
                // The prefab is parented to the first Transform child of the info group, which is
                // the index PortraitPos names.
                _portrait = ResourceLoader.CreatePrefab("UI/", "Portrait.prefab", UI.GetUIChildList<UnityEngine.Transform>(_creatureInfoGroup)[0]).GetComponent<IconPortrait>();
                _portrait.gameObject.SetActive(false);
                _animationPortraitParent = UI.GetUIChildList<UnityEngine.Transform>(_creatureInfoGroup)[(int)CreatureInfoParts.AnimationPortraitPos];
                _levelValueLabel = UI.GetUIChildList<UILabel>(_creatureInfoGroup)[(int)CreatureInfoParts.LevelValue];
                _costValueLabel = UI.GetUIChildList<UILabel>(_creatureInfoGroup)[(int)CreatureInfoParts.CostValue];
                _hpValueLabel = UI.GetUIChildList<UILabel>(_creatureInfoGroup)[(int)CreatureInfoParts.HpValue];
                _attackValueLabel = UI.GetUIChildList<UILabel>(_creatureInfoGroup)[(int)CreatureInfoParts.AttackValue];
                _defenseValueLabel = UI.GetUIChildList<UILabel>(_creatureInfoGroup)[(int)CreatureInfoParts.DefenceValue];
            }

            {
                _descObj = UI.GetUIChildList<GameObject>(_creatureSelectGroup)[(int)CreatureSelectParts.DescLabel];
                _coolTime = UI.GetUIChildList<UILabel>(_creatureSelectGroup)[(int)CreatureSelectParts.CoolTimeLabel];
                _selectButton = UI.GetUIChildList<UIButton>(_creatureSelectGroup)[(int)CreatureSelectParts.CreatureSelectButton];
                EventDelegate.Add(_selectButton.onClick, new EventDelegate.Callback(OpenLevelUpRequestPopup));
            }

            {
                _expCurGage = UI.GetUIChildList<UISlider>(_receivedGroup)[(int)ReceivedSlotParts.ExpGage];
                _expPreGage = UI.GetUIChildList<UISlider>(_receivedGroup)[(int)ReceivedSlotParts.BackGage];
                _expLabel = UI.GetUIChildList<UILabel>(_receivedGroup)[(int)ReceivedSlotParts.ExpLabel];
                _levelUpButton = UI.GetUIChildList<UIButton>(_receivedGroup)[(int)ReceivedSlotParts.LevelUpButton];
                EventDelegate.Add(_levelUpButton.onClick, new EventDelegate.Callback(LevelUpButton));

                _receivedSlotList = UI.GetUIChildList<GameObject>(_receivedGroup)[(int)ReceivedSlotParts.ReceivedSlotGroup];
                // Slot children are read from index 1 to 10, so child 0 of the slot group is not a
                // slot. The count of ten must match the loop in
                // ResponseGetReceivedSupportCreatures.
                for (int i = 1; i <= 10; ++i)
                {
                    _receivedPortraitList.Add(new ParentPortraitUI(UI.GetUIChildList<GameObject>(_receivedSlotList)[i]));
                }
            }
        }

        public override void OpenView()
        {
            base.OpenView();

            // The five tab names pair by position with the five callbacks set below.
            ContentsViewBase._contentsFrame.OpenTabFrame(4, 
                                                         new string[] 
                                                         { "Tab_Guild", 
                                                           "Tab_GuildAbility", 
                                                           "Tab_Raid", 
                                                           "Tab_MEMBER", 
                                                           "Tab_Request" 
                                                         });

            // Most tabs open their view directly. The raid tab first fetches raid data and only
            // opens its view in ResponseGetRaid. The last slot has no callback.
            ContentsViewBase._contentsFrame.SetTabdelegate(new EventDelegate.Callback[]
                                                           { new EventDelegate.Callback(ContentsViewBase.GetView(ViewNo.GuildMain).OpenView),
                                                             new EventDelegate.Callback(ContentsViewBase.GetView(ViewNo.GuildAbilityView).OpenView),
                                                             new EventDelegate.Callback(GetRaidViewData),
                                                             new EventDelegate.Callback(ContentsViewBase.GetView(ViewNo.GuildMemberListViewer).OpenView),
                                                             null
                                                           });
            if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.RAID_BATTLE_OPEN) == true)
            {
                ContentsViewBase._contentsFrame.ShowNewIcon((int)WildTab.Tab_Raid);
            }

            // A stored id of -1, as written after an upgrade or a cancel, leads to the empty
            // select state.
            SetViewState(GSingleton<StorageUser>.instance.requestedCreatureId);
        }

        private void GetRaidViewData()
        {
            // Sends GET_RAIDS to the server. The reply is handled by ResponseGetRaid.
            global::creatures.Request send = new global::creatures.Request();
            send.serial = 1;
            this.SendGameServer(global::creatures.C2S_Command.GET_RAIDS, send, ResponseGetRaid, false);
        }

        private void ResponseGetRaid(global::creatures.Response msg)
        {
            // The raid view gets the data before OpenView runs, so it opens already filled.
            ContentsViewBase.GetView<RaidView>(ViewNo.GuildRaidView).ResponseGetRaid(msg);
            ContentsViewBase.GetView<RaidView>(ViewNo.GuildRaidView).OpenView();
        }

        /// <summary>
        /// Only a positive id is looked up in the user's creatures. Zero or a negative id is
        /// treated as no request and shows the select state.
        /// </summary>
        public void SetViewState(int creatureId)
        {
            if (0 < creatureId)
            {
                CreatureData creatureData = GSingleton<StorageUser>.instance.GetCreatureDataAsNo(creatureId);
                SetViewState(creatureData);
            }
            else
            {
                SetViewState(null);
            }
        }

        public void SetViewState(CreatureData creatureData)
        {
            // The guild request list is rebuilt in both branches, before the view state changes.
            RefreshRequestList();

            if (creatureData == null)
            {
                _creatureData = null;
                _creatureSelectGroup.SetActive(true);
                _receivedGroup.SetActive(false);

                // 쿨타임중이면 쿨타임을 표시하고 버튼을 비활성화해요
                _coolTimeTimer = GSingleton<StorageUser>.instance.requestUpgradeCoolTime;

                // A positive remaining span means the cool time is still running, so the select
                // button is disabled and the countdown starts. Zero or a past end time enables the
                // button right away.
                DateTime currentDateTime = DateTime.Now;
                TimeSpan timeSpan = _coolTimeTimer.Subtract(currentDateTime);

                if (0 < timeSpan.TotalMilliseconds)
                {
                    StartCoroutine("UpdateTimer");

                    _descObj.gameObject.SetActive(false);
                    _coolTime.gameObject.SetActive(true);

                    // Disabling the component alone does not change the look, so the sprite is
                    // also switched to the button's disabled sprite.
                    _selectButton.enabled = false;
                    _selectButton.GetComponent<UISprite>().spriteName = _selectButton.disabledSprite;
                }
                else
                {
                    _descObj.gameObject.SetActive(true);
                    _coolTime.gameObject.SetActive(false);

                    _selectButton.enabled = true;
                    _selectButton.GetComponent<UISprite>().spriteName = _selectButton.normalSprite;
                }
                // 쿨타임중이면 쿨타임을 표시하고 버튼을 비활성화해요

                SetCreatureInfo(null);
            }
            else
            {
                _creatureData = creatureData;
                _creatureSelectGroup.SetActive(false);
                _receivedGroup.SetActive(true);

                SetCreatureInfo(creatureData);

                // Stats are shown at once. The exp gauges, slots and level preview wait for the
                // server reply.
                RequestRecievedCreatureList();
            }
        }

        /// <summary>
        /// Rebuilds the guild request list from the stored guild chat. It keeps only
        /// support-request messages whose request count is still below the table maximum for the
        /// SUPPORT type. For example, with a maximum of 3, a request already counted 3 times is
        /// left out.
        /// </summary>
        private void RefreshRequestList()
        {
            List<RequestData> requestList = new List<RequestData>();

            IDictionaryEnumerator enumerator = GSingleton<StorageUser>.instance.guildChatList.GetEnumerator();
            while (enumerator.MoveNext() == true)
            {
                ChatData chatData = (ChatData)enumerator.Value;
                if (chatData.parsingType == MessageParsingType.SupportRequest)
                {
                    RequestData requestData = new RequestData(chatData);
                    if (TableInitData.GetGuildEnforceRequestMaxCount((int)REQUEST_BUTTON_TYPE.SUPPORT) > requestData._requestCount)
                    {
                        requestList.Add(requestData);
                    }
                }
            }

            // Hands the filtered list to the base list viewer and clears the simple-info callback.
            SetDataListWithRefresh(ResponsePacketType.RequestSimpleInfo, requestList);
            {
                SetSimpleInfoFunc(null);
            }
        }

        /// <summary>
        /// Ticks once per second. Each tick recomputes the remaining time from _coolTimeTimer and
        /// writes it as HH:MM:SS. Once it reaches zero, it restores the description, re-enables the
        /// select button and ends.
        /// </summary>
        private IEnumerator UpdateTimer()
        {
            WaitForSeconds waitTime = new WaitForSeconds(1.0f);

            _isCoolTime = true;

            TimeSpan timeSpan = _coolTimeTimer.Subtract(DateTime.Now);

            while (true)
            {
                timeSpan = _coolTimeTimer.Subtract(DateTime.Now);

                if (0 < timeSpan.TotalMilliseconds)
                {
                    // For example, 1 h 5 min 9 s left shows as 01:05:09.
                    _coolTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
                }
                else
                {
                    _isCoolTime = false;

                    _descObj.gameObject.SetActive(true);
                    _coolTime.gameObject.SetActive(false);

                    _selectButton.enabled = true;
                    _selectButton.GetComponent<UISprite>().spriteName = _selectButton.normalSprite;
                    break;
                }
                yield return waitTime;
            }
        }

        private void OpenLevelUpRequestPopup()
        {
            ((LevelUpRequestPopup)PopupBase.GetPopup(PopupUINo.LevelUpRequestPopup)).OpenPopup(false);
        }

        /// <summary>
        /// Null clears the info group to placeholder values and hides both portraits. A creature
        /// fills both portraits and the base stats from the table and helper strings.
        /// </summary>
        private void SetCreatureInfo(CreatureData creatureData)
        {
            if (creatureData == null)
            {
                _portrait.ResetSlot();
                _portrait.gameObject.SetActive(false);
                if (null != _animationCreature)
                {
                    _animationCreature.gameObject.SetActive(false);
                }

                _levelValueLabel.color = Color.white;
                // Also resets the color to white, in case an earlier state changed the label's
                // color.
                _levelValueLabel.text = "00/00";
                _costValueLabel.text = "0";
                _hpValueLabel.text = "0";
                _attackValueLabel.text = "0";
                _defenseValueLabel.text = "0";
            }
            else
            {
                _portrait.SetPortrait(creatureData);
                _portrait.gameObject.SetActive(true);

                if (null == _animationCreature)
                {
                    _animationCreature = ResourceLoader.CreatePrefab("UI/", "AnimationPortrait.prefab", _animationPortraitParent).GetComponent<AnimationPortrait>();
                }

                _animationCreature.SetPortrait(creatureData);
                // The animated portrait is scaled to 0.8 on every set, not only when it is
                // created.
                _animationCreature.SetCreaturePrefabScale(new Vector3(0.8f, 0.8f, 0.8f));
                _animationCreature.gameObject.SetActive(true);

                int currentLevel = creatureData.level;
                int maxLevel = TableCreature.GetMaxLevel(creatureData.tableIndex) + creatureData.transcendenceLevel;
                _levelValueLabel.text = Util.GameContents.GetCreatureBaseLevelString(creatureData, false, false);

                _costValueLabel.text = TableCreature.GetCost(creatureData.tableIndex).ToString();
                
                _hpValueLabel.text = Util.GameContents.GetCreatureBaseHpString(creatureData, false, false);
                _attackValueLabel.text = Util.GameContents.GetCreatureBaseAttackString(creatureData, false, false);
                _defenseValueLabel.text = Util.GameContents.GetCreatureBaseDefenseString(creatureData, false, false);
            }
        }

        /// <summary>
        /// Sends GET_RECEIVED_SUPPORT_CREATURES to fetch the creatures sent for the current
        /// request. The reply is handled by ResponseGetReceivedSupportCreatures.
        /// </summary>
        private void RequestRecievedCreatureList()
        {
            global::creatures.Request send = new global::creatures.Request();
            send.serial = 1;
            this.SendGameServer(global::creatures.C2S_Command.GET_RECEIVED_SUPPORT_CREATURES, send, ResponseGetReceivedSupportCreatures, false);
        }

        /// <summary>
        /// Needs _creatureData to be set, since the exp preview reads it. SetViewState sets it
        /// before the request, and the cancel-refusal popup sends the same request again later.
        /// </summary>
        private void ResponseGetReceivedSupportCreatures(global::creatures.Response msg)
        {
            _receivedCount = msg.received_creatures.Count;
            
            // With nothing received, the button text becomes a cancel label, which matches the
            // cancel path in LevelUpButton.
            if (_receivedCount == 0)
            {
                // 요청 취소
                UI.GetUIChildList<UILabel>(_levelUpButton.gameObject)[0].text = Localization.Get("Request_Cancel");
            }
            else
            {
                // 일하러 보내기
                UI.GetUIChildList<UILabel>(_levelUpButton.gameObject)[0].text = Localization.Get("Request_Levelup");
            }
            
            _supportList.Clear();
            for (int i = 0; i < _receivedCount; ++i)
            {
                CreatureData creatureData = new CreatureData(msg.received_creatures[i]);
                _supportList.Add(creatureData);
            }

            // Fills up to ten slots and clears the rest. If more than ten creatures arrive, only
            // the first ten are shown, but all of them still count toward the exp.
            for (int i = 0; i < 10; ++i)
            {
                if (i < _receivedCount)
                {
                    _receivedPortraitList[i].SetPortrait(ItemType.Creature, 
                                                         msg.received_creatures[i].creature_data_id, 
                                                         -1,
                                                         PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE,
                                                         gameObject.layer,
                                                         false);
                }
                else
                {
                    _receivedPortraitList[i].RemovePortrait();
                }
            }

            // For example, 30 current exp, 50 gained and a table maximum of 100 set the gauges to
            // 0.3 and 0.8 and the label to "80/100".
            int gainExp = CalculateSupportedGainExp();

            float maxExp = TableCreature.GetExpFromExpTable(_creatureData.tableIndex, _creatureData.level, _creatureData.transcendenceLevel);
            float currentExp = _creatureData.curLevelExp;
            float levelUpExp = currentExp + gainExp;
            // A negative value from the exp table is shown as Max, with both gauges full.
            if (maxExp < 0)
            {
                _expLabel.text = Localization.Get("Max");
                _expCurGage.value = 1f;
                _expPreGage.value = 1f;
            }
            else
            {
                _expCurGage.value = currentExp / maxExp;
                _expPreGage.value = levelUpExp / maxExp;
                _expLabel.text = string.Format("{0}/{1}", levelUpExp, maxExp);
            }

            int level = _creatureData.level;
            // The clone shows the predicted level without changing the real creature data.
            CreatureData calculatedCreatureData = _creatureData.Clone();
            // PostCalculateUpgrade writes the level reached after adding gainExp into the local
            // variable.
            _creatureData.PostCalculateUpgrade(ref level, _creatureData.curLevelExp, gainExp);
            
            calculatedCreatureData.level = level;

            // When the predicted level differs from the current one, the helper is called with its
            // second flag set to true instead of false.
            if (level != _creatureData.level)
            {
                _levelValueLabel.text = Util.GameContents.GetCreatureBaseLevelString(calculatedCreatureData, true, false);
            }
            else
            {
                _levelValueLabel.text = Util.GameContents.GetCreatureBaseLevelString(calculatedCreatureData, false, false);
            }
        }

        /// <summary>
        /// Sums the expected exp from every received creature, following the formula above. Each
        /// one gives base + (level - 1) * 0.1 * base, scaled by 1.1, or by 1.3 when its element
        /// matches the requested creature. For example, base 100 at level 5 gives 140, which
        /// becomes 182 with a matching element and 154 otherwise. Null entries are skipped, and the
        /// total is truncated to int.
        /// </summary>
        private int CalculateSupportedGainExp()
        {
            //총획득량 = Σ[(기본경험치+(레벨-1)*0.1*기본경험치)*(기본계수+속성보정)]
            //기본계수: 1.1 속성보정: 우호속성은 0.2 나머지는 0

            float allGainExp = 0;

            ElementalType friendElement = _creatureData.elemental;
            const float standardFactor = 1.1f;

            for (int i = 0; i < _supportList.Count; ++i)
            {
                CreatureData supportedCreature = _supportList[i];
                if (null == supportedCreature)
                {
                    continue;
                }

                float elementFactor = supportedCreature.elemental == friendElement ? 0.2f : 0f;

                float basicGainExp = TableCreature.GetBasicExp(supportedCreature.tableIndex);
                float supportLevel = supportedCreature.level;
                float gainExpAmount = basicGainExp + (supportLevel - 1) * 0.1f * basicGainExp;
                allGainExp += gainExpAmount * (standardFactor + elementFactor);
            }

            return (int)allGainExp;
        }

        /// <summary>
        /// With zero received creatures, it asks for confirmation and then cancels through
        /// SendRequestCancel. Otherwise it asks the server to apply the received creatures.
        /// </summary>
        private void LevelUpButton()
        {
            if (0 == _receivedCount)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_CancelRespondToLevelUP", "Cont_CancelRespondToLevelUp", true);
                GlobalSystemPopup.SetConfirmationFunc(SendRequestCancel);
                return;
            }

            global::creatures.Request send = new global::creatures.Request();
            send.serial = 1;
            this.SendGameServer(global::creatures.C2S_Command.UPGRADE_RECEIVED_SUPPORT_CREATURE, send, ResponseUpgradeReceivedSupportCreature, false);
        }

        private void ResponseUpgradeReceivedSupportCreature(global::creatures.Response msg)
        {
            // Runs the upgrade animation with the gain computed from the current _supportList.
            // Then it copies the server's level, skill level and exp into the stored creature.
            CreatureData acceptedCreature = GSingleton<StorageUser>.instance.GetCreatureDataAsNo(msg.upgrade_creature.creature_id);
            UpgradeDirectionPopup directionPopup = (UpgradeDirectionPopup)PopupBase.GetPopup(PopupUINo.UpgradeDirectionPopup);
            directionPopup.OpenDirection(_creatureData, msg.upgrade_type, CalculateSupportedGainExp());

            acceptedCreature.level = msg.upgrade_creature.level;
            acceptedCreature.skillLevel = msg.upgrade_creature.skill_level;
            acceptedCreature.curLevelExp = msg.upgrade_creature.exp;

            global::creatures.Response.UpgradeType upgradeType = msg.upgrade_type;

            // Clears the stored request so that later openings start in the select state.
            GSingleton<StorageUser>.instance.requestedCreatureId = -1;
            SetViewState(null);
        }

        /// <summary>
        /// Fetches the received list again before cancelling, so the cancel is sent only if the
        /// server still reports zero creatures.
        /// </summary>
        private void SendRequestCancel()
        {
            global::creatures.Request send = new global::creatures.Request();
            send.serial = 1;
            this.SendGameServer(global::creatures.C2S_Command.GET_RECEIVED_SUPPORT_CREATURES, send, ResponseGetSupportCreatures, false);
        }

        private void ResponseGetSupportCreatures(global::creatures.Response msg)
        {
            // If creatures arrived in the meantime, the cancel is refused. Confirming the popup
            // reloads the received list instead.
            if (0 < msg.received_creatures.Count)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_UnableRequestCancel", "Cont_UnableRequestCancel", false);
                GlobalSystemPopup.SetConfirmationFunc(RequestRecievedCreatureList);
                return;
            }
            global::creatures.Request send = new global::creatures.Request();
            send.serial = 1;
            this.SendGameServer(global::creatures.C2S_Command.CANCEL_REQUESTED_CREATURE_UPGRADE, send, ResponseRequestCancel, false);
        }

        /// <summary>
        /// Copies the new cool-time end from StorageUser, clears the stored request and returns to
        /// the select state. SetViewState(null) then starts the countdown if the cool time is still
        /// running.
        /// </summary>
        private void ResponseRequestCancel(global::creatures.Response msg)
        {
            _coolTimeTimer = GSingleton<StorageUser>.instance.requestUpgradeCoolTime;
            GSingleton<StorageUser>.instance.requestedCreatureId = -1;
            SetViewState(null);
        }
    }
}
