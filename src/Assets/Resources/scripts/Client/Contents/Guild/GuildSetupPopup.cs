/*
 * Drives the guild settings popup. It loads the stored guild into a pending request object and
 * lets the user change the join mode, the rank and ladder thresholds and the emblem, then sends
 * that request on save. Refresh copies storage into _settingData and lays out the emblem page.
 * FirstGuildEmblemSetting, scheduled 0.3 seconds later by each open path, shows the selection
 * marker again. Emblems are numbered 1 to 20 and shown eight per page, so guild_mark is rebuilt
 * from a 1-to-8 button slot plus the current page. Renaming goes through an input popup and a gem
 * purchase, and disbanding asks for confirmation only when the guild has at most one member.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using creatures;

namespace Creatures
{
    public class GuildSetupPopup : PopupBase
    {
        /// <summary>
        /// Part identifiers passed to GetPart. The trailing comments give the component type each
        /// one is fetched as, and the values are grouped by tens for each settings area.
        /// </summary>
        private enum Parts
        {
            GuildName = 0,              // : UILabel
            ChangeGuildName = 1,        // : UIButton

            GuildEmblem = 10,           // : UISprite
            GuildEmblemList = 11,       // : GameObject
            EmblemSelector = 12,        // : GameObject
            PrevEmblem = 13,            // : UIButton
            NextEmblem = 14,            // : UIButton

            GuildStateValue = 20,        // : UILabel

            StateChangeRight = 21,       // : UIButton
            StateChangeLeft = 22,        // : UIButton

            RankLimitLabel = 30,         // : UILabel
            RankLimitDown = 31,         // : UIButton
            RankLimitUp = 32,   // : UIButton
            
            LadderLimitLabel = 40,       // : UILabel
            LadderLimitDown = 41,       // : UIButton
            LadderLimitUp = 42,   // : UIButton

            BreakupButton = 50,     // : UIButton
                    
            SaveGuildSetting = 60,      // : UIButton
        }

        /// <summary>
        /// Set in OnInitialize. With 20 emblems and 8 per page it is 20 / 8 + 1 = 3, so the last
        /// page shows emblems 17 to 20 and hides four slot buttons.
        /// </summary>
        private int _emblemPageCount;
        /// <summary>
        /// Zero-based page currently shown. SelectGuildEmblem uses it to turn a button slot into an
        /// emblem number.
        /// </summary>
        private int _currentEmblemPage;

        private readonly int _maxEmblemCount = 20;
        private readonly int _emblemCountOfPage = 8;

        /// <summary>
        /// Pending settings sent on save. Edits change only this object until the server answers,
        /// and Refresh overwrites it from storage.
        /// </summary>
        private creatures.Request.ChangedGuildSetting _settingData = new creatures.Request.ChangedGuildSetting();
        private StorageUser.GuildData _guildData;

        /// <summary>
        /// These are indexes into _rankLimitList and _ladderLimitList, not the limit values
        /// themselves.
        /// </summary>
        private int _currentRankState;
        private int _currentLadderState;

        /// <summary>
        /// Allowed threshold steps. The up and down buttons move through them one entry at a time
        /// and clamp at both ends instead of wrapping.
        /// </summary>
        private int[] _rankLimitList = new int[] { 1, 20, 40, 60, 80, 100 };
        private int[] _ladderLimitList = new int[] { 0, 200, 400, 600, 800, 1000, 1200, 1400, 1600, 2000 };

        private Transform _guildStateSelect;

        /// <summary>
        /// Emblem slot buttons looked up by keys 1 to 8. Every lookup in this class uses a key in
        /// that range, so the child list must contain them.
        /// </summary>
        private Dictionary<int, UIButton> _emblemList;

        private UILabel _guildName;
        private UISprite _guildEmblem;
        private UIButton _prevEmblemPage;
        private UIButton _nextEmblemPage;

        private GameObject _emblemSelector;

        private UILabel _guildState;

        private string _changedGuildName = string.Empty;
        /// <summary>
        /// Shop item number used for the rename purchase, for the gem balance check and to match
        /// the purchase reply.
        /// </summary>
        private int _changeGuildNameShopItemNo = 521000302;

        public GuildSetupPopup() { }

        public override void OnInitialize()
        {


            _guildData = GSingleton<StorageUser>.instance.guildData;

            _guildName = GetPart<UILabel>(Parts.GuildName);
            EventDelegate.Add(GetPart<UIButton>(Parts.ChangeGuildName).onClick, OpenChangePopup);

            _guildEmblem = GetPart<UISprite>(Parts.GuildEmblem);

            var emblemlistTransform = GetPart<GameObject>(Parts.GuildEmblemList);

            _emblemList = UI.GetUIChildList<UIButton>(emblemlistTransform);
            
            // Binds each slot button to SelectGuildEmblem by method name, with its 1-based slot as
            // the argument. Slot 3 therefore always reports 3, whatever page is showing.
            for (int i = 0; i < _emblemCountOfPage; i++)
            {
                var emblemButton = _emblemList[i + 1];
                EventDelegate addSelectData = new EventDelegate(this, "SelectGuildEmblem");
                addSelectData.parameters[0].value = i + 1;
                EventDelegate.Add(emblemButton.onClick, addSelectData);
                
            }
            
            _emblemSelector = GetPart<GameObject>(Parts.EmblemSelector);
            _emblemSelector.SetActive(false);

            _prevEmblemPage = GetPart<UIButton>(Parts.PrevEmblem);
            EventDelegate.Add(_prevEmblemPage.onClick, PrevEmblemPage);

            _nextEmblemPage = GetPart<UIButton>(Parts.NextEmblem);
            EventDelegate.Add(_nextEmblemPage.onClick, NextEmblemPage);
            
            _guildState = GetPart<UILabel>(Parts.GuildStateValue);

            EventDelegate.Add(GetPart<UIButton>(Parts.StateChangeLeft).onClick, SetGuildStateChange);
            EventDelegate.Add(GetPart<UIButton>(Parts.StateChangeRight).onClick, SetGuildStateChange);

            EventDelegate.Add(GetPart<UIButton>(Parts.RankLimitDown).onClick, RankLimitDown);
            EventDelegate.Add(GetPart<UIButton>(Parts.RankLimitUp).onClick, RankLimitUp);
            EventDelegate.Add(GetPart<UIButton>(Parts.LadderLimitDown).onClick, LadderLimitDown);
            EventDelegate.Add(GetPart<UIButton>(Parts.LadderLimitUp).onClick, LadderLimitUp);

            EventDelegate.Add(GetPart<UIButton>(Parts.BreakupButton).onClick, OnDeletePopup);

            EventDelegate.Add(GetPart<UIButton>(Parts.SaveGuildSetting).onClick, SaveGuildSetting);

            // Finds the step index that matches the stored limit, so a stored rankLimit of 20
            // gives index 1. If the value is not in the list, the index keeps its previous value,
            // which is 0 on first initialization.
            for (int i = 0; i < _rankLimitList.Length; i++)
            {
                if (_guildData.rankLimit == _rankLimitList[i])
                {
                    _currentRankState = i;
                    break;
                }
            }

            for (int i = 0; i < _ladderLimitList.Length; i++)
            {
                if (_guildData.ladderLimit == _ladderLimitList[i])
                {
                    _currentLadderState = i;
                    break;
                }
            }

            _emblemPageCount = (_maxEmblemCount / _emblemCountOfPage) + 1;
            Refresh();
            // Scheduled 0.3 seconds later because Refresh, through RefreshSelectGuildEmblem,
            // leaves the selection marker hidden.
            Invoke("FirstGuildEmblemSetting", 0.3f);
        }

        /// <summary>
        /// Wraps from page 0 to the last page, which is page 2 with the current counts.
        /// </summary>
        private void PrevEmblemPage()
        {   
            int pageIndex = _currentEmblemPage - 1;
            if (pageIndex < 0)
            {
                pageIndex = _emblemPageCount - 1;
            }

            SetEmblemPage(pageIndex);
        }

        /// <summary>
        /// Wraps past the last page back to page 0.
        /// </summary>
        private void NextEmblemPage()
        {
            int pageIndex = _currentEmblemPage + 1;
            if (pageIndex >= _emblemPageCount)
            {
                pageIndex = 0;
            }

            SetEmblemPage(pageIndex);
        }

        /// <summary>
        /// Shows a page, and shows the selection marker only when the current guild_mark falls on
        /// it. For guild_mark 13 the mark's page is (13 - 1) / 8 = 1 and its slot is (13 - 1) % 8 +
        /// 1 = 5. Each slot then gets icon number slot + page * 8, so page 2 yields 17 to 24, and
        /// slots above 20 are hidden.
        /// </summary>
        public void SetEmblemPage(int page)
        {
            _currentEmblemPage = page;

            int emblemValue = (_settingData.guild_mark - 1) / _emblemCountOfPage;
            if (emblemValue == _currentEmblemPage)
            {
                _emblemSelector.gameObject.SetActive(true);

                int order = (_settingData.guild_mark - 1) % _emblemCountOfPage + 1;
                _emblemSelector.transform.localPosition = _emblemList[order].transform.position;

          
            } else
            {
                _emblemSelector.gameObject.SetActive(false);

            }

           for (int i = 0; i < _emblemCountOfPage; i++)
           {
                UIButton emblemButton = _emblemList[i + 1];

                int targetEmblemNo = i + (_currentEmblemPage * _emblemCountOfPage) + 1;
                if (targetEmblemNo > _maxEmblemCount)
                {
                    emblemButton.gameObject.SetActive(false);
                    continue;
                } else
                {
                    emblemButton.gameObject.SetActive(true);
                    // The number is zero-padded to two digits, so emblem 7 uses the sprite
                    // icon_guildicon_07.
                    emblemButton.normalSprite = string.Format("icon_guildicon_{0:D2}", targetEmblemNo);
                }
            }
        }

        /// <summary>
        /// Rebuilds a full emblem number from a slot and updates the large emblem sprite, but
        /// leaves the marker hidden. Refresh calls it after cutting guild_mark down to a slot, so
        /// slot 5 on page 1 gives 5 + 8 = 13 again.
        /// </summary>
        public void RefreshSelectGuildEmblem(int dicOrder)
        {
            int emblemIndex = dicOrder + (_currentEmblemPage * _emblemCountOfPage);
            _settingData.guild_mark = emblemIndex;
            _emblemSelector.gameObject.SetActive(false);
            _guildEmblem.spriteName = _emblemList[dicOrder].normalSprite;

        }


        /// <summary>
        /// Runs from Invoke. CancelInvoke drops any other pending call to this method, because
        /// OnInitialize, OpenPopup and OnEnable can each schedule one.
        /// </summary>
        private void FirstGuildEmblemSetting()
        {
            CancelInvoke("FirstGuildEmblemSetting");
            // 기존 선택된것중에서 8이상 21 미만 에서 1~8로 바꿈 
            int order = (_settingData.guild_mark - 1) % _emblemCountOfPage + 1;
            // The slot computed here goes to SelectGuildEmblem, which adds the current page back.
            // For emblem 13 on page 1, guild_mark ends as 13 and the marker appears on slot 5.
            _settingData.guild_mark = order;

            int dicOrder = order;

            SelectGuildEmblem(dicOrder);
            _emblemSelector.gameObject.SetActive(true);
            _emblemSelector.transform.localPosition = _emblemList[dicOrder].transform.position;
        }

        /// <summary>
        /// Called from the slot buttons with a slot from 1 to 8. The emblem number sent to the
        /// server depends on the page visible at click time, so slot 2 on page 2 gives 18.
        /// </summary>
        public void SelectGuildEmblem(int dicOrder)
        {
            // 현재 페이지에서 버튼의 위치를 기준으로 서버에 보낼 번호를것
            int emblemIndex = dicOrder + (_currentEmblemPage * _emblemCountOfPage);
            _settingData.guild_mark = emblemIndex;

            _emblemSelector.gameObject.SetActive(true);
            _emblemSelector.transform.localPosition = _emblemList[dicOrder].transform.position;
            _guildEmblem.spriteName = _emblemList[dicOrder].normalSprite;
        }

        /// <summary>
        /// Each open path reloads from storage, which discards unsaved edits, and schedules the
        /// delayed marker placement.
        /// </summary>
        public override void OpenPopup(bool isIndependent)
        {
            base.OpenPopup(isIndependent);
            Refresh();
            Invoke("FirstGuildEmblemSetting", 0.3f);
        }

        /// <summary>
        /// Unity calls this whenever the object becomes active. Together with OpenPopup it can
        /// schedule the delayed setup twice, and the CancelInvoke in FirstGuildEmblemSetting keeps
        /// that to one run.
        /// </summary>
        void OnEnable()
        {
            Refresh();
            Invoke("FirstGuildEmblemSetting", 0.3f);
        }

        /// <summary>
        /// Reloads the labels and _settingData from the stored guild. The rank and ladder labels
        /// show the stored values, but the step indexes set in OnInitialize are not recalculated
        /// here.
        /// </summary>
        public void Refresh()
        {
            _guildData = GSingleton<StorageUser>.instance.guildData;

            _guildName.text = _guildData.name;

            _settingData.auto_joining = _guildData.isPublic;
            _settingData.rank_condition = _guildData.rankLimit;
            _settingData.ladder_score_condition = _guildData.ladderLimit;
            _settingData.guild_mark = _guildData.emblem;


            if (_settingData.auto_joining)
            {
                _guildState.text = Localization.Get("PUBLIC");
            } else
            {
                _guildState.text = Localization.Get("PRIVATE");
            }

            // 기존 선택된것중에서 8이상 21 미만 에서 1~8로 바꿈 
            SetEmblemPage((_settingData.guild_mark - 1) / _emblemCountOfPage);
            // Reduces guild_mark to its 1-to-8 slot on the page just selected.
            // RefreshSelectGuildEmblem then adds the page back, so the value ends where it
            // started.
            int order = (_settingData.guild_mark - 1) % _emblemCountOfPage + 1;
            _settingData.guild_mark = order;

            int dicOrder = order;

            RefreshSelectGuildEmblem(dicOrder);


            var rankLimitValue = GetPart<UILabel>(Parts.RankLimitLabel);
            rankLimitValue.text = _guildData.rankLimit.ToString();

            var ladderLimitValue = GetPart<UILabel>(Parts.LadderLimitLabel);
            ladderLimitValue.text = _guildData.ladderLimit.ToString();
        }

        /// <summary>
        /// Both arrow buttons call this, so either direction flips between public and private.
        /// </summary>
        private void SetGuildStateChange()
        {
            if (_settingData.auto_joining)
            {
                _settingData.auto_joining = false;
                _guildState.text = Localization.Get("PRIVATE");

            }
            else
            {
                _settingData.auto_joining = true;
                _guildState.text = Localization.Get("PUBLIC");


            }
        }

        /// <summary>
        /// Disbanding is refused with an information popup while more than one member is counted.
        /// Otherwise the confirmation button sends the delete request.
        /// </summary>
        private void OnDeletePopup()
        {
            if (GSingleton<StorageUser>.instance.guildData.memberCount >1)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_GuildBreakupFail", "Cont_GuildBreakupFail", false);
            } else
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_GuildBreakup", "Cont_GuildBreakup", true);
                GlobalSystemPopup.SetConfirmationFunc(SendDeleteGuildPacket);
            }
        }

        private void SendDeleteGuildPacket()
        {
            creatures.Request req = new creatures.Request();
            req.serial = 1;

            SendGameServer(C2S_Command.DELETE_GUILD, req, new ResponseDelegate(ResponseDeleteGuild));
        }

        /// <summary>
        /// Shows the rename input with a gem price found in two lookups: TableInitCost returns a
        /// number that TableShop resolves to a cost amount. Confirming runs ChangeGuildName.
        /// </summary>
        private void OpenChangePopup()
        {
            int guildNameChageGem = TableInitCost.GetGuildNameChangeGem(1);

            int changeGuildNameGem = TableShop.GetBuyCostAmount(guildNameChageGem);

            InputPopup changeNamePopup = PopupBase.GetPopup(PopupUINo.InputSmallPopup) as InputPopup;

            changeNamePopup.OpenPopup(false);
            changeNamePopup.SetPopupLabel("Title_GuildNameChange", "Input_GuildNameChange", "Cont_GuildNameChange");
            changeNamePopup.SetCostValue(changeGuildNameGem, ItemType.Gem);

            changeNamePopup.SetConfirmationFunc(ChangeGuildName);
        }

        /// <summary>
        /// Checks the typed name in order and stops at the first failure. An empty or all-space
        /// name returns without a message; the pattern, byte-length and forbidden-word checks each
        /// show a short notice. The purchase starts only if the gem balance covers the shop price,
        /// and ResponseBuyShopItem handles the reply.
        /// </summary>
        private void ChangeGuildName()
        {
            string guildName = InputPopup.GetValue(0);

            guildName = guildName.Trim();
            if (string.IsNullOrEmpty(guildName))
            {
                return;
            }

            // 이모지 체크
            if (!Util.Text.IsRegexMatch(guildName))
            {
                InstancePopup.OpenAndSetPopup("Cont_UnableTextInput", true, 3);
                return;
            }

            if (!Util.Text.IsStringCheckToByte(ChatType.GuildNameInput, guildName))
            {
                InstancePopup.OpenAndSetPopup("Cont_OverText", true,3);
                return;
            }       

            if (!Util.Text.IsFreeOfForbiddenWords(InputPopup.GetValue(0)))
            {                
                InstancePopup.OpenAndSetPopup("Cont_ForbiddenWord", true, 3);
                return;
            }

            int changeNameTicketShopNo = TableShop.GetBuyCostAmount(_changeGuildNameShopItemNo);

            // With too few gems the user is offered the charge shop instead of the purchase.
            if (GSingleton<StorageUser>.instance.gem < changeNameTicketShopNo)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughGem", true);
                GlobalSystemPopup.SetConfirmationFunc(OpenChargeShop);

                return;
            }

            // Kept so the reply handler can apply the same name that was sent.
            _changedGuildName = guildName;
            GSingleton<PurchaseManager>.instance.ChangeGuildName(_changeGuildNameShopItemNo, _changedGuildName, ResponseBuyShopItem);

        }

        /// <summary>
        /// Closes this popup before opening the shop on its charge category.
        /// </summary>
        private void OpenChargeShop()
        {
            ClosePopup();

            ShopPopup popup = (ShopPopup)PopupBase.GetPopup(PopupUINo.ShopPopup);
            popup.OpenPopup(ShopCategory.Charge, false);
        }

        #region Change Limit State

        /// <summary>
        /// Moves one step up and stops at the last entry, 100. Only _settingData and the label
        /// change until the user saves.
        /// </summary>
        private void RankLimitUp()
        {
            _currentRankState++;
            if (_currentRankState >= _rankLimitList.Length)
            {
                _currentRankState = _rankLimitList.Length - 1;
            }

            _settingData.rank_condition = _rankLimitList[_currentRankState];
            GetPart<UILabel>(Parts.RankLimitLabel).text = _settingData.rank_condition.ToString();
        }

        /// <summary>
        /// Stops at index 0, so pressing down at a threshold of 1 keeps it at 1.
        /// </summary>
        private void RankLimitDown()
        {
            _currentRankState--;
            if (_currentRankState <= 0)
            {
                _currentRankState = 0;
            }

            _settingData.rank_condition = _rankLimitList[_currentRankState];
            GetPart<UILabel>(Parts.RankLimitLabel).text = _settingData.rank_condition.ToString();
        }

        /// <summary>
        /// Moves one step up and stops at the last entry, 2000.
        /// </summary>
        private void LadderLimitUp()
        {
            _currentLadderState++;
            if (_currentLadderState >= _ladderLimitList.Length)
            {
                _currentLadderState = _ladderLimitList.Length - 1;
            }

            _settingData.ladder_score_condition = _ladderLimitList[_currentLadderState];
            GetPart<UILabel>(Parts.LadderLimitLabel).text = _settingData.ladder_score_condition.ToString();
        }

        /// <summary>
        /// Stops at index 0, so the ladder threshold cannot go below 0.
        /// </summary>
        private void LadderLimitDown()
        {
            _currentLadderState--;
            if (_currentLadderState <= 0)
            {
                _currentLadderState = 0;
            }

            _settingData.ladder_score_condition = _ladderLimitList[_currentLadderState];
            GetPart<UILabel>(Parts.LadderLimitLabel).text = _settingData.ladder_score_condition.ToString();
        }
        #endregion

        #region Save Guild Setting
        /// <summary>
        /// Sends the whole pending settings object in one request. The cached guild data changes
        /// only when ResponseChangeGuildSetting runs.
        /// </summary>
        private void SaveGuildSetting()
        {
            Debug.LogWarning(" _settingData.auto_joining : " + _settingData.auto_joining);
            creatures.Request req = new creatures.Request();
            req.changed_guild_setting = _settingData;

            SendGameServer(C2S_Command.CHANGE_GUILD_SETTING, req, new ResponseDelegate(ResponseChangeGuildSetting));
        }
        #endregion

        /// <summary>
        /// Ignores replies for purchases of other items by comparing the last purchased item
        /// number. On a match it applies the new name to the cached guild data and the label,
        /// reopens the guild main view, shows a done notice and takes the gem balance from the
        /// server reply.
        /// </summary>
        private void ResponseBuyShopItem(creatures.Response msg)
        {
            if (PurchaseManager.lastPurchaseItemNo != _changeGuildNameShopItemNo)
            {
                return;
            }

            _guildData.name = _changedGuildName;
            _guildName.text = _changedGuildName;

            ContentsViewBase.GetView(ViewNo.GuildMain).OpenView();

            GlobalSystemPopup.OpenPopup(true);
            GlobalSystemPopup.SetPopup("Title_GuildNameChangeDone", "Cont_GuildNameChangeDone", false);

            GSingleton<StorageUser>.instance.gem = msg.server_gem;
            ContentsViewBase._topUserInfo.RefreshSingleData(ItemType.Gem);
        }

        /// <summary>
        /// Copies the sent settings into the cached guild data once the server replies, then closes
        /// this popup and returns to the guild main view.
        /// </summary>
        private void ResponseChangeGuildSetting(creatures.Response msg)
        {
            _guildData.isPublic = _settingData.auto_joining;
            _guildData.rankLimit = _settingData.rank_condition;
            _guildData.ladderLimit = _settingData.ladder_score_condition;
            _guildData.emblem = _settingData.guild_mark;
            
            ClosePopup();

            ContentsViewBase.GetView(ViewNo.GuildMain).OpenView();

            GlobalSystemPopup.OpenPopup(true);
            GlobalSystemPopup.SetPopup("Title_GuildSetupDone", "Cont_GuildSetupDone", false);
        }


        
        /// <summary>
        /// Clears the stored guild and its four log lists, then closes this popup and reopens the
        /// guild main view.
        /// </summary>
        private void ResponseDeleteGuild(creatures.Response msg)
        {
            GSingleton<StorageUser>.instance.SetGuildData(null);

            GSingleton<StorageUser>.instance.guildActivityLogList.Clear();
            GSingleton<StorageUser>.instance.guildRaidLogList.Clear();
            GSingleton<StorageUser>.instance.guildGoldLogList.Clear();
            GSingleton<StorageUser>.instance.guildExpLogList.Clear();

            ClosePopup();

            ContentsViewBase.GetView(ViewNo.GuildMain).OpenView();
        }
    }
}
