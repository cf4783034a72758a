/*
 * Runs the item upgrade screen. OpenViewByItemData stores the target item, OpenView attaches the
 * inventory matching its type, SetLevelUpInfo fills the before and after panels, and the inventory
 * hides items that cannot be fed. Each portrait click goes through SelectFeeder, which toggles a
 * material up to _maxFeedingCount and calls UpdateUpgradeInfo to preview exp, forecast level and
 * gold cost. The done button leads to OpenUpgradePopup, then DecideUpgrade sends the upgrade
 * request. ResponseUpgradeItem writes the server result into storage, removes the consumed
 * materials and redraws. _itemData, the inventory's selectedIds and _needCost are the state these
 * steps share.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
    public class ItemUpgradeView : ContentsViewBase
    {
        private enum Parts
        {
            InventoryPos = 1,
            SimpleInfoPosition = 2,
            ExpCurGage = 3,
            ExpPreGage = 4,
            ExpLabel = 5,
            ExpectExp = 11,
            NeedGold = 12,
            ItemCount = 13,

            DoneButton = 14,

            NoData = 99
        }

        /// <summary>
        /// Indexes into the child lists of the SimpleInfoPosition object, one list per component
        /// type, so the same number picks the icon from the UISprite list and the button from the
        /// UIButton list.
        /// </summary>
        private enum InfoParts
        {
            PortraitPos = 1,
            ChangePortraitPos = 2,
            BeforeLevelValueLabel = 10,
            BeforeBasicStatTypeLabel = 11,
            BeforeBasicStatValueLabel = 12,
            BeforeOptionTypeIcon = 13,
            BeforeOptionValueLabel = 14,

            AfterLavelValueLabel = 20,
            AfterBasicStatTypeLabel = 21,
            AfterBasicValuelabel = 22,
            AfterOptionTypeIcon = 23,
            AfterOptionValueLabel = 24,
        }

        private ItemData _itemData;
        private ItemPortrait _portrait;
        private ItemPortrait _afterPortrait;
        private UILabel _beforeLevelValueLabel;
        private UILabel _beforeBasicStatTypeLabel;
        private UILabel _beforeBasicStatValueLabel;
        private UISprite _beforeOptionTypeIcon;
        private UIButton _beforeOptionTypeBtn;
        private UILabel _beforeOptionGradeLabel;
        private UILabel _beforeOptionValueLabel;
        private UILabel _afterLevelValueLabel;
        private UILabel _afterBasicStatTypeLabel;
        private UILabel _afterBasicValuelabel;
        private UISprite _afterOptionTypeIcon;
        private UIButton _afterOptionTypeBtn;
        private UILabel _afterOptionGradeLabel;
        private UILabel _afterOptionValueLabel;

        private ItemInventory _inventory;

        private UISlider _expCurGage;
        private UISlider _expPreGage;
        private UILabel _expLabel;
        private UILabel _needGold;
        private UILabel _expectExp;
        private UILabel _itemCount;

        private UIButton _confirmUpgrade;

        private GameObject _noDataGObject;

        /// <summary>
        /// Cap on selected materials, read once from the init table in OnInitialize.
        /// </summary>
        private int _maxFeedingCount;
        /// <summary>
        /// Gold cost of the current selection as last computed by UpdateUpgradeInfo; the -1 start
        /// value only lasts until the first preview.
        /// </summary>
        private int _needCost = -1;
        /// <summary>
        /// Turns on the 1.1 exp factor in CalculateGainExp; both open paths set it to false.
        /// </summary>
        private bool _isRequestView;
        private int _forecastLevel;

        public override void OnInitialize()
        {
            Transform simple = GetPart<Transform>(Parts.SimpleInfoPosition);
            Transform portrait = UI.GetUIChildList<Transform>(simple.gameObject)[(int)InfoParts.PortraitPos];
            // Both portraits come from the same prefab and stay hidden until SetLevelUpInfo fills
            // them.
            _portrait = ResourceLoader.CreatePrefab("UI/", "ItemPortrait.prefab", portrait).GetComponent<ItemPortrait>();
            _portrait.gameObject.SetActive(false);

            portrait = UI.GetUIChildList<Transform>(simple.gameObject)[(int)InfoParts.ChangePortraitPos];
            _beforeLevelValueLabel = UI.GetUIChildList<UILabel>(simple.gameObject)[(int)InfoParts.BeforeLevelValueLabel];
            _beforeBasicStatTypeLabel = UI.GetUIChildList<UILabel>(simple.gameObject)[(int)InfoParts.BeforeBasicStatTypeLabel];
            _beforeBasicStatValueLabel = UI.GetUIChildList<UILabel>(simple.gameObject)[(int)InfoParts.BeforeBasicStatValueLabel];
            _beforeOptionTypeIcon = UI.GetUIChildList<UISprite>(simple.gameObject)[(int)InfoParts.BeforeOptionTypeIcon];
            _beforeOptionTypeBtn = UI.GetUIChildList<UIButton>(simple.gameObject)[(int)InfoParts.BeforeOptionTypeIcon];
            // The grade label is the first UILabel under the icon object.
            _beforeOptionGradeLabel = UI.GetUIChildList<UILabel>(_beforeOptionTypeIcon.gameObject)[0];
            _beforeOptionValueLabel = UI.GetUIChildList<UILabel>(simple.gameObject)[(int)InfoParts.BeforeOptionValueLabel];

            _afterPortrait = ResourceLoader.CreatePrefab("UI/", "ItemPortrait.prefab", portrait).GetComponent<ItemPortrait>();
            _afterPortrait.gameObject.SetActive(false);

            _afterLevelValueLabel = UI.GetUIChildList<UILabel>(simple.gameObject)[(int)InfoParts.AfterLavelValueLabel];
            _afterBasicStatTypeLabel = UI.GetUIChildList<UILabel>(simple.gameObject)[(int)InfoParts.AfterBasicStatTypeLabel];
            _afterBasicValuelabel = UI.GetUIChildList<UILabel>(simple.gameObject)[(int)InfoParts.AfterBasicValuelabel];
            _afterOptionTypeIcon = UI.GetUIChildList<UISprite>(simple.gameObject)[(int)InfoParts.AfterOptionTypeIcon];
            _afterOptionTypeBtn = UI.GetUIChildList<UIButton>(simple.gameObject)[(int)InfoParts.AfterOptionTypeIcon];
            _afterOptionGradeLabel = UI.GetUIChildList<UILabel>(_afterOptionTypeIcon.gameObject)[0];
            _afterOptionValueLabel = UI.GetUIChildList<UILabel>(simple.gameObject)[(int)InfoParts.AfterOptionValueLabel];

            _expCurGage = GetPart<UISlider>(Parts.ExpCurGage);
            _expPreGage = GetPart<UISlider>(Parts.ExpPreGage);
            _expLabel = GetPart<UILabel>(Parts.ExpLabel);
            _needGold = GetPart<UILabel>(Parts.NeedGold);
            _expectExp = GetPart<UILabel>(Parts.ExpectExp);
            _itemCount = GetPart<UILabel>(Parts.ItemCount);

            _confirmUpgrade = GetPart<UIButton>(Parts.DoneButton);
            EventDelegate.Add(_confirmUpgrade.onClick, OpenUpgradePopup);

            _maxFeedingCount = TableInitData.GetUpgradeItemMaxCount(1);

            _noDataGObject = GetPart<GameObject>(Parts.NoData);
            _noDataGObject.SetActive(false);
        }

        // 강화 선택하는 정보에서 지금 강화할 아이템 정보
        private void SetLevelUpInfo(ItemData data)
        {
            // A null item leaves both panels and _itemData untouched.
            if (data == null)
            {
                return;
            }

            _itemData = data;

            _portrait.SetItemPortrait(_itemData);
            _portrait.gameObject.SetActive(true);

            int maxLevel = TableCreatureItem.GetItemMaxLevel(_itemData.tableIndex);
            // Shown as current/max, for example 7/20.
            _beforeLevelValueLabel.text = Util.Text.StringFormat(_itemData.level.ToString(), "/", maxLevel.ToString());

            string stat = Util.GameContents.GetItemAbilityTypeName(_itemData.ItemBasicOptioin.type);
            _beforeBasicStatTypeLabel.text = Localization.Get(stat);
            _beforeBasicStatValueLabel.text = _itemData.ItemBasicOptioin.GetOpitonValue(_itemData.ItemBasicOptioin.type).ToString();


            if (_itemData.abilityData != null)
            {
                _beforeOptionTypeIcon.enabled = true;
                _beforeOptionTypeBtn.enabled = true;
                _beforeOptionGradeLabel.enabled = true;
                _beforeOptionValueLabel.enabled = true;

                _beforeOptionTypeIcon.spriteName = TableAbility.GetDurationIconName(_itemData.abilityData.abilityTableIndex);
                _beforeOptionTypeBtn.normalSprite = TableAbility.GetDurationIconName(_itemData.abilityData.abilityTableIndex);
                // Clearing first keeps repeated calls from stacking more than one tooltip callback
                // on the button.
                _beforeOptionTypeBtn.onClick.Clear();

                EventDelegate callbackEvent = new EventDelegate(GlobalTooltip.instance, "TooltipOpen");
                string desc = Util.GameContents.GetAbilityDescription(_itemData.abilityData.abilityTableIndex);
                desc = Util.Text.StringFormat(TableAbility.GetName(_itemData.abilityData.abilityTableIndex), " : ", desc);
                // The tooltip text is "name : description", passed as the callback's first
                // parameter.
                callbackEvent.parameters[0].value = desc;

                EventDelegate.Add(_beforeOptionTypeBtn.onClick, callbackEvent);

                _beforeOptionGradeLabel.text = _itemData.abilityData.gradeType.ToString();
                _beforeOptionValueLabel.text = TableAbility.GetName(_itemData.abilityData.abilityTableIndex);
            }
            else
            {
                // Without an ability the icon stays visible with a fixed placeholder sprite and
                // the value label shows a localized no-option text; only the button and grade
                // label turn off.
                _beforeOptionTypeIcon.enabled = true;
                _beforeOptionTypeBtn.enabled = false;
                _beforeOptionGradeLabel.enabled = false;
                _beforeOptionValueLabel.enabled = true;

                _beforeOptionTypeIcon.spriteName = "ui_icon_ability_00";
                _beforeOptionValueLabel.text = Localization.Get("NotExsistItemOption");
            }


            // The after panel starts with the current values; UpdateUpgradeInfo later overwrites
            // its level and basic value with the forecast.
            _afterLevelValueLabel.text = Util.Text.StringFormat(_itemData.level.ToString(), "/", maxLevel.ToString());
            stat = Util.GameContents.GetItemAbilityTypeName(_itemData.ItemBasicOptioin.type);
            _afterBasicStatTypeLabel.text = stat;
            _afterBasicValuelabel.text = _itemData.ItemBasicOptioin.GetOpitonValue(_itemData.ItemBasicOptioin.type).ToString();

            if (_itemData.abilityData != null)
            {
                _afterOptionTypeIcon.enabled = true;
                _afterOptionTypeBtn.enabled = true;
                _afterOptionGradeLabel.enabled = true;
                _afterOptionValueLabel.enabled = true;

                _afterOptionTypeIcon.spriteName = TableAbility.GetDurationIconName(_itemData.abilityData.abilityTableIndex);
                _afterOptionTypeBtn.normalSprite = TableAbility.GetDurationIconName(_itemData.abilityData.abilityTableIndex);
                _afterOptionTypeBtn.onClick.Clear();

                EventDelegate callbackEvent = new EventDelegate(GlobalTooltip.instance, "TooltipOpen");
                string desc = Util.GameContents.GetAbilityDescription(_itemData.abilityData.abilityTableIndex);
                desc = Util.Text.StringFormat(TableAbility.GetName(_itemData.abilityData.abilityTableIndex), " : ", desc);
                callbackEvent.parameters[0].value = desc;

                EventDelegate.Add(_afterOptionTypeBtn.onClick, callbackEvent);

                _afterOptionGradeLabel.text = _itemData.abilityData.gradeType.ToString();
                _afterOptionValueLabel.text = TableAbility.GetName(_itemData.abilityData.abilityTableIndex);
            }
            else
            {
                _afterOptionTypeIcon.enabled = true;
                _afterOptionTypeBtn.enabled = false;
                _afterOptionGradeLabel.enabled = false;
                _afterOptionValueLabel.enabled = true;

                _afterOptionTypeIcon.spriteName = "ui_icon_ability_00";
                _afterOptionValueLabel.text = Localization.Get("NotExsistItemOption");
            }

            _afterPortrait.SetItemPortrait(_itemData);
            _afterPortrait.gameObject.SetActive(true);
        }

        public void OpenViewByItemData(ItemData data)
        {
            if (data == null)
            {
                return;
            }

            // Must be set before OpenView, which picks the inventory by _itemData.type.
            _itemData = data;

            OpenView();

            SetLevelUpInfo(data);

            _isRequestView = false;

            // Hidden ids come from the target's own id plus the upgrade, equipped and lock hide
            // types, and the inventory switches to selection mode with them.
            List<int> hideIds = _inventory.GetHideItemIds(data.itemId, InvenHideType.Upgrade, InvenHideType.Equipped, InvenHideType.Lock);
            _inventory.SetInvenType(true, hideIds.ToArray());
            _inventory.RefreshAllDeckWithCheckState();
            _inventory.ResetPosition();

            UpdateUpgradeInfo();

            // Checked again here because OpenView's check ran before the hide list was applied.
            if (_inventory.invenIds.Count == 0)
            {
                _noDataGObject.SetActive(true);
            }
            else
            {
                _noDataGObject.SetActive(false);
            }
        }

        public override void OpenView()
        {
            base.OpenView();

            // Needs _itemData already set; a null one throws here. Any type outside these four
            // leaves _inventory as it was.
            switch (_itemData.type)
            {
                case CreatureItemType.Weapon:
                    _inventory = AddAttachUI<ItemInventory>(AttachUINo.ItemWeaponInventory, GetPart<Transform>(Parts.InventoryPos));
                    _inventory.inventoryType = InventoryType.WeaponInv;
                    break;

                case CreatureItemType.Protection:
                    _inventory = AddAttachUI<ItemInventory>(AttachUINo.ItemProtectionInventory, GetPart<Transform>(Parts.InventoryPos));
                    _inventory.inventoryType = InventoryType.ProtectionInv;
                    break;

                case CreatureItemType.Accessory:
                    _inventory = AddAttachUI<ItemInventory>(AttachUINo.ItemAccessoryInventory, GetPart<Transform>(Parts.InventoryPos));
                    _inventory.inventoryType = InventoryType.AccessoryInv;
                    break;

                case CreatureItemType.Rune:
                    _inventory = AddAttachUI<ItemInventory>(AttachUINo.ItemRuneInventory, GetPart<Transform>(Parts.InventoryPos));
                    _inventory.inventoryType = InventoryType.RuneInv;
                    break;
            }

            _inventory.RefreshAllDeckWithCheckState();
            _isRequestView = false;
            // From here on, portrait clicks route to SelectFeeder.
            _inventory.SetPortraitFunc(SelectFeeder);

            if (_inventory.invenIds.Count == 0)
            {
                _noDataGObject.SetActive(true);
            }
            else
            {
                _noDataGObject.SetActive(false);
            }
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        private void SelectFeeder()
        {
            // Portraits whose state is Equipped or later in the enum order cannot be picked as
            // material.
            if (null == ItemPortraitBase.current) return;

            if (ItemPortraitBase.ItemPortraitState.Equipped <= ItemPortraitBase.current.state)
                return;

            // Clicking a selected portrait deselects it. An unselected one is added only while
            // under the cap; with a cap of 5, the sixth click returns without updating the
            // preview.
            if (_inventory.selectedIds.Contains(ItemPortraitBase.current.itemId))
            {
                _inventory.selectedIds.Remove(ItemPortraitBase.current.itemId);
                ItemPortraitBase.current.SelectSlot(false);
            }
            else
            {
                if (_inventory.selectedIds.Count >= _maxFeedingCount) return;

                _inventory.selectedIds.Add(ItemPortraitBase.current.itemId);
                ItemPortraitBase.current.SelectSlot(true);
            }

            UpdateUpgradeInfo();
        }

        private int TotalLevelUp(List<int> list)
        {
            // Base cost is the sum of each material's table gold cost; an empty list gives 0.
            int cost = 0;
            for (int i = 0; i < list.Count; ++i)
            {
                ItemData data = GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(list[i]);
                cost += TableCreatureItem.GetItemLevelUpCostGold(data.tableIndex);
            }

            // 길드 버프이팩트: GuildAbilityType.ConvenienceAbility  &  SubAbilityType.LevelupCostReduceRatio
            if (0 < GSingleton<StorageUser>.instance.guildId)
            {
                // Because of the break, only the first guild ability that is a convenience ability
                // with the level-up cost reduction subtype applies. Its ratio is a percentage, so
                // a cost of 1000 with ratio 15 loses floor(150) and becomes 850.
                foreach (int guildAbilityIndex in GSingleton<StorageUser>.instance.guildData.guildAbilityList.Keys)
                {
                    if (GuildAbilityType.ConvenienceAbility == TableGuildAbility.GetAbilityType(guildAbilityIndex)
                        && SubAbilityType.LevelupCostReduceRatio == TableGuildAssistAbility.GetSkillSecondaryType(TableGuildAbility.GetGuildAbilityIndex(guildAbilityIndex)))
                    {
                        cost -= Mathf.FloorToInt(cost * (Util.GameContents.GetGuildAssistAbilityRatio(TableGuildAbility.GetGuildAbilityIndex(guildAbilityIndex), GSingleton<StorageUser>.instance.guildData.guildAbilityList[guildAbilityIndex]) * 0.01f));
                        break;
                    }
                }
            }

            return cost;
        }

        protected int CalculateGainExp()
        {
            float gainExp = 0f;
            // Each material gives its base exp plus 10% of that base per level above 1, times 1.1
            // in request mode. Base 100 at level 3 gives 100 + 2 × 0.1 × 100 = 120. The float sum
            // is truncated once at the end.
            float requestLvlUpFactor = _isRequestView ? 1.1f : 1f;
            for (int i = 0; i < _inventory.selectedIds.Count; ++i)
            {
                int itemId = _inventory.selectedIds[i];
                ItemData feederData = GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(itemId);
                float feederExp = TableCreatureItem.GetItemBasicExp(feederData.tableIndex);
                float feederLevel = feederData.level;
                float expByLevel = feederExp + ((feederLevel - 1) * 0.1f * feederExp);
                gainExp += expByLevel * requestLvlUpFactor;
            }

            return (int)gainExp;
        }

        // 강화 게이지 미리 보기
        private int UpdateUpgradeInfo()
        {
            if (_itemData == null)
            {
                // With no target, the preview shows 0/0 and returns 0 without touching the cost or
                // count labels.
                _expLabel.text = string.Format("0/0");
                return 0;
            }

            int _gainExp = 0;
            int intimacyUpValue = 0;
            _gainExp = CalculateGainExp();

            float curMaxExp = TableCreatureItem.GetExpFromExpTable(_itemData.tableIndex, _itemData.level);
            float curLevelExp = _itemData.curLevelExp;

            float preCurrentExp = curLevelExp + _gainExp;

            // A negative exp requirement from the table is treated as max level: the label reads
            // Max and both gauges are full.
            if (curMaxExp < 0f)
            {
                _expLabel.text = Localization.Get("Max");
                _expCurGage.value = 1f;
                _expPreGage.value = 1f;
            }
            else
            {
                // The current gauge shows the stored exp and the preview gauge adds the gain. With
                // 40 of 100 plus a gain of 120, the gauges get 0.4 and 1.6 and the label reads
                // 160/100.
                _expCurGage.value = curLevelExp / curMaxExp;
                _expPreGage.value = preCurrentExp / curMaxExp;
                _expLabel.text = string.Format("{0}/{1}", preCurrentExp, curMaxExp);
            }

            int level = _itemData.level;
            // PostCalculateUpgrade writes the forecast level into the local copy, which is then
            // compared with _itemData.level.
            _itemData.PostCalculateUpgrade(ref level, _itemData.curLevelExp, _gainExp);

            int maxLevel = TableCreatureItem.GetItemMaxLevel(_itemData.tableIndex);
            string valueColor = string.Empty;

            // Only a raised forecast level gets the color tag, which also tints the basic value;
            // the max level part is reset to white.
            if (level != _itemData.level)
            {
                valueColor = "[b4fe90]";// 상승된 레벨 표시
            }

            _afterLevelValueLabel.text = Util.Text.StringFormat(valueColor, level.ToString(), "[ffffff]/", maxLevel.ToString());

            _afterBasicValuelabel.text = valueColor + _itemData.ItemBasicOptioin.GetOpitonValue(_itemData.ItemBasicOptioin.type, level).ToString();

            _forecastLevel = level;

            _gainExp += intimacyUpValue;
            // Cost is recomputed on every selection change and kept in _needCost for the popup and
            // the gold checks.
            _needCost = TotalLevelUp(_inventory.selectedIds);

            _needGold.text = UI.AddThousandComma(_needCost);

            // Red when the cost exceeds current gold; equal gold counts as enough.
            if (_needCost > GSingleton<StorageUser>.instance.gold)
            {
                _needGold.color = Color.red;
            }
            else
            {
                _needGold.color = Color.white;
            }

            _itemCount.text = string.Format("{0}/{1}", _inventory.selectedIds.Count, _maxFeedingCount);

            _expectExp.text = _gainExp.ToString();

            return _gainExp;
        }

        // 강화
        public void OpenUpgradePopup()
        {
            // Three gates in order. No material shows a caution popup; too little gold offers a
            // cancelable popup whose confirm opens the gold shop; otherwise the confirmation popup
            // lists the cost and one portrait per material.
            if (0 >= _inventory.selectedIds.Count)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotSelectMaterial", false);
                return;
            }

            if (_needCost > GSingleton<StorageUser>.instance.gold)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughGold", isCancel: true);
                GlobalSystemPopup.SetConfirmationFunc(EnterChargeShop);
                return;
            }

            PortraitPopup popup = PopupBase.GetPopup<PortraitPopup>(PopupUINo.PortraitLargePopup);
            popup.OpenPopup();
            popup.SetConfirmationFunc(DecideUpgrade);
            popup.SetPopupLabel("Title_LevelupFeedSelect", "Cont_LevelupFeedSelect", isCancel: true);
            popup.SetCostValue(_needCost, ItemType.Gold);

            int targetNum = 0;

            for (int i = 0; i < _inventory.selectedIds.Count; i++)
            {
                popup.SetPortraitFromMyItem(_inventory.selectedIds[i], targetNum);
                targetNum++;
            }
        }

        public void DecideUpgrade()
        {
            // Any locked material aborts the whole request with a popup before anything is sent.
            for (int i = 0; i < _inventory.selectedIds.Count; ++i)
            {
                ItemData tempItem = GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(_inventory.selectedIds[i]);
                if (tempItem.isLock == true)
                {
                    InstancePopup.OpenAndSetPopup("LockItem_Plural");
                    return;
                }
            }

            // The request carries the target id and every selected material id; the reply goes to
            // ResponseUpgradeItem.
            creatures.Request request = new creatures.Request();
            request.item_id = _itemData.itemId;
            request.item_list = new List<int>();

            for (int i = 0; i < _inventory.selectedIds.Count; ++i)
            {
                request.item_list.Add(_inventory.selectedIds[i]);
            }

            SendGameServer(creatures.C2S_Command.UPGRADE_ITEM, request, ResponseUpgradeItem);
        }

        private void ResponseUpgradeItem(creatures.Response msg)
        {
            ItemData _itemdata = GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(msg.item.item_id);
            ItemLevelUpDirectionPopup _popup = PopupBase.GetPopup<ItemLevelUpDirectionPopup>(PopupUINo.ItemLevelUpDirectionPopup);
            // Opened before the server values are written and while the selection still exists,
            // since CalculateGainExp reads the selected materials from storage.
            _popup.OpenDirection(_itemData, msg.upgrade_type, CalculateGainExp());

            // Level, exp, ability option and lock state are taken from the reply, then gold is
            // replaced by the server value.
            _itemdata.level = msg.item.level;
            _itemdata.curLevelExp = msg.item.exp;

            if (_itemdata.abilityData != null)
            {
                _itemdata.abilityData.Refresh(msg.item.option_data_id);
            }
            _itemdata.isLock = msg.item.item_lock;

            _itemdata.UpdateItemData();

            GSingleton<StorageUser>.instance.gold = msg.server_gold;

            for (int i = 0; i < _inventory.selectedIds.Count; ++i)
            {
                // Sort-list removal looks the item up in the inventory, so it has to run before
                // the inventory removal.
                GSingleton<StorageUser>.instance.SortItemDataAsRemove(GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(_inventory.selectedIds[i]));
                GSingleton<StorageUser>.instance.InvenItemDataAsRemove(_inventory.selectedIds[i]);
            }

            _inventory.ResetPosition();
            _inventory.RefreshAllDeckWithCheckState();
            // Clearing the selection before the preview below makes it show zero gain and zero
            // cost for the next round.
            _inventory.selectedIds.Clear();

            _inventory.EquipSort();

            // Also points _itemData at the updated item.
            SetLevelUpInfo(_itemdata);
            UpdateUpgradeInfo();

            _topUserInfo.RefreshData(ItemType.Gold);
            _tabView.MenuIconRefresh();
        }

        public UIButton GetLevelUpButton()
        {
            return _confirmUpgrade;
        }

        private void EnterChargeShop()
        {
            ShopPopup popup = PopupBase.GetPopup<ShopPopup>(PopupUINo.ShopPopup);
            popup.OpenPopup(ShopCategory.GoldShop);
            // When the shop closes, only the color is refreshed against the stored _needCost; the
            // cost itself is not recomputed.
            popup.SetCloseAfterFunc(RefreshNeedGoldColor);
        }

        private void RefreshNeedGoldColor()
        {
            if (_needCost > GSingleton<StorageUser>.instance.gold)
                _needGold.color = Color.red;
            else
                _needGold.color = Color.white;
        }
    }
}
