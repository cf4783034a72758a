/*
 * Runs the guild creature-upgrade request screen in two states. In ReceivedList with a requested
 * creature it fetches the creatures members have donated, fills the portrait slots, previews the
 * level and exp they would add, and offers upgrade or cancel; with no request it shows the
 * inventory so a creature can be picked and requested with a chat message, gated by a cooldown. In
 * SelectSupport the inventory picks feeders to donate to another member's request. Each server
 * reply updates StorageUser, then calls SetViewState or ChangeButton to rebuild the single owner
 * button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static Util;

namespace Creatures
{
    public class RequestUpgradeView : UpgradeViewBase
    {
        /// <summary>
        /// Moment the request cooldown ends. It is loaded from StorageUser in OpenView and in
        /// ResponseRequestCancel, and compared with DateTime.Now by SetViewState and UpdateTimer.
        /// </summary>
        private DateTime _coolTimeTimer;
        private UILabel _coolTime;
        /// <summary>
        /// True only while the UpdateTimer coroutine is counting down; OpenRequestInputPopup reads
        /// it to refuse a new request during the cooldown.
        /// </summary>
        private bool _isCoolTime;
        private UIButton _ownerButton;
        private UILabel _ownerButtonLabel;
        private UILabel _description;
        private GameObject _receivedListParent;
        private RequestUpgradeViewState _viewState;
        /// <summary>
        /// Creature id sent by SendRequestUpgrade, kept so ResponseRequestCreatureUpgrage can store
        /// the same id once the server accepts.
        /// </summary>
        private int _requestedCreatureId;

        private string[] btnNames = new string[] { "btn_upgrade_cancel", "btn_upgrade_request", "btn_upgrade_request_delay", "btn_upgrade_suppert", "btn_upgrade_upgrade" };
        private List<IconPortrait> _slotList = new List<IconPortrait>();

        /// <summary>
        /// Keys passed to GetPart. ReceivedListParent has no explicit value, so it follows
        /// DescriptionLabel as 26.
        /// </summary>
        public enum ChildParts
        {
            CoolTime = 20,
            OwnerButton = 21,
            DescriptionLabel = 25,
            ReceivedListParent,
        }

        private enum ButtonType
        {
            CANCEL,
            REQUEST,
            WAITING,
            SURPPORT,
            UPGRADE,
        }

        public RequestUpgradeViewState viewState
        {
            get
            {
                return _viewState;
            }
        }

        public override void OnInitialize()
        {
            base.OnInitialize();

            _coolTime = GetPart<UILabel>(ChildParts.CoolTime);
            _ownerButton = GetPart<UIButton>(ChildParts.OwnerButton);
            List<UILabel> tempList = UI.GetUIChildList<UILabel>(_ownerButton.gameObject);
            _ownerButtonLabel = tempList[0];

            _description = GetPart<UILabel>(ChildParts.DescriptionLabel);

            _receivedListParent = GetPart<GameObject>(ChildParts.ReceivedListParent);

            // The slot parents are read by key i + 1, so this expects keys 1 through Count. With
            // three children, keys 1, 2 and 3 each get one portrait, in that order.
            Dictionary<int, Transform> slotParentList = UI.GetUIChildList<Transform>(_receivedListParent);
            for (int i = 0; i < slotParentList.Count; i++)
            {
                IconPortrait portrait = ResourceLoader.CreatePrefab("UI/", "Portrait.prefab", slotParentList[(int)i + 1]).GetComponent<IconPortrait>();
                portrait.InitSlot();
                _slotList.Add(portrait);
            }

            _maxFeedingCount = TableInitData.GetGuildEnforceSupportMaxCount(1);

        }

        public override void OpenView()
        {
            base.OpenView();

            // Makes CalculateSupportedGainExp apply its 1.1 guild-request multiplier.
            _isRequestView = true;

            _coolTimeTimer = GSingleton<StorageUser>.instance.requestUpgradeCoolTime;
            int requestedCreatureId = GSingleton<StorageUser>.instance.requestedCreatureId;

            // The currently requested creature id is passed along with the hide reasons, so the
            // inventory leaves out creatures that cannot be requested or fed.
            List<int> hideIds = _inventory.GetHideCreatureIds(requestedCreatureId, InvenHideType.Upgrade, InvenHideType.Equipped, InvenHideType.MaxLevel, InvenHideType.Lock);
            _inventory.SetInvenType(true, hideIds.ToArray());

            _inventory.RefreshAllDeckWithCheckState();
            _inventory.ResetPosition();

            _contentsFrame.OpenTabFrame(3, "Tab_Guild", "Tab_Raid", "Tab_MEMBER", "Tab_Request");
            // The first three tabs switch to the guild main, raid and member views; no callback is
            // registered for the last tab.
            _contentsFrame.SetTabdelegate(new EventDelegate.Callback(GetView(ViewNo.GuildMain).OpenView), new EventDelegate.Callback(GetView(ViewNo.GuildRaidView).OpenView), new EventDelegate.Callback(GetView(ViewNo.GuildMemberListViewer).OpenView), null);
            
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        public void OpenRequestUpgradeView()
        {
            OpenView();
           
            int requestedCreatureId = GSingleton<StorageUser>.instance.requestedCreatureId;
            // A stored id above zero means a request is pending, so the donated list is shown;
            // otherwise the null creature puts the view in inventory mode for a new request.
            if (0 < requestedCreatureId)
            {
                CreatureData creatureData = GSingleton<StorageUser>.instance.GetCreatureDataAsNo(requestedCreatureId);
                SetViewState(RequestUpgradeViewState.ReceivedList, creatureData);
            }
            else
            {
                SetViewState(RequestUpgradeViewState.ReceivedList, null);
            }
        }

        /// <summary>
        /// Coroutine that refreshes the cooldown label once a second. With 1 h 5 min 3 s left the
        /// label reads "01:05:03". When the time has run out it switches the button to REQUEST,
        /// clears _isCoolTime and ends.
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
                    _coolTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);

                }
                else
                {
                    ChangeButton(ButtonType.REQUEST);
                    _isCoolTime = false;

                    break;
                }

                yield return waitTime;
            }
        }

        /// <summary>
        /// Switches between modes by showing or hiding the inventory and the received-list slots,
        /// setting what a portrait click does, and picking the owner button.
        /// </summary>
        public void SetViewState(RequestUpgradeViewState viewState, CreatureData creatureData)
        {
            _viewState = viewState;
            switch (viewState)
            {
                case RequestUpgradeViewState.ReceivedList:
                    {
                        bool isReceiveList = (null != creatureData);

                        SetLevelUpInfo(creatureData);

                        if (null != creatureData)
                        {
                            _inventory.gameObject.SetActive(false);
                            _inventory.SetPortraitFunc(null);
                            RequestRecievedCreatureList();
                        }
                        else
                        {
                            _inventory.gameObject.SetActive(true);

                            ResetSimpleInfo();

                            _inventory.SetPortraitFunc(new EventDelegate.Callback(OpenRequestInputPopup));

                            // Still inside the cooldown, the button shows the countdown; otherwise
                            // a new request is allowed.
                            double second = _coolTimeTimer.Subtract(DateTime.Now).TotalSeconds;
                            if (0 < second)
                            {
                                ChangeButton(ButtonType.WAITING);
                            }
                            else
                            {
                                ChangeButton(ButtonType.REQUEST);
                            }
                        }

                        // These two lines decide final visibility: the inventory only when no
                        // creature is requested, the donated slots only when one is.
                        _inventory.gameObject.SetActive(!isReceiveList);
                        _receivedListParent.gameObject.SetActive(isReceiveList);

                        UpdateUpgradeInfo();
                    }
                    break;
                case RequestUpgradeViewState.SelectSupport:
                    {

                        SetLevelUpInfo(creatureData);

                        _inventory.gameObject.SetActive(true);
                        // In this mode a portrait click selects a feeder instead of opening the
                        // request popup.
                        _inventory.SetPortraitFunc(new EventDelegate.Callback(SelectFeeder));
                        _receivedListParent.gameObject.SetActive(false);

                        ChangeButton(ButtonType.SURPPORT);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Puts the owner button back to its defaults first and clears its click handlers, so each
        /// case only sets what differs and no callback from an earlier state stays attached.
        /// </summary>
        private void ChangeButton(ButtonType type)
        {
            // 초기화
            _ownerButton.normalSprite = "btn_yellow_game_start";
            _ownerButtonLabel.text = Localize.GetLocalizeText("Request");
            _ownerButton.onClick.Clear();
            _coolTime.gameObject.SetActive(false);
            _ownerButton.gameObject.SetActive(true);
            _description.text = string.Empty;

            switch (type)
            {
                case ButtonType.CANCEL:
                    _ownerButtonLabel.text = Localize.GetLocalizeText("Request_Cancel");
                    _description.text = Localization.Get("RespondToLevelUP");
                    EventDelegate.Add(_ownerButton.onClick, new EventDelegate.Callback(UpgradeCancelCheckPopup));
                    break;
                case ButtonType.REQUEST:
                    // The request itself starts from a portrait click, so the button is hidden and
                    // only the description is shown.
                    _ownerButton.gameObject.SetActive(false);
                    _description.text = Localization.Get("RequestInfo");
                    break;
                case ButtonType.UPGRADE:
                    _ownerButtonLabel.text = Localize.GetLocalizeText("Request_Levelup");
                    EventDelegate.Add(_ownerButton.onClick, new EventDelegate.Callback(SendUpgradeNow));
                    break;
                case ButtonType.SURPPORT:
                    _ownerButtonLabel.text = Localize.GetLocalizeText("Request_Support");
                    _description.text = Localization.Get("DonationInfo");
                    EventDelegate.Add(_ownerButton.onClick, new EventDelegate.Callback(SendSupportCreature));
                    break;
                case ButtonType.WAITING:
                    // No click handler is added here, so the disabled-looking button does nothing
                    // while the timer coroutine runs.
                    _ownerButton.normalSprite = "btn_yellow_game_start_disable";
                    _ownerButtonLabel.text = Localize.GetLocalizeText("CoolTime");
                    _coolTime.gameObject.SetActive(true);
                    _description.text = string.Empty;
                    StartCoroutine(UpdateTimer());
                    break;
                default:
                    break;
            }
        }

        private void OpenRequestInputPopup()
        {
            // During the cooldown a notice popup is shown instead of the input popup.
            if (_isCoolTime == true)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_NotRequestCreature", "kCooldown", false);
                return;
            }

            InputPopup popup = PopupBase.GetPopup(PopupUINo.InputMiddlePopup) as InputPopup;
            popup.OpenPopup(true);

            // Confirming the input popup sends the request with the typed message.
            popup.SetConfirmationFunc(new EventDelegate.Callback(SendRequestUpgrade));
            popup.SetPopupLabel("Title_RequestCreature", "Input_RequestCreature", "Cont_RequestCreature");
        }

        private void UpgradeCancelCheckPopup()
        {
            GlobalSystemPopup.OpenPopup(true);
            GlobalSystemPopup.SetPopup("Title_CancelRespondToLevelUP", "Cont_CancelRespondToLevelUp", true);
            GlobalSystemPopup.SetConfirmationFunc(new EventDelegate.Callback(SendRequestCancel));
        }

        private void SendRequestCancel()
        {
            // Nothing is sent when no creature is loaded into the view.
            if (null == _creatureData)
            {
                return;
            }

            creatures.Request requestMsg = new creatures.Request();
            requestMsg.serial = 1;
            // Cancelling starts by fetching the donated list; ResponseGetSupportCreatures decides
            // whether the cancel may go ahead.
            SendGameServer(creatures.C2S_Command.GET_RECEIVED_SUPPORT_CREATURES, requestMsg, new ResponseDelegate(ResponseGetSupportCreatures));
        }

        private void ResponseGetSupportCreatures(creatures.Response msg)
        {
            // A request that already received donations cannot be cancelled; the popup explains
            // this and its confirmation reloads the donated list instead.
            if (0 < msg.received_creatures.Count)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_UnableRequestCancel", "Cont_UnableRequestCancel", false);
                GlobalSystemPopup.SetConfirmationFunc(new EventDelegate.Callback(RequestRecievedCreatureList));
                return;
            }

            creatures.Request requestMsg = new creatures.Request();
            requestMsg.serial = 1;
            SendGameServer(creatures.C2S_Command.CANCEL_REQUESTED_CREATURE_UPGRADE, requestMsg, new ResponseDelegate(ResponseRequestCancel));
        }

        private void SendRequestUpgrade()
        {
            string inputMessage = InputPopup.GetValue(0);
            inputMessage = inputMessage.Trim();

            // An empty or all-space message is replaced by the localized default text before the
            // word and length checks.
            if (0 >= inputMessage.Length)
            {
                inputMessage = Localization.Get("Input_RequestCreature");
            }

            if (!Text.IsFreeOfForbiddenWords(inputMessage))
            {
                InstancePopup.OpenAndSetPopup("Cont_ForbiddenWord", true);
                return;
            }

            if (!Text.IsStringCheckToByte(ChatType.RequestInput, inputMessage))
            {
                InstancePopup.OpenAndSetPopup("Cont_OverText", true);
                return;
            }

            if (string.IsNullOrEmpty(inputMessage))
                inputMessage = Localization.Get("Input_RequestCreature");

            creatures.Request requestMsg = new creatures.Request();

            // Starts at -1 so that, with no selected portrait or one whose id is zero or less, the
            // id stored in StorageUser is used instead.
            _requestedCreatureId = -1;
            if (null != PortraitBase.current)
            {
                _requestedCreatureId = PortraitBase.current.creatureId;
            }

            if (0 >= _requestedCreatureId)
            {
                _requestedCreatureId = GSingleton<StorageUser>.instance.requestedCreatureId;
            }

            requestMsg.creature_id = _requestedCreatureId;
            requestMsg.chat_ment = inputMessage;
            SendGameServer(creatures.C2S_Command.REQUEST_CREATURE_UPGRADE, requestMsg, new ResponseDelegate(ResponseRequestCreatureUpgrage));
        }

        private void SendSupportCreature()
        {
            creatures.Request requestMsg = new creatures.Request();
            requestMsg.support_creature_info = new creatures.Request.SupportCreatureInfo();

            ChatData chatData = ChatSimpleInfo.current.chatData;

            requestMsg.support_creature_info.creature_ids = new List<int>();
            // 락 체크
            for (int i = 0; i < _inventory.selectedIds.Count; ++i)
            {
                // If any selected creature is locked, a popup is shown and nothing is sent, even
                // when earlier ids were already added.
                if(true == GSingleton<StorageUser>.instance.GetCreatureDataAsNo(_inventory.selectedIds[i]).isLock)
                {
                    InstancePopup.OpenAndSetPopup("LockCreature_Plural", true, 1.0f);
                    return;
                }
                requestMsg.support_creature_info.creature_ids.Add(_inventory.selectedIds[i]);
                              
            }
            // The donation goes to the chat entry held by ChatSimpleInfo.current and its writer.
            requestMsg.support_creature_info.chat_id = chatData.chatId;
            requestMsg.support_creature_info.target_user_id = chatData.writerId;

            SendGameServer(creatures.C2S_Command.SUPPORT_CREATURE_UPGRADE, requestMsg, new ResponseDelegate(ResponseSupportCreatureUpgrade));
        }

        private void SendUpgradeNow()
        {
            creatures.Request requestMsg = new creatures.Request();
            requestMsg.serial = 1;

            SendGameServer(creatures.C2S_Command.UPGRADE_RECEIVED_SUPPORT_CREATURE, requestMsg, new ResponseDelegate(ResponseUpgradeReceivedSupportCreature));
        }

        private void RequestRecievedCreatureList()
        {
            creatures.Request requestMsg = new creatures.Request();
            requestMsg.serial = 1;
            SendGameServer(creatures.C2S_Command.GET_RECEIVED_SUPPORT_CREATURES, requestMsg, new ResponseDelegate(ResponseGetReceivedSupportCreatures));
        }

        private void ResponseGetReceivedSupportCreatures(creatures.Response msg)
        {
            int receivedCreatureCount = msg.received_creatures.Count;

            int slotIndex = 0;
            // Fills one slot per received creature in order and resets the rest; creatures beyond
            // the slot count are not shown. slotIndex ends as the number of filled slots.
            for (int i = 0; i < _slotList.Count; ++i)
            {
                if (i < receivedCreatureCount)
                {
                    _slotList[i].SetPortraitFromTableIndex(msg.received_creatures[i].creature_data_id, msg.received_creatures[i].level);
                    ++slotIndex;
                }
                else
                {
                    _slotList[i].ResetSlot();
                }
            }

            int gainExp = CalculateSupportedGainExp();


            float expTotal = TableCreature.GetExpFromExpTable(_creatureData.tableIndex, _creatureData.level, _creatureData.transcendenceLevel);
            var curExp = _creatureData.curLevelExp;
            float preExp = curExp + gainExp;

            // A negative exp total marks a creature that cannot level further, so both gauges fill
            // and the label reads Max.
            if (0 > expTotal)
            {
                _expLabel.text = Localization.Get("Max");
                _expCurGage.value = 1.0f;
                _expPreGage.value = 1.0f;
            }
            else
            {
                // With 40 current exp, 30 gained and a 100 exp total, the current gauge is 0.4,
                // the preview gauge 0.7 and the label "70/100".
                _expCurGage.value = curExp / expTotal;
                _expPreGage.value = preExp / expTotal;

                var preExpDesc = preExp;
                _expLabel.text = string.Format("{0}/{1}", preExpDesc, expTotal);
            }

            int preLevel = _creatureData.level;
            // preLevel starts at the current level and is updated through ref to the level the
            // donated exp would reach; a change turns the level label red.
            _creatureData.PostCalculateUpgrade(ref preLevel, _creatureData.curLevelExp, gainExp);

            // The level cap shown is the table maximum raised by the transcendence level.
            int maxLevel = TableCreature.GetMaxLevel(_creatureData.tableIndex) + _creatureData.transcendenceLevel;

            if (preLevel != _creatureData.level)
            {
                _levelValueLabel.color = Color.red;
            }
            else
            {
                _levelValueLabel.color = Color.white;
            }

            _levelValueLabel.text = Util.Text.StringFormat(preLevel.ToString(), "/", maxLevel.ToString());

            // 업그레이드/취소
            if (0 < slotIndex)
            {
                ChangeButton(ButtonType.UPGRADE);
            }
            else
            {
                ChangeButton(ButtonType.CANCEL);
            }
        }

        private void ResponseRequestCancel(creatures.Response msg)
        {
            _coolTimeTimer = GSingleton<StorageUser>.instance.requestUpgradeCoolTime;
            // -1 marks that no request is pending, which OpenRequestUpgradeView and
            // SendRequestUpgrade rely on.
            GSingleton<StorageUser>.instance.requestedCreatureId = -1;

            ResetSimpleInfo();
            _inventory.RefreshInventory();

            RequestUpgradeView view = ContentsViewBase.GetView(ViewNo.GuildRequestUpgradeView) as RequestUpgradeView;
            view.OpenView();

            CreatureData creatureData = GSingleton<StorageUser>.instance.GetCreatureDataAsNo(GSingleton<StorageUser>.instance.requestedCreatureId);
            // The view returns to inventory mode so a new request can be picked.
            view.SetViewState(RequestUpgradeViewState.ReceivedList, null);
        }

        private void ResponseRequestCreatureUpgrage(creatures.Response msg)
        {
            GSingleton<StorageUser>.instance.requestedCreatureId = _requestedCreatureId;
            // The cooldown end is stored as now plus the seconds from the guild table.
            GSingleton<StorageUser>.instance.requestUpgradeCoolTime = DateTime.Now.AddSeconds(TableInitData.GetGuildEnforceRequestCooldown(1));

            CreatureData creatureData = GSingleton<StorageUser>.instance.invenCreatures[_requestedCreatureId];
            SetViewState(RequestUpgradeViewState.ReceivedList, creatureData);
        }

        private void ResponseSupportCreatureUpgrade(creatures.Response msg)
        {
            for (int inventoryIndex = 0; inventoryIndex < _inventory.selectedIds.Count; ++inventoryIndex)
            {
                // Each donated creature is looked up before its inventory entry is removed, then
                // dropped from both the sorted list and the inventory.
                GSingleton<StorageUser>.instance.creatureSort.Remove(GSingleton<StorageUser>.instance.GetCreatureDataAsNo(_inventory.selectedIds[inventoryIndex]));
                GSingleton<StorageUser>.instance.invenCreatures.Remove(_inventory.selectedIds[inventoryIndex]);
            }

            // The sorted list is re-sorted with the player's last sort type and order, and guild
            // exp is taken from the server's reply.
            GSingleton<StorageUser>.instance.creatureSort.Sort(new SortCreatures(GSingleton<StorageUser>.instance.lastSortType, GSingleton<StorageUser>.instance.lastSortOrder));
            GSingleton<StorageUser>.instance.guildData.guildExp = msg.server_guild_exp;

            _inventory.selectedIds.Clear();
            _inventory.RefreshAllDeckWithCheckState();

            _backController.OnBackButton();

        }

        /// <summary>
        /// Adds up the exp the filled slots would give, skipping empty ones. Each feeder gives its
        /// table basic exp raised 10% per level above 1, times 1.1 in the request view plus 0.2
        /// when its element matches the owner's. Basic 100 at level 5 gives 140; with a matching
        /// element that becomes 140 × 1.3 = 182. The sum is truncated to int.
        /// </summary>
        private int CalculateSupportedGainExp()
        {
            float totalGainExp = 0.0f;
            ElementalType ownerElemental = _creatureData.elemental;

            const float kGuildRequestAddExp = 1.1f;
            float guildRequestMul = _isRequestView ? kGuildRequestAddExp : 1.0f;

            for (int i = 0; i < _slotList.Count; ++i)
            {
                CreatureData creatureData = _slotList[i].creatureData;

                if (creatureData == null)
                {
                    continue;
                }

                const float kAddExp = 0.20f;
                float elementalAddRate = (creatureData.elemental == ownerElemental) ? kAddExp : 0f;

                float basicGainExp = TableCreature.GetBasicExp(creatureData.tableIndex);
                float level = creatureData.level;
                float levelMul = (level - 1.0f) * 0.1f;
                float levelGainExp = basicGainExp + levelMul * basicGainExp;

                totalGainExp += levelGainExp * (guildRequestMul + elementalAddRate);
            }

            return (int)totalGainExp;
        }

        private void ResponseUpgradeReceivedSupportCreature(creatures.Response msg)
        {     
            CreatureData creatureData = GSingleton<StorageUser>.instance.GetCreatureDataAsNo(msg.upgrade_creature.creature_id);

            UpgradeDirectionPopup popup = PopupBase.GetPopup(PopupUINo.UpgradeDirectionPopup) as UpgradeDirectionPopup;
            // The popup gets the gain worked out from the slots as they stand now, before the
            // server's level, skill level and exp are written into the stored creature data below.
            popup.OpenDirection(_creatureData, msg.upgrade_type, CalculateSupportedGainExp());

            creatureData.level = msg.upgrade_creature.level;
            creatureData.skillLevel = msg.upgrade_creature.skill_level;
            creatureData.curLevelExp = msg.upgrade_creature.exp;

            creatures.Response.UpgradeType upgradeType = msg.upgrade_type;
          
            // After the upgrade the view goes back to inventory mode and the pending request id is
            // cleared.
            SetViewState(RequestUpgradeViewState.ReceivedList, null);

            GSingleton<StorageUser>.instance.requestedCreatureId = -1;

            ResetSimpleInfo();
            _inventory.RefreshInventory();
        }
    }
}
