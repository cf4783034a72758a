/*
 * Shows one creature's details in a popup and sends the player from it to upgrade, evolution,
 * transcendence, mix, reinforce, skill, equipment, lock, formation and sell actions. OnInitialize
 * must run first. It caches every widget by part number or child position and wires the click
 * handlers that do not depend on a creature. OpenPopup stores the CreatureData in _creatureData,
 * fills labels, gauges and item slots, then shows one layout through SetPopupStyle and sets button
 * availability in RefreshLayout; all of these read that shared field. Many handlers record the
 * creature id on the StorageUser singleton, open another view or popup and close this one, while
 * skill level-ups, lock changes and sales go through the game server.
 */
#define ENABLE_LOG

using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// All state lives in instance fields, so every handler acts on the creature passed to the most
	/// recent OpenPopup call.
	/// </summary>
	public class CreaturePopup : PopupBase
    {
        /// <summary>
        /// Adds no members of its own. It exists so each item slot's first child can receive a
        /// UIBaseObject component through AddComponent, giving the slot lock the OpenUI and CloseUI
        /// calls used in RefreshCreaturePopupData.
        /// </summary>
        private class ItemSlotLockUI : UIBaseObject
        { }

        /// <summary>
        /// These values are the numbers passed to GetPart. The explicit values make later members
        /// continue from them: CreatureType is 10, Elemental 11 and TranscendenceEff 14. Changing
        /// any value changes which widget GetPart returns.
        /// </summary>
        public enum Parts
        {
            Background = 0,
            Number,
            Name,
            IllustImage,
            Rarity,
            ExpGage,
            TransExpGage,
            CreaturePopupSimpleInfo,
            AbillityParent = 9,
            CreatureType,
            Elemental,
            ExpLabel = 13,
            TranscendenceEff,
            CreaturePortrait = 41,
            CreatureInfoLayout = 51,
            UpgradeLayout,
            CreatureBookHistory,
            LockToolTip,
            MaxLevel,
            ItemList = 57,
            InfoLayout = 58,
        }
        /// <summary>
        /// These values are positions in the default layout's UIButton child list, from Upgrade = 1
        /// to BookButton = 12, so position 0 of that list is not bound to any field. GetPopupButton
        /// also matches the lowercased names Equip and FormationChange as substrings, so renaming
        /// them changes that lookup.
        /// </summary>
        public enum DefaultLayout
        {
            Upgrade = 1,
            Evolution,
            Equip,
            Unequip,
            FormationChange,
            Reinforce,
            SkillLevelUp,
            Lock,
            Mix,
            GetInfo,
            Transcendence,
            BookButton
        }
        /// <summary>
        /// Position in the upgrading layout's UIButton child list.
        /// </summary>
        public enum UpgradePart
        {
            Upgrading = 1,
        }
        /// <summary>
        /// Positions in the book layout's GameObject children. The info layout reuses Contents (1)
        /// and GetInfo (5) as positions in its own UILabel and UIButton lists.
        /// </summary>
        private enum CreatureBookPart
        {
            Contents = 1,
            MaxLevelButton,
            CheckMark01,
            CheckMark02,
            GetInfo
        }
        /// <summary>
        /// Positions 1 to 5 in the item list layout's GameObject children, one per equipment slot
        /// button.
        /// </summary>
        private enum ItemPart
        {
            DediDedicated = 1,
            Weapon,
            Protection,
            Accessory,
            Rune,
        }

        /// <summary>
        /// Fetched once in OnInitialize and used for deck selection, unequipping and resetting
        /// formation selection.
        /// </summary>
        private CreatureContentsView _creatureContentsView;
        /// <summary>
        /// The creature on screen. Every refresh and handler reads it, so it must be set through
        /// SetCreatureInfomation before SetPopupStyle or RefreshLayout runs. When the popup is
        /// reached through ChangeCreatureBookPopup, it is a freshly built object, and
        /// SetMaxLevelData overwrites its level fields.
        /// </summary>
        private CreatureData _creatureData = null;

		private UISprite _illustImage = null;

        private UILabel _numberLabel = null;
        private UILabel _nameLabel = null;
        /// <summary>
        /// Parent of one star object per rarity. RefreshLayout activates only the child whose
        /// position matches the rarity.
        /// </summary>
        private Transform _rarityStar = null;

        private UISlider _expGage = null;
        private UISlider _transExpGage = null;
        private UILabel _expLabel = null;

        /// <summary>
        /// Active exactly while the shown creature's transcendenceLevel is above 0, through
        /// IsTranscendenceEff. ClosePopup always hides it.
        /// </summary>
        private GameObject _transcendenceEff = null;

        private CreaturePopupSimpleInfo _simpleInfo = null;
        /// <summary>
        /// Index-aligned with _optionGradeLabelList: entry i of each list is an ability button and
        /// its grade label. Both are filled together in OnInitialize.
        /// </summary>
        private List<UIButton> _optionIconButtonList = new List<UIButton>();
        private List<UILabel> _optionGradeLabelList = new List<UILabel>();

        /// <summary>
        /// SetPopupStyle shows exactly one of this layout, the upgrading layout, the book layout
        /// and the info layout.
        /// </summary>
        private Transform _defaultLayout = null;
        private Transform _upgradingLayout = null;
        private Transform _creatureBookLayout = null;
        private UISprite _creatureBookLayoutBg = null;
        private Transform _itemListLayout = null;

        private UISprite _elemental = null;

        private GameObject _maxLevel = null;

        private UIButton _upgrade = null;
        private UIButton _evolution = null;
        private UIButton _equip = null;
        private UIButton _unequip = null;
        private UIButton _formationChange = null;
        private UIButton _reinforceButton = null;
        private UIButton _skillLevelUp = null;
        private UIButton _mixButton = null;
        private UIButton _getInfoButton = null;
        private UIButton _transcendence = null;
        private UIButton _changeBookButton = null;

        //LockButton
        private UIButton _lock = null;
        private GameObject _lockToolTip = null;
        private UISprite _lockBackground = null;
        private UILabel _lockText = null;
        /// <summary>
        /// ChangeLock flips this on every click, so an even number of clicks leaves it false.
        /// ClosePopup and ConfirmSell send SET_CREATURE_LOCK only while it is true, and
        /// RefreshLayout and SendConfirmSell set it back to false.
        /// </summary>
        private bool _changeLock = false;

        //Upgrading Layout
        private UIButton _upgrading = null;

        //CreatureBookLayout
        private UILabel _aboutCreature = null;
        private UIButton _swithchingLevel = null;
        private UISprite _swithchingLevelImg_01 = null;
        private UISprite _swithchingLevelImg_02 = null;
        private UIButton _getInfoBookButton = null;

        //ItemList
        private UIButton _itemDedicatedButton = null;
        private UIButton _itemWeaponButton = null;
        private UIButton _itemProtectionButton = null;
        private UIButton _itemAccessoryButton = null;
        private UIButton _itemRuneButton = null;
        private ItemSlotLockUI _itemSlotLockDedicated = null;
        private ItemSlotLockUI _itemSlotLockWeapon = null;
        private ItemSlotLockUI _itemSlotLockProtection = null;
        private ItemSlotLockUI _itemSlotLockAccessory = null;
        private ItemSlotLockUI _itemSlotLockRune = null;
        private ItemPortrait _portraitDedicated = null;
        private ItemPortrait _portraitWeapon = null;
        private ItemPortrait _portraitProtection = null;
        private ItemPortrait _portraitAccessory = null;
        private ItemPortrait _portraitRune = null;

        private UILabel _creatureType = null;

        /// <summary>
        /// Current step of the book-mode level toggle, which SetMaxLevelData casts to
        /// MakeCreatureBookLevel. ClosePopup resets it to 0. The max-transcendence step stores -1,
        /// so the toggle's next +1 passes 0, the same value the reset uses.
        /// </summary>
        private int _isCheckMaxLevel = 0;

        /// <summary>
        /// Set in the LAYOUT_DEFAULT branch from the current deck. SelectCreature uses it to choose
        /// SelectFormation over SelectCreature.
        /// </summary>
        private bool _isInFormation = false;
        private UIGrid _uiGridItemSlot = null;
        /// <summary>
        /// The first seven UISprite children of the background, indexed by UIBackgroundType values
        /// in RefreshLayout.
        /// </summary>
        private List<UISprite> _backList = new List<UISprite>();

        //InfoLayout
        private GameObject _infoLayout;
        private UISprite _infoLayoutBg;
        private UILabel _infoLayoutDescLabel;
        private UIButton _infoLayoutGetInfoButton;
        /// <summary>
        /// True only when the popup was opened with LAYOUT_INFO_NOGETINFO. It is passed on to
        /// GetInfoPopup whenever a get-info button is clicked.
        /// </summary>
        private bool _isOpenByDirection = false;

        public Transform upgradingLayout
        {
            get { return _upgradingLayout; }
        }

        public UIButton itemProtectionButton
        {
            get { return _itemProtectionButton; }
        }

		/// <summary>
		/// Many widgets are taken by list position rather than by name, so reordering children in
		/// the popup's hierarchy binds different widgets without any error. Handlers added here
		/// stay for the popup's lifetime. Per-creature handlers are cleared and added again in
		/// SetPopupStyle and RefreshLayout.
		/// </summary>
		public override void OnInitialize()
		{
            Transform backgroundTrans = GetPart<Transform>((int)Parts.Background);
            // The background must have at least seven UISprite children, or the list lookup fails
            // on the missing position.
            for(int i = 0; i < 7; ++i)
            {
                _backList.Add(UI.GetUIChildList<UISprite>(backgroundTrans.gameObject)[i]);
            }

            _illustImage = GetPart<UISprite>((int)Parts.IllustImage);
            _numberLabel = GetPart<UILabel>((int)Parts.Number);
            _nameLabel = GetPart<UILabel>((int)Parts.Name);
            _rarityStar = GetPart<Transform>((int)Parts.Rarity);
            _expGage = GetPart<UISlider>((int)Parts.ExpGage);
            _transExpGage = GetPart<UISlider>((int)Parts.TransExpGage);
            _transExpGage.gameObject.SetActive(false);
            _expLabel = GetPart<UILabel>((int)Parts.ExpLabel);


            _transcendenceEff = GetPart<GameObject>((int)Parts.TranscendenceEff);
            _transcendenceEff.SetActive(false);

            _simpleInfo = GetPart<CreaturePopupSimpleInfo>((int)Parts.CreaturePopupSimpleInfo);
            GameObject skillObjParent = GetPart<GameObject>((int)Parts.AbillityParent);
            
            UIButton optionButton = null;
            UILabel optionLabel = null;
            // One button is taken per child of the ability parent. Each button's first UILabel
            // child becomes its grade label, which keeps the two option lists the same length and
            // aligned.
            for (int i = 0; i < skillObjParent.transform.childCount; i++)
            {
                optionButton = UI.GetUIChildList<UIButton>(skillObjParent)[i];
                optionLabel = UI.GetUIChildList<UILabel>(optionButton.gameObject)[0];
                _optionIconButtonList.Add(optionButton);
                _optionGradeLabelList.Add(optionLabel);
            }

            //Layout
            _defaultLayout = GetPart<Transform>((int)Parts.CreatureInfoLayout);
            _upgradingLayout = GetPart<Transform>((int)Parts.UpgradeLayout);
            _creatureBookLayout = GetPart<Transform>((int)Parts.CreatureBookHistory);
            // The book layout's first UISprite is its background. SetPopupStyle sets its sprite
            // name from the creature's grade.
            _creatureBookLayoutBg = UI.GetUIChildList<UISprite>(_creatureBookLayout.gameObject)[0];
            _itemListLayout = GetPart<Transform>((int)Parts.ItemList);
            // The same ItemList part is read both as a Transform, used for its children, and as
            // the UIGrid that RefreshCreaturePopupData enables after changing slot visibility.
            _uiGridItemSlot = GetPart<UIGrid>((int)Parts.ItemList);
           
            //LockToolTip
            _lockToolTip = GetPart<GameObject>((int)Parts.LockToolTip);
            // Child 1 of the lock tooltip must carry the UILabel and child 2 the UISprite.
            var uiChildList = UI.GetUIChildList<GameObject>(_lockToolTip);
            _lockText = uiChildList[1].GetComponent<UILabel>();
            _lockBackground = uiChildList[2].GetComponent<UISprite>();

            _elemental = GetPart<UISprite>((int)Parts.Elemental);
            _maxLevel = GetPart<GameObject>((int)Parts.MaxLevel);

            //Layout - DefaultLayout
            var layoutChildUIList = UI.GetUIChildList<UIButton>(_defaultLayout.gameObject);
            _upgrade = layoutChildUIList[(int)DefaultLayout.Upgrade];
            _evolution = layoutChildUIList[(int)DefaultLayout.Evolution];
            _equip = layoutChildUIList[(int)DefaultLayout.Equip];
            _unequip = layoutChildUIList[(int)DefaultLayout.Unequip];
            _reinforceButton = layoutChildUIList[(int)DefaultLayout.Reinforce];
            _skillLevelUp = layoutChildUIList[(int)DefaultLayout.SkillLevelUp];
            // For one service nation only, the button's txt_ButtonLabel child is set to shrink its
            // text into a fixed rectangle centred on the button. If that child or its UILabel is
            // missing, the label is left as it is. The same block recurs below for the three
            // get-info buttons with a wider rectangle.
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                Transform titleLabelTransform = _skillLevelUp.transform.FindChild("txt_ButtonLabel");
                if (titleLabelTransform != null)
                {
                    UILabel titleLabelText = titleLabelTransform.GetComponent<UILabel>();
                    if (titleLabelText != null)
                    {
                        titleLabelText.overflowMethod = UILabel.Overflow.ShrinkContent;
                        titleLabelText.SetRect(0, 0, 70, 14);
                        titleLabelText.transform.localPosition = Vector3.zero;
                    }
                }
            }
            _lock = layoutChildUIList[(int)DefaultLayout.Lock];
            _mixButton = layoutChildUIList[(int)DefaultLayout.Mix];
            _getInfoButton = layoutChildUIList[(int)DefaultLayout.GetInfo];
            EventDelegate.Add(_getInfoButton.onClick, OpenGetInfoPopup);
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                Transform titleLabelTransform = _getInfoButton.transform.FindChild("txt_ButtonLabel");
                if (titleLabelTransform != null)
                {
                    UILabel titleLabelText = titleLabelTransform.GetComponent<UILabel>();
                    if (titleLabelText != null)
                    {
                        titleLabelText.overflowMethod = UILabel.Overflow.ShrinkContent;
                        titleLabelText.SetRect(0, 0, 75, 14);
                        titleLabelText.transform.localPosition = Vector3.zero;
                    }
                }
            }
            _transcendence = layoutChildUIList[(int)DefaultLayout.Transcendence];
            _changeBookButton = layoutChildUIList[(int)DefaultLayout.BookButton];
            EventDelegate.Add(_changeBookButton.onClick, ChangeCreatureBookPopup);
            // Hidden until a LAYOUT_DEFAULT open shows it again.
            _changeBookButton.gameObject.SetActive(false);

            _formationChange = layoutChildUIList[(int)DefaultLayout.FormationChange];

            // Equip and FormationChange share SelectCreature, which branches on _isInFormation, so
            // both can carry the same handler.
            EventDelegate.Add(_equip.onClick, SelectCreature);
            EventDelegate.Add(_unequip.onClick, UnEquipCreature);
            EventDelegate.Add(_formationChange.onClick, SelectCreature);
            
            //Layout - DefaultLayout
            var upgradingLayoutChildList = UI.GetUIChildList<UIButton>(_upgradingLayout.gameObject);
            _upgrading = upgradingLayoutChildList[(int)UpgradePart.Upgrading];
            EventDelegate.Add(_upgrading.onClick, OpenRequestUpgradePage);

            // The book layout is read as GameObject children, and each field takes the component
            // it needs from its position.
            var creatureBookChildList = UI.GetUIChildList<GameObject>(_creatureBookLayout.gameObject);
            _aboutCreature = creatureBookChildList[(int)CreatureBookPart.Contents].GetComponent<UILabel>();
            _swithchingLevel = creatureBookChildList[(int)CreatureBookPart.MaxLevelButton].GetComponent<UIButton>();
            _swithchingLevelImg_01 = creatureBookChildList[(int)CreatureBookPart.CheckMark01].GetComponent<UISprite>();
            _swithchingLevelImg_02 = creatureBookChildList[(int)CreatureBookPart.CheckMark02].GetComponent<UISprite>();
            // The level toggle sits on the book layout, so its clicks rewrite whichever
            // _creatureData is shown in book mode.
            EventDelegate.Add(_swithchingLevel.onClick, ToggleCreatureLevel);
            _getInfoBookButton = creatureBookChildList[(int)CreatureBookPart.GetInfo].GetComponent<UIButton>();
            EventDelegate.Add(_getInfoBookButton.onClick, OpenGetInfoPopup);
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                Transform titleLabelTransform = _getInfoBookButton.transform.FindChild("txt_ButtonLabel");
                if (titleLabelTransform != null)
                {
                    UILabel titleLabelText = titleLabelTransform.GetComponent<UILabel>();
                    if (titleLabelText != null)
                    {
                        titleLabelText.overflowMethod = UILabel.Overflow.ShrinkContent;
                        titleLabelText.SetRect(0, 0, 75, 14);
                        titleLabelText.transform.localPosition = Vector3.zero;
                    }
                }
            }

            //Item List
            var equiplayoutChildList = UI.GetUIChildList<GameObject>(_itemListLayout.gameObject);
            _itemDedicatedButton = equiplayoutChildList[(int)ItemPart.DediDedicated].GetComponent<UIButton>();
            _itemWeaponButton = equiplayoutChildList[(int)ItemPart.Weapon].GetComponent<UIButton>();
            _itemProtectionButton = equiplayoutChildList[(int)ItemPart.Protection].GetComponent<UIButton>();
            _itemAccessoryButton = equiplayoutChildList[(int)ItemPart.Accessory].GetComponent<UIButton>();
            _itemRuneButton = equiplayoutChildList[(int)ItemPart.Rune].GetComponent<UIButton>();

            // Each slot button's first GameObject child gets an ItemSlotLockUI.
            // RefreshCreaturePopupData then closes these, or opens the rune one when the rune slot
            // is unavailable.
            _itemSlotLockDedicated = UI.GetUIChildList<GameObject>(_itemDedicatedButton.gameObject)[0].AddComponent<ItemSlotLockUI>();
            _itemSlotLockWeapon = UI.GetUIChildList<GameObject>(_itemWeaponButton.gameObject)[0].AddComponent<ItemSlotLockUI>();
            _itemSlotLockProtection = UI.GetUIChildList<GameObject>(_itemProtectionButton.gameObject)[0].AddComponent<ItemSlotLockUI>();
            _itemSlotLockAccessory = UI.GetUIChildList<GameObject>(_itemAccessoryButton.gameObject)[0].AddComponent<ItemSlotLockUI>();
            _itemSlotLockRune = UI.GetUIChildList<GameObject>(_itemRuneButton.gameObject)[0].AddComponent<ItemSlotLockUI>();
            string openText = Util.Localize.GetLocalizeText("UnlockSlot1", TableInitData.GetRuneUnlockTranscendenceCount(1));
            // Only the first space is replaced. Text without a space is left unchanged.
            if(CreaturesConfig.serviceNation == ServiceNations.GODLIKE && CreaturesConfig._language == Language.Thai)
            {
                //강제개행을 위한 공백
                int idxSpace = openText.IndexOf(' ');
                if (idxSpace >= 0)
                    openText = openText.Remove(idxSpace, 1).Insert(idxSpace, "\n");
            }
            // Only the rune slot's lock gets text. Its first UILabel child shows the unlock
            // requirement.
            UI.GetUIChildList<UILabel>(_itemSlotLockRune.gameObject)[0].text = openText;

            // Each slot button gets its own ItemPortrait created from the same prefab under it.
            // RefreshCreaturePopupData shows a portrait only while its slot holds an item.
            _portraitDedicated = (ResourceLoader.CreatePrefab("UI/", "ItemPortrait.prefab", _itemDedicatedButton.transform).GetComponent<ItemPortrait>());
            _portraitWeapon = (ResourceLoader.CreatePrefab("UI/", "ItemPortrait.prefab", _itemWeaponButton.transform).GetComponent<ItemPortrait>());
            _portraitProtection = (ResourceLoader.CreatePrefab("UI/", "ItemPortrait.prefab", _itemProtectionButton.transform).GetComponent<ItemPortrait>());
            _portraitAccessory = (ResourceLoader.CreatePrefab("UI/", "ItemPortrait.prefab", _itemAccessoryButton.transform).GetComponent<ItemPortrait>());
            _portraitRune = (ResourceLoader.CreatePrefab("UI/", "ItemPortrait.prefab", _itemRuneButton.transform).GetComponent<ItemPortrait>());

            _creatureType = GetPart<UILabel>((int)Parts.CreatureType);

            _creatureContentsView = ContentsViewBase.GetView(ViewNo.Creature) as CreatureContentsView;

            _infoLayout = GetPart<GameObject>((int)Parts.InfoLayout);
            _infoLayoutBg = UI.GetUIChildList<UISprite>(_infoLayout.gameObject)[0];
            // The info layout reuses CreatureBookPart numbers on its own typed lists. Its
            // description must be UILabel position 1 and its get-info button UIButton position 5.
            _infoLayoutDescLabel = UI.GetUIChildList<UILabel>(_infoLayout)[(int)CreatureBookPart.Contents];
            _infoLayoutGetInfoButton = UI.GetUIChildList<UIButton>(_infoLayout)[(int)CreatureBookPart.GetInfo];
            EventDelegate.Add(_infoLayoutGetInfoButton.onClick, OpenGetInfoPopup);
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                Transform titleLabelTransform = _infoLayoutGetInfoButton.transform.FindChild("txt_ButtonLabel");
                if (titleLabelTransform != null)
                {
                    UILabel titleLabelText = titleLabelTransform.GetComponent<UILabel>();
                    if (titleLabelText != null)
                    {
                        titleLabelText.overflowMethod = UILabel.Overflow.ShrinkContent;
                        titleLabelText.SetRect(0, 0, 75, 14);
                        titleLabelText.transform.localPosition = Vector3.zero;
                    }
                }
            }            
		}
        /// <summary>
        /// Opens the guild request view for StorageUser.requestedCreatureId rather than for the
        /// shown creature, then closes this popup.
        /// </summary>
        void OpenRequestUpgradePage()
        {
            var guildRequestUpgradeView = ContentsViewBase.GetView(ViewNo.GuildRequestUpgradeView) as GuildLevelUpRequest;
            guildRequestUpgradeView.OpenView();
            guildRequestUpgradeView.SetViewState(GSingleton<StorageUser>.instance.requestedCreatureId);
            ClosePopup();
        }

        /// <summary>
        /// Registers the creature view as a temporary entry in openViewList and puts it in
        /// deck-setting mode. It then hands over the shown creature's id: to SelectFormation when
        /// the creature is already in the current deck, otherwise to SelectCreature.
        /// </summary>
        void SelectCreature()
        {
            ContentsViewBase.openViewList.Add(ContentsViewBase.GetView(ViewNo.Creature));
            ContentsViewBase.isAddTempView = true;
            _creatureContentsView.SetDeckSettingMode(true, true);

            if (_isInFormation == false)
                _creatureContentsView.SelectCreature(_creatureData.creatureId);
            else
                _creatureContentsView.SelectFormation(_creatureData.creatureId);

            ClosePopup();
        }

        /// <summary>
        /// An equip id above 0 means an item is in the slot. In that case the item popup opens over
        /// this one, which stays open. Otherwise the equip view opens on the weapon inventory for
        /// this creature and this popup closes. Both paths first record the creature in
        /// lastSelectCreatureNo.
        /// </summary>
        void SelectItemWeapon()
        {
            if (_creatureData.itemEquipWeapon > 0)
            {
                GSingleton<StorageUser>.instance.lastSelectCreatureNo = _creatureData.creatureId;
                ItemPopup ContentsView = PopupBase.GetPopup(PopupUINo.ItemPopup) as ItemPopup;
                ItemData data = GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(_creatureData.itemEquipWeapon);
                ContentsView.OpenPopup(data, false);
            }
            else
            {
                GSingleton<StorageUser>.instance.lastSelectCreatureNo = _creatureData.creatureId;
                ItemEquipView itemEquipView = ContentsViewBase.GetView(ViewNo.ItemEquipView) as ItemEquipView;
                itemEquipView.viewType = InventoryType.WeaponInv;
                itemEquipView.selectedCreatureId = _creatureData.creatureId;
                itemEquipView.OpenView();
                ClosePopup();
            }
        }

        /// <summary>
        /// Same flow as SelectItemWeapon, for the protection slot and ProtectionInv.
        /// </summary>
        void SelectItemProtection()
        {
            if (_creatureData.itemEquipProtection > 0)
            {
                GSingleton<StorageUser>.instance.lastSelectCreatureNo = _creatureData.creatureId;
                ItemPopup ContentsView = PopupBase.GetPopup(PopupUINo.ItemPopup) as ItemPopup;
                ItemData data = GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(_creatureData.itemEquipProtection);
                ContentsView.OpenPopup(data, false);
            }
            else
            {
                GSingleton<StorageUser>.instance.lastSelectCreatureNo = _creatureData.creatureId;
                ItemEquipView itemEquipView = ContentsViewBase.GetView(ViewNo.ItemEquipView) as ItemEquipView;
                itemEquipView.viewType = InventoryType.ProtectionInv;
                itemEquipView.selectedCreatureId = _creatureData.creatureId;
                itemEquipView.OpenView();
                ClosePopup();
            }
        }

        /// <summary>
        /// Same flow as SelectItemWeapon, for the accessory slot and AccessoryInv.
        /// </summary>
        void SelectItemAccessory()
        {
            if (_creatureData.itemEquipAccessory > 0)
            {
                GSingleton<StorageUser>.instance.lastSelectCreatureNo = _creatureData.creatureId;
                ItemPopup ContentsView = PopupBase.GetPopup(PopupUINo.ItemPopup) as ItemPopup;
                ItemData data = GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(_creatureData.itemEquipAccessory);
                ContentsView.OpenPopup(data, false);
            }
            else
            {
                GSingleton<StorageUser>.instance.lastSelectCreatureNo = _creatureData.creatureId;
                ItemEquipView itemEquipView = ContentsViewBase.GetView(ViewNo.ItemEquipView) as ItemEquipView;
                itemEquipView.viewType = InventoryType.AccessoryInv;
                itemEquipView.selectedCreatureId = _creatureData.creatureId;
                itemEquipView.OpenView();
                ClosePopup();
            }
        }

        /// <summary>
        /// Works like the other slots but requires transcendence. At transcendenceLevel 0 it shows
        /// a caution popup and returns, so neither the item popup nor the equip view opens. This
        /// matches the rune slot lock that RefreshCreaturePopupData opens in that state.
        /// </summary>
        void SelectItemRune()
        {
            if(_creatureData.transcendenceLevel == 0)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "AfterTranscendenceRune", false);
                return;
            }
            if (_creatureData.itemEquipRune > 0)
            {
                GSingleton<StorageUser>.instance.lastSelectCreatureNo = _creatureData.creatureId;
                ItemPopup ContentsView = PopupBase.GetPopup(PopupUINo.ItemPopup) as ItemPopup;
                ItemData data = GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(_creatureData.itemEquipRune);
                ContentsView.OpenPopup(data, false);
            }
            else
            {
                GSingleton<StorageUser>.instance.lastSelectCreatureNo = _creatureData.creatureId;
                ItemEquipView itemEquipView = ContentsViewBase.GetView(ViewNo.ItemEquipView) as ItemEquipView;
                itemEquipView.viewType = InventoryType.RuneInv;
                itemEquipView.selectedCreatureId = _creatureData.creatureId;
                itemEquipView.OpenView();
                ClosePopup();
            }
        }

        /// <summary>
        /// Looks up the creature's formation in the current deck and unequips it through the
        /// contents view. The leader check runs after the unequip call. The popup closes only when
        /// the creature is not that deck's leader.
        /// </summary>
        void UnEquipCreature()
        {
            Formation unEquipFormation = FormationDeck.current.GetCreatureFormationById(_creatureData.creatureId);
            _creatureContentsView.UnEquipCreature(unEquipFormation);
            bool isDeckLeader = FormationDeck.IsDeckLeader(FormationDeck.current.index, _creatureData.creatureId);
            if (isDeckLeader == false)
                ClosePopup();
        }

        /// <summary>
        /// Advances the book preview by one step. Data is refreshed before the layout because
        /// RefreshLayout's upgrade, transcendence and star checks read the level values just
        /// written.
        /// </summary>
        void ToggleCreatureLevel()
        {
            SetMaxLevelData(_isCheckMaxLevel + 1);
            RefreshCreaturePopupData();
            RefreshLayout();    //초월, 기본버튼 설정
        }
        /// <summary>
        /// Overwrites the shown creature's level, skill, plus and transcendence fields to preview a
        /// stage, sets the check marks, then recomputes with UpdateCreatureData and re-evaluates
        /// the transcendence effect. A value that matches no case changes no fields and leaves
        /// _isCheckMaxLevel as it was, but still runs those last two calls.
        /// </summary>
        private void SetMaxLevelData(int isMaxLevel)
        {
            switch ((MakeCreatureBookLevel)isMaxLevel)
            {
                case MakeCreatureBookLevel.NomalLevel:
                    _creatureData.level = 1;
                    _creatureData.skillLevel = 1;
                    _creatureData.plusLevel = 0;
                    _creatureData.transcendenceLevel = 0;
                    _creatureData.skillUpgradeLevel = 0;
                    _isCheckMaxLevel = isMaxLevel;
                    _swithchingLevelImg_01.gameObject.SetActive(false);
                    _swithchingLevelImg_02.gameObject.SetActive(false);
                    break;
                case MakeCreatureBookLevel.MaxLevel:
                    _creatureData.transcendenceLevel = 0;
                    _creatureData.skillUpgradeLevel = 0;
                    // transcendenceLevel was zeroed just above, so this is the table maximum
                    // alone. For example, a table max of 60 gives level 60.
                    _creatureData.level = TableCreature.GetMaxLevel(_creatureData.tableIndex) + _creatureData.transcendenceLevel;
                    int skillNo = TableCreature.GetUnitSkill(_creatureData.tableIndex);
                    // A unit skill number of 0 or below means no skill table entry, so the skill
                    // level falls back to 1.
                    if (0 < skillNo)
                        _creatureData.skillLevel = TableCreatureSkill.GetMaxSkillLevel(skillNo);
                    else
                        _creatureData.skillLevel = 1;

                    _creatureData.plusLevel = TableCreatureUpgrade.GetMaxUpgradeTier(TableCreature.GetRarity(_creatureData.tableIndex));
                    _isCheckMaxLevel = isMaxLevel;
                    _swithchingLevelImg_01.gameObject.SetActive(true);
                    _swithchingLevelImg_02.gameObject.SetActive(false);
                    break;
                case MakeCreatureBookLevel.MaxTransLevel:
                    int transcendenceLevel = TableCreature.GetMaxTranscendCount(_creatureData.tableIndex);
                    // The recursive call runs UpdateCreatureData itself, and the return skips
                    // running it twice. A creature with a max transcend count of 0 therefore goes
                    // from the max step back to the normal step.
                    if(transcendenceLevel <= 0) //초월이 없는 크리쳐에겐 최고레벨까지만 주어진다.
                    {
                        SetMaxLevelData((int)MakeCreatureBookLevel.NomalLevel);
                        return;
                    }
                    _creatureData.transcendenceLevel = transcendenceLevel;
                    _creatureData.skillUpgradeLevel = transcendenceLevel;
                    // For example, a table max of 60 and 3 transcendences give level 63 and
                    // skillUpgradeLevel 3.
                    _creatureData.level = TableCreature.GetMaxLevel(_creatureData.tableIndex) + _creatureData.transcendenceLevel;
                    int skillNoTrans = TableCreature.GetUnitSkill(_creatureData.tableIndex);
                    if (0 < skillNoTrans)
                        _creatureData.skillLevel = TableCreatureSkill.GetMaxSkillLevel(skillNoTrans);
                    else
                        _creatureData.skillLevel = 1;

                    _creatureData.plusLevel = TableCreatureUpgrade.GetMaxUpgradeTier(TableCreature.GetRarity(_creatureData.tableIndex));
                    _isCheckMaxLevel = -1;
                    _swithchingLevelImg_01.gameObject.SetActive(false);
                    _swithchingLevelImg_02.gameObject.SetActive(true);
                    break;
            }
            _creatureData.UpdateCreatureData();
            IsTranscendenceEff();
        }
        public override void ClosePopup()
        {
            //Lock Button
            CancelInvoke("CloseLockToolTip");
            // The lock state reaches the server only here or in ConfirmSell, as one request
            // carrying the final isLock value.
            if (_changeLock)
            {
                creatures.Request req = new creatures.Request();
                req.creature_id = _creatureData.creatureId;
                req.creature_lock = _creatureData.isLock;
                SendGameServer(creatures.C2S_Command.SET_CREATURE_LOCK, req);
            }
            gameObject.SetActive(false);
            //트랜스 이펙트 비활성화
            _transcendenceEff.SetActive(false);

            // Resets the book toggle and its check marks, so the next open starts from step 0.
            _isCheckMaxLevel = 0;
            _swithchingLevelImg_01.gameObject.SetActive(false);
            _swithchingLevelImg_02.gameObject.SetActive(false);
            base.ClosePopup();
		}

		public void OpenPopup(CreatureData data)
		{
            // Opens with the default layout.
            OpenPopup(data, CreaturePopupStyle.LAYOUT_DEFAULT);
		}
        public void OpenPopup(CreatureData data, CreaturePopupStyle creaturepopupstyle)
        {
            // Null data returns before base.OpenPopup, so the popup does not open and the earlier
            // creature stays in _creatureData.
            if (data == null)
                return;

            base.OpenPopup();

            // Must run first: SetPopupStyle, RefreshLayout and IsTranscendenceEff all read the
            // _creatureData it stores.
            SetCreatureInfomation(data);            
            SetPopupStyle(creaturepopupstyle);
            RefreshLayout();
            IsTranscendenceEff();
            _isOpenByDirection = (creaturepopupstyle == CreaturePopupStyle.LAYOUT_INFO_NOGETINFO);
        }

        /// <summary>
        /// With no creature set, the effect keeps whatever state it had.
        /// </summary>
        void IsTranscendenceEff()
        {
            if (_creatureData != null)
            {
                if (_creatureData.transcendenceLevel > 0)
                {
                    _transcendenceEff.SetActive(true);
                }
                else
                {
                    _transcendenceEff.SetActive(false);
                }
            }
        }
        /// <summary>
        /// Shows one layout root, hides the book button in every style except LAYOUT_DEFAULT, and
        /// disables the item slot buttons in every style except LAYOUT_DEFAULT. An unlisted style
        /// falls to default and changes nothing.
        /// </summary>
        void SetPopupStyle(CreaturePopupStyle creaturepopupstyle)
        {
            switch (creaturepopupstyle)
            {
                case CreaturePopupStyle.LAYOUT_CREATUREBOOK:
                    _changeBookButton.gameObject.SetActive(false);
                    _defaultLayout.gameObject.SetActive(false);
                    _upgradingLayout.gameObject.SetActive(false);
                    _creatureBookLayout.gameObject.SetActive(true);
                    _infoLayout.SetActive(false);

                    _itemDedicatedButton.enabled = false;
                    _itemWeaponButton.enabled = false;
                    _itemProtectionButton.enabled = false;
                    _itemAccessoryButton.enabled = false;
                    _itemRuneButton.enabled = false;

                    // The sprite name ends in the grade number after a 0. For example, grade 3
                    // gives img_creaturepopup_03.
                    _creatureBookLayoutBg.spriteName = string.Format("img_creaturepopup_0{0}", ((int)TableCreature.GetGradeType(_creatureData.tableIndex)));
                    _aboutCreature.text = TableCreature.GetSimpleDescription(_creatureData.tableIndex);
                    _aboutCreature.color = UIColor.GetCreatureBookContentsColor(TableCreature.GetRace(_creatureData.tableIndex));

                    break;
                case CreaturePopupStyle.LAYOUT_UPGRADE_CREATURE:
                    _changeBookButton.gameObject.SetActive(false);
                    _defaultLayout.gameObject.SetActive(false);
                    _upgradingLayout.gameObject.SetActive(true);
                    _creatureBookLayout.gameObject.SetActive(false);
                    _infoLayout.SetActive(false);

                    _itemDedicatedButton.enabled = false;
                    _itemWeaponButton.enabled = false;
                    _itemProtectionButton.enabled = false;
                    _itemAccessoryButton.enabled = false;
                    _itemRuneButton.enabled = false;
                    break;
                case CreaturePopupStyle.LAYOUT_INFO:
                // Both info styles show the same layout. They differ only in the
                // _isOpenByDirection flag set later in OpenPopup.
                case CreaturePopupStyle.LAYOUT_INFO_NOGETINFO:
                    _changeBookButton.gameObject.SetActive(false);
                    _defaultLayout.gameObject.SetActive(false);
                    _upgradingLayout.gameObject.SetActive(false);
                    _creatureBookLayout.gameObject.SetActive(false);
                    _infoLayout.SetActive(true);

                    _itemDedicatedButton.enabled = false;
                    _itemWeaponButton.enabled = false;
                    _itemProtectionButton.enabled = false;
                    _itemAccessoryButton.enabled = false;
                    _itemRuneButton.enabled = false;

                    _infoLayoutBg.spriteName = string.Format("img_creaturepopup_0{0}", ((int)TableCreature.GetGradeType(_creatureData.tableIndex)));
                    _infoLayoutDescLabel.text = TableCreature.GetSimpleDescription(_creatureData.tableIndex);
                    break;
                case CreaturePopupStyle.LAYOUT_DEFAULT:
                    _changeBookButton.gameObject.SetActive(true);
                    // Formation.None from the current deck means the creature is not placed. Only
                    // placed creatures get the unequip and formation-change buttons.
                    _isInFormation = FormationDeck.current.GetCreatureFormationById(_creatureData.creatureId) == Formation.None ? false : true;
                    if (_isInFormation)
                    {
                        _equip.gameObject.SetActive(false);
                        _unequip.gameObject.SetActive(true);
                        _formationChange.gameObject.SetActive(true);

                    }
                    else
                    {
                        // The creature stored as requestedCreatureId cannot be equipped from here,
                        // so its equip button is hidden.
                        if (_creatureData.creatureId == GSingleton<StorageUser>.instance.requestedCreatureId)
                            _equip.gameObject.SetActive(false);
                        else
                            _equip.gameObject.SetActive(true);
                        
                            
                        _unequip.gameObject.SetActive(false);
                        _formationChange.gameObject.SetActive(false);
                    }

                    _itemDedicatedButton.enabled = true;
                    _itemWeaponButton.enabled = true;
                    _itemProtectionButton.enabled = true;
                    _itemAccessoryButton.enabled = true;
                    _itemRuneButton.enabled = true;

                    _defaultLayout.gameObject.SetActive(true);
                    _upgradingLayout.gameObject.SetActive(false);
                    _creatureBookLayout.gameObject.SetActive(false);
                    _infoLayout.SetActive(false);

                    // Reinforce and mix are first enabled, then each check below can only disable
                    // them, so any one failing condition is enough. Reinforce stops at the
                    // rarity's max upgrade tier, mix stops above GetMaxMixableRarity(1), and the
                    // Material race blocks both.
                    _reinforceButton.onClick.Clear();
                    _reinforceButton.isEnabled = true;
                    _mixButton.isEnabled = true;
                    if (TableInitData.GetMaxMixableRarity(1) < TableCreature.GetRarity(_creatureData.tableIndex))
                        _mixButton.isEnabled = false;
                    if (_creatureData.plusLevel >= TableCreatureUpgrade.GetMaxUpgradeTier(TableCreature.GetRarity(_creatureData.tableIndex)))
                        _reinforceButton.isEnabled = false;
                    if (TableCreature.GetRace(_creatureData.tableIndex) == RaceType.Material)
                    {
                        _reinforceButton.isEnabled = false;
                        _mixButton.isEnabled = false;
                    }
                    EventDelegate.Add(_reinforceButton.onClick, OpenReinforceView);
                    EventDelegate.Add(_mixButton.onClick, OpenMixView);
                    EventDelegate.Add(_getInfoButton.onClick, OpenGetInfoPopup);

                    // With a unit skill, a creature below the skill's max level gets the normal
                    // skill level-up. At max level, the button offers a skill upgrade only while
                    // unused transcendence remains. Without a unit skill the button is disabled.
                    _skillLevelUp.onClick.Clear();
                    int unitSkill = TableCreature.GetUnitSkill(_creatureData.tableIndex);
                    if (unitSkill > 0)
                    {
                        int maxSkillLevel = TableCreatureSkill.GetMaxSkillLevel(unitSkill);

                        if (_creatureData.skillLevel >= maxSkillLevel)
                        {
                            // Transcendence is read from how far level exceeds the table max. For
                            // example, level 62 with max 60 gives 2, so a skillUpgradeLevel of 0
                            // or 1 still allows an upgrade.
                            int transcendLevel = _creatureData.level - TableCreature.GetMaxLevel(_creatureData.tableIndex);

                            if (transcendLevel > _creatureData.skillUpgradeLevel)
                            {
                                _skillLevelUp.isEnabled = true;
                                EventDelegate.Add(_skillLevelUp.onClick, OpenSkillUpgradeLevelUpView);
                            }
                            else
                            {
                                _skillLevelUp.isEnabled = false;
                            }
                        }
                        else
                        {
                            _skillLevelUp.isEnabled = true;
                            EventDelegate.Add(_skillLevelUp.onClick, OpenSkillLevelUpView);
                        }
                    }
                    else
                    {
                        _skillLevelUp.isEnabled = false;
                    }


                    // The lock icon follows the current isLock value, and the handler is cleared
                    // first so that one click flips the state once.
                    _lock.onClick.Clear();
                    if (_creatureData.isLock)
                        _lock.normalSprite = "icon_lock";
                    else
                        _lock.normalSprite = "icon_unlock";
                    EventDelegate.Add(_lock.onClick, ChangeLock);
                    EventDelegate.Add(_itemWeaponButton.onClick, SelectItemWeapon);
                    EventDelegate.Add(_itemProtectionButton.onClick, SelectItemProtection);
                    EventDelegate.Add(_itemAccessoryButton.onClick, SelectItemAccessory);
                    EventDelegate.Add(_itemRuneButton.onClick, SelectItemRune);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the stars, grade sprites, ability icons and the evolution, upgrade and
        /// transcendence buttons from _creatureData. It is called on open, after the book toggle
        /// and after skill responses. It also clears _changeLock and hides the lock tooltip.
        /// </summary>
        public void RefreshLayout()
        {
            var data = _creatureData;
            _evolution.onClick.Clear();
            _evolution.gameObject.SetActive(true);

            // A negative evolution entry means the creature cannot evolve, so the button stays
            // visible but disabled.
            if (0 <= TableCreature.GetEvolution(data.tableIndex))
            {
                _evolution.isEnabled = true;
                EventDelegate.Add(_evolution.onClick, OpenEvolutuonView);
            }
            else
            {
                _evolution.isEnabled = false;
            }

            //Rarity Star
            int star = TableCreature.GetRarity(data.tableIndex);
            // Only the child at position rarity minus 1 stays active. For example, rarity 3 shows
            // child 2, which is then styled by transcendence level.
            for (int i = 0; i < _rarityStar.childCount; ++i)
            {
                if (star == i + 1)
                {
                    _rarityStar.GetChild(i).gameObject.SetActive(true);
                    Util.GameContents.GetOneStarImgName(_rarityStar.GetChild(i), _creatureData.transcendenceLevel);
                }
                else
                {
                    _rarityStar.GetChild(i).gameObject.SetActive(false);
                }


            }
			
			//Grade background
            _backList[(int)UIBackgroundType.UIBG_GRADECOMMON].spriteName = string.Format("img_illust_bg_0{0}", ((int)TableCreature.GetGradeType(data.tableIndex)));
            _backList[(int)UIBackgroundType.UIBG_GRADEBORDER].spriteName = string.Format("img_creaturepopup_bg_0{0}", ((int)TableCreature.GetGradeType(data.tableIndex)));
            _backList[(int)UIBackgroundType.UIBG_GRADEOUTLINE].spriteName = string.Format("img_contents_border_0{0}", ((int)TableCreature.GetGradeType(data.tableIndex)));
            // Every background sprite from UIBG_GRADEMIDDLE to the end of the list gets the same
            // pattern sprite.
            for (int i = (int)UIBackgroundType.UIBG_GRADEMIDDLE; i < _backList.Count; ++i)
            {
                _backList[i].spriteName = string.Format("img_creaturepopup_pattern_0{0}", ((int)TableCreature.GetGradeType(data.tableIndex)));
            }
            //Item Slot Grade background
            UI.GetUIChildList<UISprite>(_itemWeaponButton.gameObject)[(int)CreaturePopupItemSlotBGType.UIITEMSLOTBG_BG].spriteName 
                = string.Format("img_wapon_slot_bg_0{0}", ((int)TableCreature.GetGradeType(data.tableIndex)));
            UI.GetUIChildList<UISprite>(_itemProtectionButton.gameObject)[(int)CreaturePopupItemSlotBGType.UIITEMSLOTBG_BG].spriteName 
                = string.Format("img_protection_slot_bg_0{0}", ((int)TableCreature.GetGradeType(data.tableIndex)));
            UI.GetUIChildList<UISprite>(_itemAccessoryButton.gameObject)[(int)CreaturePopupItemSlotBGType.UIITEMSLOTBG_BG].spriteName 
                = string.Format("img_acc_slot_bg_0{0}", ((int)TableCreature.GetGradeType(data.tableIndex)));
            UI.GetUIChildList<UISprite>(_itemRuneButton.gameObject)[(int)CreaturePopupItemSlotBGType.UIITEMSLOTBG_BG].spriteName 
                = string.Format("img_rune_slot_bg_0{0}", ((int)TableCreature.GetGradeType(data.tableIndex)));

            //Clear
            for (int i = 0; i < _optionIconButtonList.Count; ++i)
            {
                _optionIconButtonList[i].gameObject.SetActive(false);
                _optionIconButtonList[i].onClick.Clear();
            }
            
            //Update
            string elementalBG = string.Empty;
            int idx = 0;
            // Abilities fill buttons in dictionary order. Null entries are skipped. An entry
            // without table data gets one Overlap attempt and is skipped if it still has none. idx
            // advances only for shown abilities, so visible icons stay contiguous.
            Dictionary<int, OverlappedAbility>.Enumerator iList = _creatureData.ability.dicAbility.GetEnumerator();
            while (iList.MoveNext())
            {
                OverlappedAbility overlapAbility = (iList.Current).Value;

                if (overlapAbility == null) continue;

                if (overlapAbility.tableabilityData == null)
                {
                    overlapAbility.Overlap();
                    if (overlapAbility.tableabilityData == null)
                        continue;
                }

                _optionIconButtonList[idx].gameObject.SetActive(true);
                _optionIconButtonList[idx].normalSprite = TableAbility.GetDurationIconName(overlapAbility.tableabilityData.no);
                string colorCode = string.Empty;
                StringBuilder round = new StringBuilder();
                // An overlapped ability's grade is shown green with a plus prefix. For example,
                // grade text A becomes [00ff84]+A. Otherwise only the grade text appears.
                if (overlapAbility.IsOverlapped())
                {
                    round.Append("[00ff84]");
                    round.Append("+");
                    round.Append(overlapAbility.tableabilityData.abilityGradeType.ToString());
                }
                else
                {
                    round.Append(overlapAbility.tableabilityData.abilityGradeType.ToString());
                }
                _optionGradeLabelList[idx].text = round.ToString();

                // The tooltip event names OpenSkillTooltip on GlobalTooltip.instance by string.
                // Parameter 0 gets the text and parameter 1 gets 40. colorCode stays empty, so the
                // text starts with the ability name, then " : " and the description.
                EventDelegate clickEvent = new EventDelegate(GlobalTooltip.instance, "OpenSkillTooltip");
                string backgroundText = Util.GameContents.GetAbilityDescription(overlapAbility.tableabilityData.no);
                backgroundText = Util.Text.StringFormat(colorCode, TableAbility.GetName(overlapAbility.tableabilityData.no), " : ", backgroundText);
                clickEvent.parameters[0].value = backgroundText;
                clickEvent.parameters[1].value = 40;
                EventDelegate.Add(_optionIconButtonList[idx].onClick, clickEvent);
                ++idx;
            }

            //Upgradable
            _upgrade.onClick.Clear();
            // The level cap is the table max plus transcendenceLevel. For example, max 60 with 2
            // transcendences caps at 62, so level 62 disables upgrading.
            if (TableCreature.GetMaxLevel(_creatureData.tableIndex) + _creatureData.transcendenceLevel <= _creatureData.level)
            {
                _upgrade.isEnabled = false;
            }
            else
            {
                _upgrade.isEnabled = true;
                EventDelegate.Add(_upgrade.onClick, OpenUpgradeView);
            }

            _transcendence.onClick.Clear();
            _transcendence.isEnabled = false;
            _transcendence.gameObject.SetActive(false);
            // The transcendence button replaces evolution only for rarity 6 or above, at or past
            // the table max level, with transcendences left. For example, rarity 6, max 60, level
            // 60, count 3 and current 1 shows it.
            if (TableCreature.GetRarity(_creatureData.tableIndex) >= 6
                && TableCreature.GetMaxLevel(_creatureData.tableIndex) <= _creatureData.level
                && TableCreature.GetMaxTranscendCount(_creatureData.tableIndex) > _creatureData.transcendenceLevel)
            {
                _evolution.gameObject.SetActive(false);
                _transcendence.gameObject.SetActive(true);
                _transcendence.isEnabled = true;
                EventDelegate.Add(_transcendence.onClick, OpenTranscendenceView);
            }

            //Lock
            _changeLock = false;
            _lockToolTip.SetActive(false);

            if (GSingleton<StorageScenario>.instance.IsCompletedTutorial(TutorialNo.RevengeBigboss) == true)
            {
            }
            
            // A creature number of -1 hides the book button and leaves the max-level badge hidden.
            // Otherwise the badge shows when the player's max-level data already has this creature
            // number.
            _maxLevel.SetActive(false);
            if (TableCreature.GetCreatureNo(data.tableIndex) == -1)
                _changeBookButton.gameObject.SetActive(false);
            else if (GSingleton<StorageUser>.instance.creatureMaxLevelData.HasCreatureByNo(TableCreature.GetCreatureNo(data.tableIndex)) == true)
            {
                _maxLevel.SetActive(true);
            }
        }

        /// <summary>
        /// Shows the lock tooltip and schedules CloseLockToolTip two seconds later. Invoke and
        /// CancelInvoke use method names as strings, so renaming these methods breaks the
        /// scheduling.
        /// </summary>
        void OpenLockToolTip()
        {
            CancelInvoke("OpenLockToolTip");

            _lockToolTip.SetActive(true);
            Invoke("CloseLockToolTip", 2.0f);
        }

        /// <summary>
        /// Cancels any other pending close before hiding the tooltip, whether it is called by the
        /// timer or directly.
        /// </summary>
        void CloseLockToolTip()
        {
            CancelInvoke("CloseLockToolTip");
            _lockToolTip.SetActive(false);
        }

        /// <summary>
        /// Null data only logs a warning and keeps the previous creature.
        /// </summary>
        void SetCreatureInfomation(CreatureData data)
        {
            if (data == null)
            {
                Debug.LogWarning("No creature Data : " + data);
                return;
            }

            _creatureData = data;
            RefreshCreaturePopupData();
        }

        /// <summary>
        /// Fills the name, simple info, illustration, experience gauge, race label and equipment
        /// slots from _creatureData, without touching button availability.
        /// </summary>
        void RefreshCreaturePopupData()
        {
            int tableIdx = _creatureData.tableIndex;
            int creatureNo = TableCreature.GetCreatureNo(tableIdx);

            SetCreatureName(_creatureData.elemental, _creatureData.creatureName);

            //SimpleInfo
            _simpleInfo.SetSimpleInfo(_creatureData);
            _simpleInfo.SetAnimationPortraitCreatureScale(new Vector3(0.8f, 0.8f, 0.8f));
            _simpleInfo.EnableSkillInfo();

            string atlasName = TableCreature.GetIllustAtlasName(_creatureData.tableIndex);
            string spriteName = TableCreature.GetIllustName(_creatureData.tableIndex);
            Util.ATLAS.ChangeAtlasWithSprite(_illustImage, atlasName, spriteName);

            // A negative max experience marks the top level and shows a full gauge with the
            // localized Max text. Otherwise the fill is the current level experience over the
            // next-level requirement. For example, 50 of 200 gives 0.25 and the label 50/200.
            double maxExp = TableCreature.GetExpFromExpTable(_creatureData.tableIndex, _creatureData.level, _creatureData.transcendenceLevel);
            if (maxExp < 0)
            {
                //maxExp 가 -1 이라는것은 최고레벨임을 의미 배열의 마자막 초과값에 배치했을뿐임
                _expGage.value = 1f;
                _expLabel.text = Localization.Get("Max");
            }
            else
            {
                float curExp = (float)_creatureData.curLevelExp;
                float levelUpExp = (float)maxExp;
                float assignExp = curExp / levelUpExp;

                _expGage.value = assignExp;
                _expLabel.text = string.Format("{0}/{1}", _creatureData.curLevelExp, (float)maxExp);
            }

            string type = TableCreature.GetRace(_creatureData.tableIndex).ToString();
            _creatureType.text = Localization.Get(type);

            //Item View
            _itemSlotLockDedicated.CloseUI();
            _itemSlotLockWeapon.CloseUI();
            _itemSlotLockProtection.CloseUI();
            _itemSlotLockAccessory.CloseUI();
            _itemDedicatedButton.gameObject.SetActive(false);
            if (_creatureData.itemEquipWeapon > 0)
            {
                _portraitWeapon.gameObject.SetActive(true);
                _portraitWeapon.SetItemPortrait(GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(_creatureData.itemEquipWeapon));
            }
            else
            {
                _portraitWeapon.gameObject.SetActive(false);
            }

            if (_creatureData.itemEquipProtection > 0)
            {
                _portraitProtection.gameObject.SetActive(true);
                _portraitProtection.SetItemPortrait(GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(_creatureData.itemEquipProtection));
            }
            else
            {
                _portraitProtection.gameObject.SetActive(false);
            }

            if (_creatureData.itemEquipAccessory > 0)
            {
                _portraitAccessory.gameObject.SetActive(true);
                _portraitAccessory.SetItemPortrait(GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(_creatureData.itemEquipAccessory));
            }
            else
            {
                _portraitAccessory.gameObject.SetActive(false);
            }

            // The rune slot is handled last. For one service nation both portrait and lock are
            // hidden. Otherwise an equipped rune shows its portrait. An empty slot shows its lock
            // only while transcendenceLevel is 0.
            if (CreaturesConfig.serviceNation == ServiceNations.MJ)
            {
                _portraitRune.gameObject.SetActive(false);
                _itemSlotLockRune.CloseUI();
            }
            else if (_creatureData.itemEquipRune > 0)
            {
                _portraitRune.gameObject.SetActive(true);
                _portraitRune.SetItemPortrait(GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(_creatureData.itemEquipRune));
                _itemSlotLockRune.CloseUI();
            }
            else
            {
                _portraitRune.gameObject.SetActive(false);
                if (_creatureData.transcendenceLevel > 0)
                {
                    _itemSlotLockRune.CloseUI();
                }
                else
                {
                    _itemSlotLockRune.OpenUI(true);
                }
            }
            _uiGridItemSlot.enabled = true;
        }
        //Fuctions
        void OpenUpgradeView()
        {
            ClosePopup();

            GSingleton<StorageUser>.instance.lastSelectCreatureNo = _creatureData.creatureId;
            UpgradeView upgradeView = ContentsViewBase.GetView(ViewNo.Upgrade) as UpgradeView;
            upgradeView.OpenViewByCreatureData(_creatureData);
        }
        void OpenTranscendenceView()
        {
            ClosePopup();

            GSingleton<StorageUser>.instance.lastSelectCreatureNo = _creatureData.creatureId;
            TranscendenceView transcendenceView = ContentsViewBase.GetView(ViewNo.Transcendence) as TranscendenceView;
            transcendenceView.OpenViewByCreatureData(_creatureData);
        }
        /// <summary>
        /// The view is opened before SetEvolutionView receives the creature.
        /// </summary>
        void OpenEvolutuonView()
        {
            ClosePopup();

            GSingleton<StorageUser>.instance.lastSelectCreatureNo = _creatureData.creatureId;
            EvolutionView contentsView = ContentsViewBase.GetView(ViewNo.Evolution) as EvolutionView;
            contentsView.OpenView();
            contentsView.SetEvolutionView(_creatureData);
        }
        /// <summary>
        /// Opens the shared mix-and-reinforce view in Reinforce mode for this creature.
        /// </summary>
        void OpenReinforceView()
        {
            ClosePopup();

            GSingleton<StorageUser>.instance.lastSelectCreatureNo = _creatureData.creatureId;
            MixAndReinforceView contentsView = ContentsViewBase.GetView(ViewNo.Reinforce) as MixAndReinforceView;
            contentsView.OpenViewByCreatureData(_creatureData, MixAndReinforceView.ViewType.Reinforce);
        }
        /// <summary>
        /// Mix is refused with a system popup when the creature is in any of the player's decks. It
        /// is also refused when the creature is below its table max level or below its rarity's max
        /// upgrade tier. For example, level 60 of 60 but plus 4 of 5 is refused. The popup stays
        /// open in those cases.
        /// </summary>
        void OpenMixView()
        {
            if (FormationDeck.IsInMyDecks(_creatureData.creatureId) == true)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_EquipedCreatureMix", "Cont_EquipedCreatureMix", false);
                return;
            }
            else if (TableCreature.GetMaxLevel(_creatureData.tableIndex) > _creatureData.level
                || TableCreatureUpgrade.GetMaxUpgradeTier(TableCreature.GetRarity(_creatureData.tableIndex)) > _creatureData.plusLevel)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_UnableMix", "Cont_UnableMix", false);
                return;
            }
            ClosePopup();

            GSingleton<StorageUser>.instance.lastSelectCreatureNo = _creatureData.creatureId;
            MixAndReinforceView contentsView = ContentsViewBase.GetView(ViewNo.Mix) as MixAndReinforceView;
            contentsView.OpenViewByCreatureData(_creatureData, MixAndReinforceView.ViewType.Mix);
        }
        /// <summary>
        /// Opens the get-info popup for the creature's table index and passes on whether this popup
        /// was opened in the info style without get-info.
        /// </summary>
        void OpenGetInfoPopup()
        {
            GetInfoPopup popup = (GetInfoPopup)PopupBase.GetPopup(PopupUINo.GetInfoCreaturePopup);
            popup.OpenGetInfoPopup(true, _isOpenByDirection);
            popup.SetPopup(_creatureData.tableIndex, true);
        }

        #region skill
        //스킬 레벨업
        void OpenSkillLevelUpView()
        {
            string curLevel = Util.Text.StringFormat(" +", (_creatureData.skillLevel).ToString());
            int skillGroupNo = TableCreature.GetUnitSkill(_creatureData.tableIndex);
            int nextLevelSkillNo = TableCreatureSkill.GetChainedSkillNo(skillGroupNo);
            int skillLevelupCost = TableCreature.GetSkillLevelupCostGold(_creatureData.tableIndex) * (_creatureData.skillLevel + 1);
            string beforeSkillName = Util.Text.StringFormat(TableCreatureSkill.GetName(skillGroupNo), " Lv", (_creatureData.skillLevel).ToString());
            string beforeSkillDesc = string.Format(TableCreatureSkill.GetDescription(skillGroupNo),
                Util.GameContents.GetSkillValue(skillGroupNo,_creatureData.skillLevel, _creatureData.skillUpgradeLevel),
                Util.GameContents.GetSkillMulti(skillGroupNo, _creatureData.skillLevel, _creatureData.skillUpgradeLevel),
                Util.GameContents.GetSkillRatio(skillGroupNo, _creatureData.skillLevel, _creatureData.skillUpgradeLevel));

            // A chained skill number above 0 appends that skill's description, computed at the
            // same levels.
            if (nextLevelSkillNo > 0)
            {
                beforeSkillDesc += "\n";
                beforeSkillDesc += string.Format(TableCreatureSkill.GetDescription(nextLevelSkillNo),
                    Util.GameContents.GetSkillValue(nextLevelSkillNo, _creatureData.skillLevel, _creatureData.skillUpgradeLevel),
                    Util.GameContents.GetSkillMulti(nextLevelSkillNo, _creatureData.skillLevel, _creatureData.skillUpgradeLevel),
                    Util.GameContents.GetSkillRatio(nextLevelSkillNo, _creatureData.skillLevel, _creatureData.skillUpgradeLevel));
            }


            string afterSkillName = Util.Text.StringFormat(TableCreatureSkill.GetName(skillGroupNo), " Lv", (_creatureData.skillLevel + 1).ToString());
            string afterSkillDesc = string.Format(TableCreatureSkill.GetDescription(skillGroupNo),
                Util.GameContents.GetSkillValue(skillGroupNo, _creatureData.skillLevel + 1, _creatureData.skillUpgradeLevel),
                Util.GameContents.GetSkillMulti(skillGroupNo, _creatureData.skillLevel + 1, _creatureData.skillUpgradeLevel),
                Util.GameContents.GetSkillRatio(skillGroupNo, _creatureData.skillLevel + 1, _creatureData.skillUpgradeLevel));

            if (nextLevelSkillNo > 0)
            {
                afterSkillDesc += "\n";
                afterSkillDesc += string.Format(TableCreatureSkill.GetDescription(nextLevelSkillNo),
                    Util.GameContents.GetSkillValue(nextLevelSkillNo, _creatureData.skillLevel + 1, _creatureData.skillUpgradeLevel),
                    Util.GameContents.GetSkillMulti(nextLevelSkillNo, _creatureData.skillLevel + 1, _creatureData.skillUpgradeLevel),
                    Util.GameContents.GetSkillRatio(nextLevelSkillNo, _creatureData.skillLevel + 1, _creatureData.skillUpgradeLevel));
            }

            SkillLevelUpPopup popup = (SkillLevelUpPopup)PopupBase.GetPopup(PopupUINo.SkillLevelUpPopup);
            popup.OpenPopup(true);
            popup.SetPopup("Title_SkillLevelUp", skillLevelupCost,
                beforeSkillName,
                beforeSkillDesc,
                afterSkillName,
                afterSkillDesc
            );
            popup.SetConfirmationFunc(DecideSkillLevelUp);
        }//end OpenSkillLevelUpView

        //스킬 초월 레벨업
        void OpenSkillUpgradeLevelUpView()
        {
            string curLevel = Util.Text.StringFormat(" +", (_creatureData.skillLevel).ToString());
            int skillGroupNo = TableCreature.GetUnitSkill(_creatureData.tableIndex);
            int skillLevelupCost = TableCreature.GetSkillLevelupCostGold(_creatureData.tableIndex) * (_creatureData.skillLevel);
            int skillUpgradeLevelupCost = TableCreature.GetSkillUpgradeCostDC(_creatureData.tableIndex);
            string beforeSkillName = Util.Text.StringFormat(TableCreatureSkill.GetName(skillGroupNo), " Lv", (_creatureData.skillLevel).ToString());
            if (_creatureData.skillUpgradeLevel > 0)
            {
                beforeSkillName += ("[ee37e2](+" + _creatureData.skillUpgradeLevel.ToString() + ")");
            }
            string beforeSkillDesc = string.Format(TableCreatureSkill.GetDescription(skillGroupNo),
                Util.GameContents.GetSkillValue(skillGroupNo, _creatureData.skillLevel, _creatureData.skillUpgradeLevel),
                Util.GameContents.GetSkillMulti(skillGroupNo, _creatureData.skillLevel, _creatureData.skillUpgradeLevel),
                Util.GameContents.GetSkillRatio(skillGroupNo, _creatureData.skillLevel, _creatureData.skillUpgradeLevel));


            string afterSkillName = Util.Text.StringFormat(TableCreatureSkill.GetName(skillGroupNo), " Lv", (_creatureData.skillLevel).ToString(), "[ee37e2](+", (_creatureData.skillUpgradeLevel + 1).ToString(), ")");
            string afterSkillDesc = string.Format(TableCreatureSkill.GetDescription(skillGroupNo),
                Util.GameContents.GetSkillValue(skillGroupNo, _creatureData.skillLevel, _creatureData.skillUpgradeLevel + 1),
                Util.GameContents.GetSkillMulti(skillGroupNo, _creatureData.skillLevel, _creatureData.skillUpgradeLevel + 1),
                Util.GameContents.GetSkillRatio(skillGroupNo, _creatureData.skillLevel, _creatureData.skillUpgradeLevel + 1));

            SkillUpgradeLevelUpPopup popup = (SkillUpgradeLevelUpPopup)PopupBase.GetPopup(PopupUINo.SkillUpgradeLevelUpPopup);
            popup.OpenPopup(true);
            popup.SetPopup("Title_SkillUpgrade", skillLevelupCost, skillUpgradeLevelupCost,
                beforeSkillName,
                beforeSkillDesc,
                afterSkillName,
                afterSkillDesc
            );
            popup.SetConfirmationFunc(DecideSkillUpgradeLevelUp);
        }
        #endregion

        /// <summary>
        /// Only flips the local lock state and icon; the server learns of it on close or before a
        /// sale. The simple info and the contents view's formation selection are refreshed so they
        /// reflect the new state at once.
        /// </summary>
        void ChangeLock()
        {

            _changeLock = _changeLock ? false : true;


            _creatureData.isLock = _creatureData.isLock ? false : true;
            if (_creatureData.isLock)
                _lock.normalSprite = "icon_lock";
            else
                _lock.normalSprite = "icon_unlock";

            _simpleInfo.Refresh();

            _creatureContentsView.ResetFormationSelection();
        }

        void OpenChargeShop()
        {
            // Closes this popup before opening the shop on its gold category.
            ClosePopup();
            ShopPopup popup = (ShopPopup)PopupBase.GetPopup(PopupUINo.ShopPopup);
            popup.OpenPopup(ShopCategory.GoldShop);
        }

        void DecideSkillLevelUp()
        {
            // Uses the same formula as OpenSkillLevelUpView, so the charged check matches the cost
            // the player saw. When gold is short, the system popup offers the gold shop and no
            // request is sent.
            int skillLevelupCost = TableCreature.GetSkillLevelupCostGold(_creatureData.tableIndex) * (_creatureData.skillLevel + 1);
            if (skillLevelupCost > GSingleton<StorageUser>.instance.gold)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_SkillLevelUp", "Cont_NotEnoughGold", true);
                GlobalSystemPopup.SetConfirmationFunc(OpenChargeShop);

                return;
            }

            //스킬 레벨업 패킷
            creatures.Request req = new creatures.Request();
            req.creature_id = _creatureData.creatureId;
            SendGameServer(creatures.C2S_Command.SKILL_LEVEL_UP, req, ResponseSkillLevelUp);
        }
        void DecideSkillUpgradeLevelUp()
        {
            // Crystal is checked before gold. Only a gold shortage offers the shop; a crystal
            // shortage shows a plain notice.
            int skillLevelupCost = TableCreature.GetSkillLevelupCostGold(_creatureData.tableIndex) * (_creatureData.skillLevel);
            int skillUpgradeLevelupCost = TableCreature.GetSkillUpgradeCostDC(_creatureData.tableIndex);

            if (skillUpgradeLevelupCost > GSingleton<StorageUser>.instance.crystal)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_NotEnoughCrystal", "Cont_NotEnoughCrystal", false);
                return;
            }
            if (skillLevelupCost > GSingleton<StorageUser>.instance.gold)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_SkillUpgrade", "Cont_NotEnoughGold", true);
                GlobalSystemPopup.SetConfirmationFunc(OpenChargeShop);
                return;
            }

            //스킬 초월 레벨업 패킷
            creatures.Request req = new creatures.Request();
            req.creature_id = _creatureData.creatureId;
            SendGameServer(creatures.C2S_Command.SKILL_UPGRADE, req, ResponseSkillUpgradeLevelUp);
        }
        /// <summary>
        /// Raises the local skill level by one and takes gold from the server response. Then it
        /// re-decides the skill button: at max skill level it becomes a skill-upgrade button only
        /// while transcendenceLevel exceeds skillUpgradeLevel. Clearing the tutorial handler's
        /// isResponseMsg flag comes last.
        /// </summary>
        void ResponseSkillLevelUp(creatures.Response msg)
        {
            _creatureData.skillLevel += 1;
            _simpleInfo.EnableSkillInfo();

            GSingleton<StorageUser>.instance.gold = msg.server_gold;
            ContentsViewBase._topUserInfo.RefreshData(new ItemType[] { ItemType.Gold });

            GlobalSystemPopup.OpenPopup(true);
            GlobalSystemPopup.SetPopup("Title_SkillLevelUpSuccess", Util.Localize.GetLocalizeText("Cont_SkillLevelUpSuccess", _creatureData.skillLevel), false);

            //스킬은 최대레벨이고, 초월횟수가 초월하여 올린 스킬레벨보다 크지 않으면 스킬레벨업버튼 비활성
            if (TableCreatureSkill.GetMaxSkillLevel(TableCreature.GetUnitSkill(_creatureData.tableIndex)) <= _creatureData.skillLevel)
            {
                if (_creatureData.transcendenceLevel <= _creatureData.skillUpgradeLevel)
                {
                    _skillLevelUp.isEnabled = false;
                }
                else
                {
                    _skillLevelUp.isEnabled = true;
                    _skillLevelUp.onClick.Clear();
                    EventDelegate.Add(_skillLevelUp.onClick, OpenSkillUpgradeLevelUpView);
                }
            }//end

            RefreshLayout();
            MonoSingleton<TutorialHandler>.instance.isResponseMsg = false;
        }
        /// <summary>
        /// Raises the local skillUpgradeLevel by one and takes both gold and crystal from the
        /// response. The skill button is disabled once both the skill level and the upgrade level
        /// are at their limits.
        /// </summary>
        void ResponseSkillUpgradeLevelUp(creatures.Response msg)
        {
            _creatureData.skillUpgradeLevel += 1;
            _simpleInfo.EnableSkillInfo();

            GSingleton<StorageUser>.instance.gold = msg.server_gold;
            GSingleton<StorageUser>.instance.crystal = msg.server_crystal;
            ContentsViewBase._topUserInfo.RefreshData(new ItemType[] { ItemType.Gold });


            GlobalSystemPopup.OpenPopup(true);
            if (_creatureData.skillUpgradeLevel > 0)
            {
                GlobalSystemPopup.SetPopup("Title_SkillLevelUpSuccess", Util.Localize.GetLocalizeText("Cont_TranscendenceSkillLevelUpSuccess", _creatureData.skillLevel, _creatureData.skillUpgradeLevel), false);
            }
            else
            {
                GlobalSystemPopup.SetPopup("Title_SkillLevelUpSuccess", Util.Localize.GetLocalizeText("Cont_SkillLevelUpSuccess", _creatureData.skillLevel), false);
            }

            //스킬은 최대레벨이고 초월스킬도 최대레벨인경우 버튼 비활성시킴
            if (TableCreatureSkill.GetMaxSkillLevel(TableCreature.GetUnitSkill(_creatureData.tableIndex)) <= _creatureData.skillLevel
                && _creatureData.transcendenceLevel <= _creatureData.skillUpgradeLevel)
            {
                _skillLevelUp.isEnabled = false;
            }

            RefreshLayout();
            MonoSingleton<TutorialHandler>.instance.isResponseMsg = false;
        }
        /// <summary>
        /// A locked creature cannot be sold. An unsent lock change is sent first, and the sale
        /// follows in its callback, so the server sees the final lock state before the sale.
        /// </summary>
        void ConfirmSell()
        {
            if (_creatureData.isLock)
            {
                InstancePopup.OpenAndSetPopup("LockCreature_Single", true);
                return;
            }

            if (_changeLock)
            {
                creatures.Request req = new creatures.Request();
                req.creature_id = _creatureData.creatureId;
                req.creature_lock = _creatureData.isLock;
                SendGameServer(creatures.C2S_Command.SET_CREATURE_LOCK, req, SendConfirmSell);
            }
            else
            {
                SendConfirmSell(null);
            }
        }
        void SendConfirmSell(creatures.Response msg)
        {
            // Cleared so that the ClosePopup after the sale does not send the lock again.
            _changeLock = false;

            creatures.Request req = new creatures.Request();
            List<int> creatureList = new List<int>();
            creatureList.Add(_creatureData.creatureId);
            req.creature_list = creatureList;
            SendGameServer(creatures.C2S_Command.SELL_CREATURE, req, ResponseSellCreature);
        }
        void ResponseSellCreature(creatures.Response msg)
        {
            // The creature is fetched before removal. The sort list is then stripped of it, the
            // inventory entry removed and the list re-sorted with the user's last sort type and
            // order.
            CreatureData selectedData = GSingleton<StorageUser>.instance.GetCreatureDataAsNo(_creatureData.creatureId);

            GSingleton<StorageUser>.instance.gold = msg.server_gold;
            GSingleton<StorageUser>.instance.creatureSort.Remove(GSingleton<StorageUser>.instance.GetCreatureDataAsNo(selectedData.creatureId));
            GSingleton<StorageUser>.instance.invenCreatures.Remove(selectedData.creatureId);
            GSingleton<StorageUser>.instance.creatureSort.Sort(new SortCreatures(GSingleton<StorageUser>.instance.lastSortType, GSingleton<StorageUser>.instance.lastSortOrder));

            ContentsViewBase._topUserInfo.RefreshData();
            ContentsViewBase._tabView.MenuIconRefresh();
            // The top info, tab icons and current view are refreshed so they drop the sold
            // creature before the popup closes.
            ContentsViewBase.currentView.OpenView();
            ClosePopup();
        }
        /// <summary>
        /// Shows the name and the icon for the creature's elemental type.
        /// </summary>
        void SetCreatureName(ElementalType elType, string name)
        {
            _nameLabel.text = name;
            _elemental.spriteName = UIFindFileName.GetElementalIconFileName(elType);
        }

        /// <summary>
        /// Reopens the popup in book mode with a newly built CreatureData that shares the id and
        /// table index. The book toggle's writes therefore do not reach the inventory entry. The
        /// close-after callback is registered once the reopen is done.
        /// </summary>
        void ChangeCreatureBookPopup()
        {
            ClosePopup();
            OpenPopup(new CreatureData(_creatureData.creatureId, _creatureData.tableIndex, 1, 1, 0, 0, 0, false, 0, 0,0,0,0,0,0,0), CreaturePopupStyle.LAYOUT_CREATUREBOOK);
            SetCloseAfterFunc(new EventDelegate.Callback(ChangePopupCloseAfter));
        }

        /// <summary>
        /// _creatureData is still the book copy here, but its id keys the inventory entry. That
        /// creature returns to the upgrade layout if it is the requested creature, or to the
        /// default layout otherwise.
        /// </summary>
        void ChangePopupCloseAfter()
        {
            //크리쳐팝업 이전 단계로 돌려준다.
            CreatureData data = GSingleton<StorageUser>.instance.invenCreatures[_creatureData.creatureId];
            if (_creatureData.creatureId == GSingleton<StorageUser>.instance.requestedCreatureId)
                OpenPopup(data, CreaturePopupStyle.LAYOUT_UPGRADE_CREATURE);
            else
                OpenPopup(data, CreaturePopupStyle.LAYOUT_DEFAULT);
        }

        public UIButton GetEquipButton()
        {
            return _equip;
        }

        /// <summary>
        /// The name is lowercased and tested against substrings in a fixed order, and the first
        /// match wins. For example, Btn_Equip becomes btn_equip and returns _equip. Any name
        /// containing equip, such as unequip, stops at that first test. No match returns null.
        /// </summary>
        public UIButton GetPopupButton(string buttonName)
        {
            buttonName = buttonName.ToLower();
            if (buttonName.Contains(DefaultLayout.Equip.ToString().ToLower()))
            {
                return _equip;
            }
            else if (buttonName.Contains(DefaultLayout.FormationChange.ToString().ToLower()))
            {
                return _formationChange;
            }
            else if (buttonName.Contains("levelup"))
            {
                return _upgrade;
            }
            else if (buttonName.Contains("evolution"))
            {
                return _evolution;
            }
            else if (buttonName.Contains("closebutton"))
            {
                return _cancelButton;
            }
            else if (buttonName.Contains("mix"))
            {
                return _mixButton;
            }
            else if (buttonName.Contains("reinforce"))
            {
                return _reinforceButton;
            }
            else if (buttonName.Contains("skillplus"))
            {
                return _skillLevelUp;
            }
            return null;
        }
    }
}
