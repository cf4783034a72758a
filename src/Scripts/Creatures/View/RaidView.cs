/*
 * Drives the guild raid tab. OnInitialize adds five UI group components to child objects, in Parts
 * order, so each group's index in _raidViewGroupList equals its Parts value. It also wires four
 * buttons and adjusts the history tooltip per service nation. Raid data arrives through
 * RequestRaidData and ResponseGetRaid, which rebuilds _raidList; only its first entry,
 * curRaidData, drives the BP label, the start button state, the trying-user count and the new-mark
 * flag. FixedUpdate pushes the time left to the battle-state group every tick. Battle start runs
 * local checks, sends TRY_RAID, stores the server's results and loads the Dungeon scene behind a
 * fade.
 */
namespace Creatures
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// 레이드 실행 화면의 전체를 묶는 View 
    /// 패킷 통신과 각 화면 출력에 사용되는 카메라 등 분리되어 동작하는 레이드 화면을 묶는 클래스
    /// </summary>
    public class RaidView : ContentsViewBase
    {
        /// <summary>
        /// The first five values also serve as indexes into _raidViewGroupList, because
        /// OnInitialize adds the groups in this exact order.
        /// </summary>
        private enum Parts
        {
            Wealth_Parent = 0,
            Donation_Parent = 1,
            RaidInfo_Parent = 2,
            BattleState_Parent = 3,
            Prefebs_Parent = 4,
            Button_RaidHistory = 5,
            Button_GuildRanking = 6,
            Button_RaidReward = 7,
            Button_BattleStart = 8
        }

        /// <summary> 레이드 내역 보기 버튼 </summary>
        private UIButton _btnRaidHistory;
        /// <summary> 레이드 순위 보기 버튼 </summary>
        private UIButton _btnRanking;
        /// <summary> 레이드 보상 보기 버튼 </summary>
        private UIButton _btnReward;
        /// <summary> 레이드 시작 버튼 </summary>
        private UIButton _btnBattleStart;
        /// <summary> 지금 이순간 도전중인 유저 카운트 표시 라벨 </summary>
        private UILabel _labelTryingUserCount;
        /// <summary> 레이드 실행에 필요한 BP 카운트 </summary>
        private UILabel _labelBpCount;

        /// <summary>
        /// Filled once in OnInitialize. Code elsewhere casts entries by Parts index, so reordering
        /// the Add calls breaks those casts.
        /// </summary>
        private List<RaidViewUIGroup> _raidViewGroupList = new List<RaidViewUIGroup>();
        /// <summary>
        /// Set when a start is attempted and cleared on every failure path; after a successful
        /// TRY_RAID it stays set while the scene changes.
        /// </summary>
        private bool _isStartBattle = false;

        /// <summary>
        /// Replaced entirely on each ResponseGetRaid and empty until the first response arrives.
        /// </summary>
        private List<RaidData> _raidList = new List<RaidData>();
        public List<RaidData> raidList
        {
            get { return _raidList; }
        }

        /// <summary>
        /// 레이드 데이터가 없으면 null이 리턴된다. (null 체크 사용 요망)
        /// </summary>
        public RaidData curRaidData
        {
            get
            {
                if (_raidList.Count == 0) return null;

                return _raidList[0];
            }
        }

        public UIButton btnRanking { get { return this._btnRanking; } }
        public UIButton btnReward { get { return this._btnReward; } }
        public RaidInfoUIGroup raidInfoUIGroup
        {
            get
            {
                // Returns null while the list is too short to hold the info group, such as before
                // OnInitialize has run.
                if (_raidViewGroupList.Count <= (int)Parts.RaidInfo_Parent) return null;
                return (RaidInfoUIGroup)this._raidViewGroupList[(int)Parts.RaidInfo_Parent];
            }
        }

        /// <summary>
        /// Remaining time is endTime minus the local DateTime.Now. If the raid ends at 10:00:30 and
        /// the clock reads 10:00:00, the group gets 30 seconds. Once the result is negative, the
        /// close time is shown as zero instead.
        /// </summary>
        public void FixedUpdate()
        {
            if (curRaidData != null)
            {
                TimeSpan sec = curRaidData.endTime - System.DateTime.Now;
                if (sec.TotalSeconds >= 0)
                {
                    if (this._raidViewGroupList[(int)Parts.BattleState_Parent] == null) return;
                    RaidBattleStateUIGroup battleViewGroup = (RaidBattleStateUIGroup)this._raidViewGroupList[(int)Parts.BattleState_Parent];
                    battleViewGroup.UpdateCloseTime(sec);
                }
                else
                {
                    RaidBattleStateUIGroup battleViewGroup = (RaidBattleStateUIGroup)this._raidViewGroupList[(int)Parts.BattleState_Parent];
                    battleViewGroup.SetCloseTimeToZero();
                }
            }
        }

        public override void OnInitialize()
        {
            // 1. 레이드 UI
            RaidWealthInfoUIGroup wealth = GetPart<GameObject>((int)Parts.Wealth_Parent).AddComponent<RaidWealthInfoUIGroup>();
            this._raidViewGroupList.Add(wealth);
            RaidDonationUIGroup donation = GetPart<GameObject>((int)Parts.Donation_Parent).AddComponent<RaidDonationUIGroup>();
            this._raidViewGroupList.Add(donation);
            RaidInfoUIGroup raidInfo = GetPart<GameObject>((int)Parts.RaidInfo_Parent).AddComponent<RaidInfoUIGroup>();
            this._raidViewGroupList.Add(raidInfo);
            RaidBattleStateUIGroup battleState = GetPart<GameObject>((int)Parts.BattleState_Parent).AddComponent<RaidBattleStateUIGroup>();
            this._raidViewGroupList.Add(battleState);
            RaidUIPrefebsUIGroup raidPrefab = GetPart<GameObject>((int)Parts.Prefebs_Parent).AddComponent<RaidUIPrefebsUIGroup>();
            this._raidViewGroupList.Add(raidPrefab);

            // 2. 버튼 이벤트
            this._btnRaidHistory = GetPart<UIButton>((int)Parts.Button_RaidHistory);
            EventDelegate.Add(this._btnRaidHistory.onClick, OnClick_OpenRaidHistoryPopup);
            // The second UILabel under the history button is used as the trying-user count label.
            List<UILabel> testLabels = UI.GetUIChildList<UILabel>(this._btnRaidHistory.gameObject);
            this._labelTryingUserCount = testLabels[1];
            // For the GODLIKE service, the tooltip label is shrunk to font size 11 in a 65 by 14
            // rect that grows in height, and moved 10 units down. For MJ, the tooltip is centred
            // and the trying-user count is hidden.
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel TooltipLabel = _btnRaidHistory.transform.FindChild("TooltipLabel").
                    GetComponent<UILabel>();
                TooltipLabel.fontSize = 11;
                TooltipLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
                TooltipLabel.SetRect(0f, 0f, 65f, 14f);
                TooltipLabel.transform.localPosition = new Vector3(0, -10f, 0);
            }
            else if (CreaturesConfig.serviceNation == ServiceNations.MJ)
            {
                Transform TooltipLabel = _btnRaidHistory.transform.FindChild("TooltipLabel").
                        GetComponent<Transform>();
                TooltipLabel.localPosition  = Vector3.zero;
                if(this._labelTryingUserCount != null)
                    this._labelTryingUserCount.gameObject.SetActive(false);
            }


            this._btnRanking = GetPart<UIButton>((int)Parts.Button_GuildRanking);
            EventDelegate.Add(this._btnRanking.onClick, OnClick_OpenRankingPopup);
            this._btnReward = GetPart<UIButton>((int)Parts.Button_RaidReward);
            EventDelegate.Add(this._btnReward.onClick, OnClick_OpenRaidRewardPopup);
            this._btnBattleStart = GetPart<UIButton>((int)Parts.Button_BattleStart);
            EventDelegate.Add(this._btnBattleStart.onClick, OnClick_BattleStart);
            // The second UILabel under the start button shows the BP that a try costs.
            List<UILabel> testLabels2 = UI.GetUIChildList<UILabel>(this._btnBattleStart.gameObject);
            this._labelBpCount = testLabels2[1];
        }

        public override void OpenView()
        {
            base.OpenView();

            _contentsFrame.OpenTabFrame(2,
                "Tab_Guild",
                WildTab.Tab_GuildAbility.ToString(),
                WildTab.Tab_Raid.ToString(),
                WildTab.Tab_MEMBER.ToString(),
                WildTab.Tab_Request.ToString());

            // Callbacks follow the tab order given above. The slot matching Tab_Raid is null, so
            // selecting the raid tab from here opens no other view.
            _contentsFrame.SetTabdelegate(
                new EventDelegate.Callback(GetView(ViewNo.GuildMain).OpenView),
                    new EventDelegate.Callback(GetView(ViewNo.GuildAbilityView).OpenView),
                    null,
                    new EventDelegate.Callback(GetView(ViewNo.GuildMemberListViewer).OpenView),
                    new EventDelegate.Callback(GetView(ViewNo.GuildRequestUpgradeView).OpenView)
                );

            OpenUIGroup();
            // New-mark icons on the tabs are hidden unless a raid exists and is in the Battle
            // state.
            if (curRaidData == null) 
            {
                _contentsFrame.AllHideNewIcon();
                return;
            }
            if (curRaidData.state != creatures.Response.RaidInfo.RaidState.Battle)
                _contentsFrame.AllHideNewIcon();
        }

        /// <summary>
        /// Sets the start button and labels from curRaidData's state, then opens every group.
        /// Summoning, NotOpened and CalculatingReward disable the start button and show a count of
        /// 0; Battle and Successed enable it and show the server's trying-user count. With no raid
        /// data, BP shows "0" and the button is off.
        /// </summary>
        public void OpenUIGroup()
        {
            // 레이드 데이터가 없으면 버튼의 상태를 끄고 시작
            if (curRaidData == null)
            {
                if (this._labelBpCount != null)
                {
                    this._labelBpCount.text = "0";
                }
                Util.NGUI.SetButtonState(this._btnBattleStart, false);
                if (this._labelTryingUserCount != null)
                {
                    this._labelTryingUserCount.text = string.Format(Localization.Get("RecommendCount"), 0);
                }
            }
            else
            {
                if (this._labelBpCount != null)
                {
                    this._labelBpCount.text = TableRaidList.GetRequireBp(curRaidData.raidTableID).ToString();
                }
                switch (curRaidData.state)
                {
                    case creatures.Response.RaidInfo.RaidState.Summoning:
                    case creatures.Response.RaidInfo.RaidState.NotOpened:
                    case creatures.Response.RaidInfo.RaidState.CalculatingReward:
                        Util.NGUI.SetButtonState(this._btnBattleStart, false);
                        if (this._labelTryingUserCount != null) 
                        {
                            this._labelTryingUserCount.text = string.Format(Localization.Get("RecommendCount"), 0); 
                        }
                        break;
                    case creatures.Response.RaidInfo.RaidState.Battle:
                    case creatures.Response.RaidInfo.RaidState.Successed:
                        Util.NGUI.SetButtonState(this._btnBattleStart, true);
                        if (this._labelTryingUserCount != null)
                        {
                            this._labelTryingUserCount.text = string.Format(Localization.Get("RecommendCount"), curRaidData._tryingUserCount);
                        }
                        break;
                    default:
                        break;
                }
            }

            for (int i = 0; i < this._raidViewGroupList.Count; ++i)
                this._raidViewGroupList[i].OpenUI(true);
        }

        /// <summary>
        /// Same mapping as OpenUIGroup, except that only Battle enables the start button (Successed
        /// falls to default and leaves it unchanged), and groups get RefreshUI instead of OpenUI.
        /// </summary>
        public void RefreshUIGroup()
        {
            if (curRaidData == null)
            {
                if (this._labelBpCount != null)
                {
                    this._labelBpCount.text = "0";
                }
                Util.NGUI.SetButtonState(this._btnBattleStart, false);
                if (this._labelTryingUserCount != null)
                {
                    this._labelTryingUserCount.text = string.Format(Localization.Get("RecommendCount"), 0);
                }
            }
            else
            {
                if (this._labelBpCount != null)
                {
                    this._labelBpCount.text = TableRaidList.GetRequireBp(curRaidData.raidTableID).ToString();
                }
                switch (curRaidData.state)
                {
                    case creatures.Response.RaidInfo.RaidState.Summoning:
                    case creatures.Response.RaidInfo.RaidState.NotOpened:
                    case creatures.Response.RaidInfo.RaidState.CalculatingReward:
                        Util.NGUI.SetButtonState(this._btnBattleStart, false);
                        if (this._labelTryingUserCount != null)
                        {
                            this._labelTryingUserCount.text = string.Format(Localization.Get("RecommendCount"), 0);
                        }
                        break;
                    case creatures.Response.RaidInfo.RaidState.Battle:
                        Util.NGUI.SetButtonState(this._btnBattleStart, true);
                        if (this._labelTryingUserCount != null)
                        {
                            this._labelTryingUserCount.text = string.Format(Localization.Get("RecommendCount"), curRaidData._tryingUserCount);
                        }
                        break;
                    default:
                        break;
                }
            }
            for (int i = 0; i < this._raidViewGroupList.Count; ++i)
                this._raidViewGroupList[i].RefreshUI();
        }

        /// <summary>
        /// Asks the game server for the raid list; ResponseGetRaid handles the reply. It also runs
        /// after a failed TRY_RAID's error popup closes.
        /// </summary>
        public void RequestRaidData()
        {
            creatures.Request req = new creatures.Request();
            req.serial = 1;
            SendGameServer(creatures.C2S_Command.GET_RAIDS, req, ResponseGetRaid, false);
        }

        public void ResponseGetRaid(creatures.Response msg)
        {
            // The list is rebuilt from the response, so entries from an earlier reply never
            // survive.
            this._raidList.Clear();
            for (int i = 0; i < msg.raid_list.Count; ++i)
            {
                RaidData newData = new RaidData(msg.raid_list[i]);
                this._raidList.Add(newData);
            }

            MainUIView mainUI = (MainUIView)GetView(ViewNo.MainUIView);
            // With no raid, the raid-open new mark is cleared and the main UI's raid button
            // refreshed. The UI groups are not refreshed on this path.
            if(curRaidData == null)
            {
                GSingleton<NewMarkInfo>.instance.SetActiveEvent(NM_CATEGORY.RAID_BATTLE_OPEN, false);
                mainUI.RefreshRaidOpenButton();
                return;
            }

            RefreshUIGroup();
            // Only the Battle state records raidOpenId and turns the new mark on; every other
            // state turns it off.
            if (curRaidData.state == creatures.Response.RaidInfo.RaidState.Battle)
            {
                GSingleton<StorageUser>.instance.raidOpenId = curRaidData.raidTableID;
                GSingleton<NewMarkInfo>.instance.SetActiveEvent(NM_CATEGORY.RAID_BATTLE_OPEN, true);
                mainUI.RefreshRaidOpenButton();
                return;
            }

            GSingleton<NewMarkInfo>.instance.SetActiveEvent(NM_CATEGORY.RAID_BATTLE_OPEN, false);
            mainUI.RefreshRaidOpenButton();
        }

        void OpenShopApBpCategory()
        {
            ShopPopup popup_ = (ShopPopup)PopupBase.GetPopup(PopupUINo.ShopPopup);
            popup_.OpenPopup(ShopCategory.ApBp, true);
        }

        private void OnClick_OpenRaidHistoryPopup()
        {
            // History needs a raid with at least one history entry; otherwise a caution popup is
            // shown instead.
            if (curRaidData == null || (curRaidData != null && curRaidData.historySize <= 0))
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "kNotExistRaid", false);
                return;
            }
            GuildRaidHistoryPopup popup = (GuildRaidHistoryPopup)PopupBase.GetPopup(PopupUINo.GuildRaidHistoryPopup);
            // 레이드 진행중이면 팝업이 열릴 때 레이드 화면 초상화를 숨겨주고 팝업 닫을 때 켜줌
            if (curRaidData.state == creatures.Response.RaidInfo.RaidState.Battle
                || curRaidData.state == creatures.Response.RaidInfo.RaidState.CalculatingReward)
            {
                RaidInfoUIGroup raidInfo = (RaidInfoUIGroup)_raidViewGroupList[(int)Parts.RaidInfo_Parent];
                raidInfo.raidInfoAssaultUIGroup.DisableAnimationPortrait();
                popup.SetCloseAfterFunc(raidInfo.raidInfoAssaultUIGroup.EnableAnimationPortrait);
            }

            popup.OpenPopup(false);
            popup.SetPopup(curRaidData.id, curRaidData, 0);
        }

        private void OnClick_OpenRankingPopup()
        {
            // Unlike the history and reward buttons, the ranking button hides the portrait
            // whatever the raid state is.
            GuildRaidRankingPopup popup =  (GuildRaidRankingPopup)PopupBase.GetPopup(PopupUINo.GuildRaidRankingPoup);
            popup.OpenGuildRaidRankingPopup();
        
            RaidInfoUIGroup raidInfo =  (RaidInfoUIGroup)_raidViewGroupList[(int)Parts.RaidInfo_Parent];
            raidInfo.raidInfoAssaultUIGroup.DisableAnimationPortrait();
            popup.SetCloseAfterFunc(raidInfo.raidInfoAssaultUIGroup.EnableAnimationPortrait);
        
        }

        private void OnClick_OpenRaidRewardPopup()
        {
            GuildRaidRewardPopup popup =  (GuildRaidRewardPopup)PopupBase.GetPopup(PopupUINo.GuildRaidRewardPopup);
            if (popup != null)
            {
                // 레이드 진행중이면 팝업이 열릴 때 레이드 화면 초상화를 숨겨주고 팝업 닫을 때 켜줌
                if (curRaidData != null)
                {
                    if (curRaidData.state == creatures.Response.RaidInfo.RaidState.Battle
                        || curRaidData.state == creatures.Response.RaidInfo.RaidState.CalculatingReward)
                    {
                        RaidInfoUIGroup raidInfo = (RaidInfoUIGroup)_raidViewGroupList[(int)Parts.RaidInfo_Parent];
                        raidInfo.raidInfoAssaultUIGroup.DisableAnimationPortrait();
                        popup.SetCloseAfterFunc(raidInfo.raidInfoAssaultUIGroup.EnableAnimationPortrait);
                    }
                }

                popup.OpenPopup(false);
            }
        }

        /// <summary>
        /// Checks run in order: deck cost, duplicate creatures, inventory space, then BP. Each
        /// failure shows a popup and clears _isStartBattle so the player can try again.
        /// </summary>
        private void OnClick_BattleStart()
        {
            if (this._isStartBattle) return;
            this._isStartBattle = true;

            if (FormationDeck.current.IsCostOverCheck())
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_CostOver", false);
                this._isStartBattle = false;
                return;
            }

            if (FormationDeck.current.IsDuplicationCheckForGameStart())
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_DuplicationCreature", false);
                this._isStartBattle = false;
                return;
            }

            if (GSingleton<StorageUser>.instance.IsInvenOver())
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_OverInven", "Cont_OverInven", true);
                GlobalSystemPopup.SetConfirmationFunc(EnterCreatureInven);
                this._isStartBattle = false;
                return;
            }

            // If the raid needs 3 BP and the user has 2, the popup's confirm button opens the shop
            // on its AP/BP category.
            if (TableRaidList.GetRequireBp(curRaidData.raidTableID) > GSingleton<StorageUser>.instance.battlePoint)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughBp", true);
                GlobalSystemPopup.SetConfirmationFunc(OpenShopApBpCategory);
                this._isStartBattle = false;
                return;
            }

            creatures.Request req = new creatures.Request();
            req.raid_id = curRaidData.id;
            //hacking check send data
            if(req.read_data == null)
                req.read_data = new List<creatures.Request.ReadData>();
            FormationDeck formationDeck = FormationDeck.current;
            CreatureData cData = null;
            // Adds one check entry per filled formation slot, built with the flag false, unlike
            // the PvP ready request.
            for (Formation i = Formation.Leader; i < Formation.MaxCount; ++i)
            {
                cData = formationDeck.GetCreatureData(i);
                if (cData == null)
                {
                    continue;
                }
                creatures.Request.ReadData checkData = new creatures.Request.ReadData();
                Util.GameContents.SetHackingCheckData(cData, checkData, false);
                req.read_data.Add(checkData);
            }
            // Sent directly through the game net handler with encryption mode kNone;
            // ResponseTryRaid handles the reply.
            NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.TRY_RAID, req, ResponseTryRaid, true, NorreNor.EncryptionMode.kNone);
        }

        private void ResponseTryRaid(creatures.Response msg)
        {
            // Error 700 shows the warning popup. Any other error shows its ErrorCode name, and
            // closing that popup requests the raid list again. Both paths clear the start flag.
            if (msg.error_code != 0)
            {
                if (msg.error_code == 700)
                {
                    GlobalSystemPopup.OpenPopup(true);
                    GlobalSystemPopup.SetPopup("Title_DetectHackWarning", "Cont_TryRaidHack", false);
                }
                else
                {
                    GlobalSystemPopup.OpenPopup(true);
                    GlobalSystemPopup.SetPopup("!", ((creatures.ErrorCode)msg.error_code).ToString(), false);
                    GlobalSystemPopup.SetCloseAfterFunc(RequestRaidData);
                }
                this._isStartBattle = false;
                return;
            }

            // On success, the return view and raid dungeon data are stored, and the server's BP
            // and guild experience overwrite the local values. The scene starts after 0.5 s.
            GSingleton<StorageDungeon>.instance.lastViewNo = ViewNo.GuildRaidView;
            GSingleton<StorageDungeon>.instance.SetRaidDataWithSetDungeonData(curRaidData.id, curRaidData.raidTableID, curRaidData.creatureLevel, msg.try_raid_info.remain_boss_hp);

            // 젬에게 데미지를 배가해주는 미리 정해진 스킬
            GSingleton<StorageDungeon>.instance.lastAttackTableNo = msg.try_raid_info.gem_attack_id;
            GSingleton<StorageDungeon>.instance.raidTotalDamage = msg.try_raid_info.damage;
            GSingleton<StorageUser>.instance.battlePoint = msg.server_bp;
            GSingleton<StorageUser>.instance.guildData.guildExp = msg.server_guild_exp;
            // Invoke looks the method up by this string, so renaming StartRaidScene stops the
            // scene from starting.
            Invoke("StartRaidScene", 0.5f);
        }

        private void StartRaidScene()
        {
            // The raid runs with the StoryDungeon processor type.
            GSingleton<StorageDungeon>.instance.dungeonProcessorType = DungeonProcessorType.StoryDungeon;
            base.StartCoroutine(GoToDungeonCoroutine());
        }

        /// <summary>
        /// Same fade-out as the PvP screen: clear to black over 0.1 s, a 0.2 s wait, then the
        /// Dungeon scene loads.
        /// </summary>
        IEnumerator GoToDungeonCoroutine()
        {
            Color colFrom = new Color(0f, 0f, 0f, 0f);
            Color colTo = new Color(0f, 0f, 0f, 1f);
            
            MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 0.1f, 0);
            Directors._isFadeOut = true;

            yield return new WaitForSeconds(0.2f);

            
            SceneChanger.ChangeScene(SceneList.Dungeon);
        }

        /// <summary>
        /// 현재 레이드에서 사용되는 키 캐릭터를 가지고 있는 개체 수를 갱신하여 리턴해준다
        /// 인벤토리 화면에서 버튼 이벤트 함수
        /// </summary>
        /// <returns></returns>
        public int RefreshKeyCreatureInfo(int keyCreatureTableID = -1)
        {
            // With the default -1, the key creature comes from the current raid, which must then
            // be non-null. The result counts every inventory creature of that table index; three
            // copies return 3.
            int keyCreatureCount = 0;
            if (keyCreatureTableID == -1)
                keyCreatureTableID = TableRaidList.GetKeyCreatureNo(curRaidData.raidTableID);
            IDictionaryEnumerator iterator = (IDictionaryEnumerator)GSingleton<StorageUser>.instance.invenCreatures.GetEnumerator();
            while (iterator.MoveNext())
            {
                CreatureData cData = (CreatureData)iterator.Value;
                if (cData.tableIndex != keyCreatureTableID) continue;

                ++keyCreatureCount;
            }
            return keyCreatureCount;
        }

        /// <summary>
        /// 현재 레이드에서 사용되는 키 캐릭터의 개체 ID 값을 반환함
        /// </summary>
        /// <returns></returns>
        public int GetKeyCreatureID()
        {
            // Returns -1 when there is no raid or every matching creature sits in a deck.
            // Otherwise it returns the last match in the dictionary's enumeration order, skipping
            // any creature placed in the player's decks.
            if (curRaidData == null) return -1;

            int creatureID = -1;
            int keyCreatureTableID = TableRaidList.GetKeyCreatureNo(curRaidData.raidTableID);
            IDictionaryEnumerator iterator = (IDictionaryEnumerator)GSingleton<StorageUser>.instance.invenCreatures.GetEnumerator();
            while (iterator.MoveNext())
            {
                CreatureData cData = (CreatureData)iterator.Value;
                if (cData.tableIndex != keyCreatureTableID) continue;
                // 키 캐릭터를 덱에 장착하고 있으면 다른 캐릭터로 선택하도록 유도함
                if (FormationDeck.IsInMyDecks(cData.creatureId, false) == true) continue;
                creatureID = cData.creatureId;
            }
            return creatureID;
        }
    }
}
