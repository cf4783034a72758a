/*
 * Lets the player pick one of their creatures and send an upgrade request with a chat message to
 * the game server. OpenPopup attaches a creature inventory that hides creatures being upgraded,
 * equipped, at max level or locked, and makes SelectCreature its portrait callback. SelectCreature
 * toggles the choice and RefreshCreatureInfo fills the portraits and stat labels, enabling the
 * send button only while a creature is selected. SendRequest validates the message and sends it.
 * The response handler records the requested creature and a cooldown in local storage, updates the
 * guild request view and closes the popup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures
{
    public class LevelUpRequestPopup : PopupBase
    {
        #region : Variables of Views
        /// <summary>
        /// Indices for GetPart, in order from 0 to 3.
        /// </summary>
        private enum Parts
        {
            InventoryPosition = 0,
            BaseCreatureInfo,

            Input,
            SendButton
        }

        /// <summary>
        /// Positions within the per-component child lists of the info group: PortraitPos and
        /// AnimationPortraitPos index the Transform list, while LevelValue to DefenceValue index
        /// the UILabel list as 10 to 14.
        /// </summary>
        private enum CreatureInfoParts
        {
            PortraitPos = 0,
            AnimationPortraitPos = 1,
            LevelValue = 10,
            CostValue,
            HpValue,
            AttackValue,
            DefenceValue
        }
        #endregion

        #region Properties
        private GameObject _creatureInfoGroup;
        private UIInput _input;
        private UIButton _SendButton;

        private IconPortrait _portrait;
        private Transform _animationPortraitParent;
        private AnimationPortrait _animationCreature;
        private UILabel _levelValueLabel;
        private UILabel _costValueLabel;
        private UILabel _hpValueLabel;
        private UILabel _attackValueLabel;
        private UILabel _defenseValueLabel;

        private CreatureInventoryPopup _inventory;
        private bool _isDeckView;

        /// <summary>
        /// Captured from the button in OpenPopup so RefreshCreatureInfo can swap the sprite when
        /// enabling or disabling it.
        /// </summary>
        private string _normalButtonSprite = string.Empty;
        private string _disableButtonSprite = string.Empty;

        private CreatureData _selectCreature;

        #endregion

        #region Initialize, Open, Close
        public override void OnInitialize()
        {
            _creatureInfoGroup = GetPart<GameObject>(Parts.BaseCreatureInfo);

            _input = GetPart<UIInput>(Parts.Input);
            _SendButton = GetPart<UIButton>(Parts.SendButton);
            EventDelegate.Add(_SendButton.onClick, SendRequest);

            // For this service nation the button label is made to shrink into a 102x32 rect and is
            // recentred.
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel label = _SendButton.transform.FindChild("00_Label").GetComponent<UILabel>();
                label.overflowMethod = UILabel.Overflow.ShrinkContent;
                label.SetRect(0, 0, 102, 32);
                label.transform.localPosition = new Vector3(0, 0, 0);
            }

            // The static portrait is created once and reused across openings.
            if (null == _portrait)
            {
                GameObject portraitObject = ResourceLoader.CreatePrefab("UI/", "Portrait.prefab", UI.GetUIChildList<Transform>(_creatureInfoGroup)[(int)CreatureInfoParts.PortraitPos]);
                _portrait = portraitObject.GetComponent<IconPortrait>();
            }
            _portrait.gameObject.SetActive(false);
            _animationPortraitParent = UI.GetUIChildList<Transform>(_creatureInfoGroup)[(int)CreatureInfoParts.AnimationPortraitPos];
            _levelValueLabel = UI.GetUIChildList<UILabel>(_creatureInfoGroup)[(int)CreatureInfoParts.LevelValue];
            _costValueLabel = UI.GetUIChildList<UILabel>(_creatureInfoGroup)[(int)CreatureInfoParts.CostValue];
            _hpValueLabel = UI.GetUIChildList<UILabel>(_creatureInfoGroup)[(int)CreatureInfoParts.HpValue];
            _attackValueLabel = UI.GetUIChildList<UILabel>(_creatureInfoGroup)[(int)CreatureInfoParts.AttackValue];
            _defenseValueLabel = UI.GetUIChildList<UILabel>(_creatureInfoGroup)[(int)CreatureInfoParts.DefenceValue];
        }

        public override void OpenPopup(bool isIndependent = true)
        {
            base.OpenPopup(isIndependent);

            _inventory = (CreatureInventoryPopup)AddAttachUI(AttachUINo.CreatureInventoryPopup, GetPart<Transform>(Parts.InventoryPosition));
            _inventory.EnableAllPortrait();
            // The argument -1 and the hide types decide which creatures the inventory leaves out
            // of the list.
            List<int> hideCreatureIds = _inventory.GetHideCreatureIds(-1, new InvenHideType[] { InvenHideType.Upgrade, InvenHideType.Equipped, InvenHideType.MaxLevel, InvenHideType.Lock });
            _inventory.SetInvenType(true, hideCreatureIds.ToArray());
            _inventory.SetPortraitFunc(SelectCreature);
            _inventory.RefreshAllDeckWithCheckState();

            // Must run before RefreshCreatureInfo(null), which applies _disableButtonSprite.
            _normalButtonSprite = _SendButton.normalSprite;
            _disableButtonSprite = _SendButton.disabledSprite;

            _selectCreature = null;
            RefreshCreatureInfo(null);
        }

        public override void ClosePopup()
        {
            base.ClosePopup();
        }
        #endregion

        /// <summary>
        /// Portrait click callback; ignores clicks when no portrait is current or its state is Deck
        /// or above.
        /// </summary>
        public void SelectCreature()
        {
            if (null == PortraitBase.current)
                return;

            if (PortraitBase.current.state >= PortraitBase.State.Deck)
                return;

            // Only one creature can be selected, so earlier selections are cleared first.
            _inventory.ResetSelected();
            _inventory.selectedCreatureIds.Clear();

            // Clicking the selected creature again deselects it.
            if(_selectCreature != null && PortraitBase.current.creatureId == _selectCreature.creatureId)
            {
                _selectCreature = null;
                RefreshCreatureInfo(null);

            }
            else
            {
                _selectCreature = PortraitBase.current.creatureData;
                PortraitBase.current.SelectSlot(true);
      
                RefreshCreatureInfo(_selectCreature);
            }
        }

        /// <summary>
        /// Null clears the display to placeholder values and disables sending; otherwise shows the
        /// creature and enables sending.
        /// </summary>
        private void RefreshCreatureInfo(CreatureData creatureData)
        {
            if (creatureData == null)
            {
                _portrait.ResetSlot();
                _portrait.gameObject.SetActive(false);

                if (null != _animationCreature)
                    _animationCreature.gameObject.SetActive(false);

                _levelValueLabel.text = "00/00";
                _costValueLabel.text = "0";
                _hpValueLabel.text = "0";
                _attackValueLabel.text = "0";
                _defenseValueLabel.text = "0";

                _SendButton.enabled = false;
                _SendButton.GetComponent<UISprite>().spriteName = _disableButtonSprite;
            }
            else
            {
                _portrait.SetPortrait(creatureData);
                _portrait.gameObject.SetActive(true);
                // The animated portrait is created on first use and then reused.
                if (null == _animationCreature)
                {
                    GameObject animationObject = ResourceLoader.CreatePrefab("UI/", "AnimationPortrait.prefab", _animationPortraitParent);
                    _animationCreature = animationObject.GetComponent<AnimationPortrait>();
                }
                _animationCreature.SetPortrait(creatureData);
                _animationCreature.SetCreaturePrefabScale(new Vector3(0.8f, 0.8f, 0.8f));
                _animationCreature.gameObject.SetActive(true);

                int creatureLV = creatureData.level; // Current creature LV
                int creatureMaxLV = TableCreature.GetMaxLevel(creatureData.tableIndex) + creatureData.transcendenceLevel; // Current creature Max LV

                // Set information to labels
                _levelValueLabel.text = Util.GameContents.GetCreatureBaseLevelString(creatureData, false, false);
                _costValueLabel.text = TableCreature.GetCost(creatureData.tableIndex).ToString();
                _hpValueLabel.text = Util.GameContents.GetCreatureBaseHpString(creatureData, false, false);
                _attackValueLabel.text = Util.GameContents.GetCreatureBaseAttackString(creatureData, false, false);
                _defenseValueLabel.text = Util.GameContents.GetCreatureBaseDefenseString(creatureData, false, false);

                _SendButton.enabled = true;
                _SendButton.GetComponent<UISprite>().spriteName = _normalButtonSprite;
            }
        }

        /// <summary>
        /// Only reachable while a creature is selected, since the button is disabled otherwise.
        /// </summary>
        private void SendRequest()
        {
            string chatMent = _input.value;
            chatMent = chatMent.Trim();
            // A blank or whitespace-only message falls back to the localized default request text.
            if(0 >= chatMent.Length)
                chatMent = Localization.Get("Input_RequestCreature");

            if (Util.Text.IsFreeOfForbiddenWords(chatMent) == false)
            {
                InstancePopup.OpenAndSetPopup("Cont_ForbiddenWord", true, 3f);
                return;
            }

            // Rejects messages whose byte size exceeds the RequestInput chat limit.
            if (Util.Text.IsStringCheckToByte(ChatType.RequestInput, chatMent) == false)
            {
                InstancePopup.OpenAndSetPopup("Cont_OverText", true, 3f);
                return;
            }

            if (string.IsNullOrEmpty(chatMent)) chatMent = Localization.Get("Input_RequestCreature");

            creatures.Request msg = new creatures.Request();
            msg.creature_id = _selectCreature.creatureId;
            msg.chat_ment = chatMent;
            SendGameServer(creatures.C2S_Command.REQUEST_CREATURE_UPGRADE, msg, ResponseRequestCreatureUpgrage, false);
        }

        /// <summary>
        /// Stores the cooldown end as now plus the table cooldown looked up with argument 1.
        /// </summary>
        void ResponseRequestCreatureUpgrage(creatures.Response msg)
        {
            // Set local storage. Requested creature
            StorageUser.instance.requestedCreatureId = _selectCreature.creatureId;
            // Set local storage. Request up cooltime
            StorageUser.instance.requestUpgradeCoolTime = DateTime.Now.AddSeconds(TableInitData.GetGuildEnforceRequestCooldown(1));

            // Passes the requested creature to the guild upgrade request view before this popup
            // closes.
            GuildLevelUpRequest view = (GuildLevelUpRequest)ContentsViewBase.GetView(ViewNo.GuildRequestUpgradeView);
            view.SetViewState(_selectCreature);

            ClosePopup();
        }
    }
}
