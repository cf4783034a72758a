/*
 * Builds and drives the item evolution screen: it shows the item being evolved beside a preview of
 * what it turns into, picks feed creatures and items from the player's inventory for up to five
 * material slots, prices the evolution and sends the request to the server. OnInitialize must run
 * first, because it caches every label, sprite and slot anchor that the other methods write to.
 * SetEvolutionView does the main work on each open: it fills both info panels, chooses at most one
 * feed per slot, and binds the evolution button to exactly one of three handlers depending on gold
 * and on whether every slot got a feed. The feed ids it confirms are kept in two lists, which
 * OnClickEvolutionButton sends and ResponseEvolutionItem deletes from the shared StorageUser
 * inventory once the server answers.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
    public class ItemEvolutionView : ContentsViewBase
    {
        /// <summary>
        /// Part ids handed to GetPart in OnInitialize to locate the screen's main widgets.
        /// </summary>
        public enum Parts
        {
            BaseItemInfo = 1,
            ResultItemInfo = 2,
            FeedItemPortraitPos = 3,
            FeedCountList = 4,
            EvolutionPriceLabel = 5,
            EvolutionButton = 6,
        }

        /// <summary>
        /// Positions used to index the base item panel's child lists; OptionIcon is read both as
        /// the option sprite and as its button.
        /// </summary>
        public enum BaseInfoParts
        {
            PortaitPos = 1,
            ItemName = 2,
            ItemLevelValueLabel = 3,
            BaseStatTypeLabel = 4,
            BaseStatValueLabel = 5,
            OptionIcon = 6,
            OptionValueLabel = 7,
            JobValueLabel = 8,
        }

        /// <summary>
        /// Positions in the result item panel's child lists; entry 0 is a container whose first
        /// seven sprite children become the grade-tinted backgrounds.
        /// </summary>
        public enum ResultInfoParts
        {
            Backgorund = 0,
            ItemName = 1,
            ItemType = 2,
            TypeIcon = 3,
            RarityStarList = 4,
            ItemIllust = 5,
            ItemSimpleInfo = 6,
        }

        /// <summary>
        /// Tells SetEvolutionView whether a slot needs a creature from invenCreatures or an item
        /// from the equipment inventory, which decides both the prefab created and the inventory
        /// searched.
        /// </summary>
        public enum EVO_FEED_TYPE
        {
            NONE = 0,
            CREATURE,
            ITEM,
        }

        /// <summary>
        /// One required feed: the table index to match and which inventory to search.
        /// SetEvolutionView builds these with all creature feeds ahead of all item feeds, so slot
        /// order follows that.
        /// </summary>
        public struct ItemEvoData
        {
            public int _tableIndex;
            public EVO_FEED_TYPE _evofeedType;
        }

        // UIParts
        private ItemPortrait _basePortrait;
        private UILabel _baseItemNameLabel;
        private UILabel _levelValueLabel;
        private UILabel _baseStatTypelabel;
        private UILabel _baseStatValueLabel;

        private UISprite _optionTypeIcon;
        private UIButton _optionTypeBtn;
        private UILabel _optionGradeLabel;
        private UILabel _optionValueLabel;
        private UILabel _jobValueLabel;

        private UILabel _resultItemNameLabel;
        private UILabel _resultItemTypeLabel;
        private UISprite _resultItemTypeIcon;
        private Transform _resultRarityStar;
        private UISprite _resultIllustImage;
        private ItemPopupSimpleInfo _resultSimpleInfo;

        /// <summary>
        /// _baseItemData is the item being evolved; OpenView passes it back into SetEvolutionView,
        /// and ResponseEvolutionItem sets both fields to null, which makes a later OpenView return
        /// early.
        /// </summary>
        private ItemData _baseItemData = null;
        private ItemData _resultItemData = null;

        private UILabel _evolutionPriceLabel;
        private UIButton _evolutionButton;

        /// <summary>
        /// _portraitDic holds the slot anchors under FeedItemPortraitPos; slot i uses key i + 1.
        /// </summary>
        private Dictionary<int, GameObject> _portraitDic = new Dictionary<int, GameObject>();
        /// <summary>
        /// Portrait instances for the at most five feed slots, recreated on every SetEvolutionView
        /// call; feeds past the fifth are never shown.
        /// </summary>
        private SlotBase[] _feedPortrait = new SlotBase[5];

        /// <summary>
        /// Per slot, how many inventory entries match the feed's table index, counting locked,
        /// deck-assigned and equipped ones too.
        /// </summary>
        private int[] _currentFeedCount = new int[5];

        /// <summary>
        /// Count labels for the slots, keyed like _portraitDic, so slot i writes key i + 1.
        /// </summary>
        private Dictionary<int, UILabel> _feedCountLabel = new Dictionary<int, UILabel>();

        private List<UISprite> _resultItemInfoBgList = new List<UISprite>();

        /// <summary>
        /// Ids of the creatures and items confirmed as feeds by the last SetEvolutionView. They are
        /// filled only when gold suffices and every slot got a feed, then sent with the evolution
        /// request and deleted from the inventory in ResponseEvolutionItem.
        /// </summary>
        private List<int> _lastConfirmCretureFeedIds = new List<int>();
        private List<int> _lastConfirmFeedIds = new List<int>();

        private ItemPopup _itemPopup = null;

        /// <summary>
        /// Caches widget references by fetching child lists and indexing them with the enum
        /// positions, so the UI hierarchy order must match those enums. It also instantiates the
        /// base ItemPortrait prefab and fixes the result info block to the evolution-result layout.
        /// </summary>
        public override void OnInitialize()
        {
            // 공통 UIPart           
            _portraitDic = UI.GetUIChildList<GameObject>(this.GetPart<GameObject>(Parts.FeedItemPortraitPos));
            _feedCountLabel = UI.GetUIChildList<UILabel>(this.GetPart<GameObject>(Parts.FeedCountList));
            _evolutionPriceLabel = this.GetPart<UILabel>(Parts.EvolutionPriceLabel);
            _evolutionButton = this.GetPart<UIButton>(Parts.EvolutionButton);

            _itemPopup = PopupBase.GetPopup(PopupUINo.ItemPopup).GetComponent<ItemPopup>();

            var baseItemInfoTransform = this.GetPart<Transform>(Parts.BaseItemInfo);
            // The base portrait prefab is created under the PortaitPos child; SetBaseInfo fills it
            // later.
            var tempBaseInfoTransform = UI.GetUIChildList<Transform>(baseItemInfoTransform.gameObject)[(int)BaseInfoParts.PortaitPos];
            _basePortrait = ResourceLoader.CreatePrefab("UI/", "ItemPortrait.prefab", tempBaseInfoTransform).GetComponent<ItemPortrait>();
            _baseItemNameLabel = UI.GetUIChildList<UILabel>(baseItemInfoTransform.gameObject)[(int)BaseInfoParts.ItemName];
            _levelValueLabel = UI.GetUIChildList<UILabel>(baseItemInfoTransform.gameObject)[(int)BaseInfoParts.ItemLevelValueLabel];
            _baseStatTypelabel = UI.GetUIChildList<UILabel>(baseItemInfoTransform.gameObject)[(int)BaseInfoParts.BaseStatTypeLabel];
            _baseStatValueLabel = UI.GetUIChildList<UILabel>(baseItemInfoTransform.gameObject)[(int)BaseInfoParts.BaseStatValueLabel];
            _optionTypeIcon = UI.GetUIChildList<UISprite>(baseItemInfoTransform.gameObject)[(int)BaseInfoParts.OptionIcon];
            // The same OptionIcon child supplies both the sprite and the button, so the icon the
            // player sees is the widget that opens the tooltip.
            _optionTypeBtn = UI.GetUIChildList<UIButton>(baseItemInfoTransform.gameObject)[(int)BaseInfoParts.OptionIcon];
            // The grade label is the first label found under the option icon.
            _optionGradeLabel = UI.GetUIChildList<UILabel>(_optionTypeIcon.gameObject)[0];
            _optionValueLabel = UI.GetUIChildList<UILabel>(baseItemInfoTransform.gameObject)[(int)BaseInfoParts.OptionValueLabel];
            _jobValueLabel = UI.GetUIChildList<UILabel>(baseItemInfoTransform.gameObject)[(int)BaseInfoParts.JobValueLabel];
            
            var resultItemInfoTransform = this.GetPart<Transform>(Parts.ResultItemInfo);
            var bgList = UI.GetUIChildList<GameObject>(resultItemInfoTransform.gameObject)[(int)ResultInfoParts.Backgorund];
            // Exactly seven background sprites are read, matching the indices 0 to 6 that
            // SetResultInfo writes.
            for (int i = 0; i < 7; i++)
            {
                _resultItemInfoBgList.Add(UI.GetUIChildList<UISprite>(bgList)[i]);
            }

            _resultItemNameLabel = UI.GetUIChildList<UILabel>(resultItemInfoTransform.gameObject)[(int)ResultInfoParts.ItemName];
            _resultItemTypeLabel = UI.GetUIChildList<UILabel>(resultItemInfoTransform.gameObject)[(int)ResultInfoParts.ItemType];
            _resultItemTypeIcon = UI.GetUIChildList<UISprite>(resultItemInfoTransform.gameObject)[(int)ResultInfoParts.TypeIcon];
            _resultRarityStar = UI.GetUIChildList<Transform>(resultItemInfoTransform.gameObject)[(int)ResultInfoParts.RarityStarList];
            _resultIllustImage = UI.GetUIChildList<UISprite>(resultItemInfoTransform.gameObject)[(int)ResultInfoParts.ItemIllust];
            _resultSimpleInfo = UI.GetUIChildList<ItemPopupSimpleInfo>(resultItemInfoTransform.gameObject)[(int)ResultInfoParts.ItemSimpleInfo];
            _resultSimpleInfo.SetSimpleInfoType(ITEMPOPUP_SIMPLEINFO_TYPE.EVOLUTION_RESULT);
        }

        /// <summary>
        /// Bound to the evolution button when at least one slot has no confirmed feed; shows a
        /// caution popup with no shop link.
        /// </summary>
        private void LackFeedCreatures()
        {
            GlobalSystemPopup.OpenPopup(true);
            GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughMaterial", false);
        }

        /// <summary>
        /// Bound to the button when gold is short; confirming this popup opens the gold shop.
        /// </summary>
        private void LackGoldPopup()
        {
            GlobalSystemPopup.OpenPopup(true);
            GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughGold", true);
            GlobalSystemPopup.SetConfirmationFunc(new EventDelegate.Callback(OpenGoldShopPopup));
        }

        /// <summary>
        /// Opens the shop on the gold category and reopens this view when the shop closes, so
        /// SetEvolutionView compares the new gold total with the price again.
        /// </summary>
        private void OpenGoldShopPopup()
        {
            var popup = PopupBase.GetPopup(PopupUINo.ShopPopup) as ShopPopup;
            popup.OpenPopup(ShopCategory.GoldShop, true);
            popup.SetCloseAfterFunc(new EventDelegate.Callback(OpenView));
        }

        /// <summary>
        /// Shows the evolution caution text in the small system popup instead of GlobalSystemPopup.
        /// </summary>
        public void OpenEvolutionError()
        {
            var popup = PopupBase.GetPopup(PopupUINo.SystemSmallPopup) as SystemPopup;
            popup.OpenPopup(false);
            popup.SetPopup("Title_Caution", "Cont_CautionEvolution", false);
        }

        /// <summary>
        /// Shows a caution popup with the duplicate-evolution text.
        /// </summary>
        public void OpenDuplicationError()
        {
            GlobalSystemPopup.OpenPopup(true);
            GlobalSystemPopup.SetPopup("Title_Caution", "Cont_DuplicationEvolution", false);
        }

        /// <summary>
        /// Fills the left panel from _baseItemData, which must be non-null; it is reached only
        /// through SetEvolutionView after its null check.
        /// </summary>
        private void SetBaseInfo()
        {
            _basePortrait.SetPortraitFromItemData(_baseItemData, true, ItemPopupStyle.INFO, ITEMPOPUP_SIMPLEINFO_TYPE.INFO);

            int level = _baseItemData.level;
            int maxLevel = TableCreatureItem.GetItemMaxLevel(_baseItemData.tableIndex);

            _baseItemNameLabel.text = Util.GameContents.GetItemGradeColorName(_baseItemData.tableIndex);
            // Shows level over max level, so level 25 with max 30 gives 25/30;
            // OnClickEvolutionButton requires the two to be equal.
            _levelValueLabel.text = Util.Text.StringFormat(level.ToString(), "/", maxLevel.ToString());
            _baseStatTypelabel.text = Util.GameContents.GetItemAbilityTypeName(_baseItemData.ItemBasicOptioin.type);
            // The basic stat value is read with the basic option's own type.
            _baseStatValueLabel.text = _baseItemData.ItemBasicOptioin.GetOpitonValue(_baseItemData.ItemBasicOptioin.type).ToString();

            // With an ability, every option widget is enabled and the option button opens a
            // tooltip; without one, only the icon and a no-option text stay visible.
            if (_baseItemData.abilityData != null)
            {
                _optionTypeIcon.enabled = true;
                _optionTypeBtn.enabled = true;
                _optionGradeLabel.enabled = true;
                _optionValueLabel.enabled = true;
                _jobValueLabel.enabled = true;

                _optionTypeBtn.normalSprite = TableAbility.GetDurationIconName(_baseItemData.abilityData.abilityTableIndex);

                // The tooltip delegate targets GlobalTooltip's TooltipOpen by name, and its first
                // parameter receives the text in the form ability name, colon, description.
                EventDelegate openTooltip = new EventDelegate(GlobalTooltip.instance, "TooltipOpen");
                string description = Util.GameContents.GetAbilityDescription(_baseItemData.abilityData.abilityTableIndex);
                description = Util.Text.StringFormat(TableAbility.GetName(_baseItemData.abilityData.abilityTableIndex), " : ", description);

                openTooltip.parameters[0].value = description;
                // Clearing first keeps repeated calls from stacking tooltip handlers on the
                // button.
                _optionTypeBtn.onClick.Clear();
                EventDelegate.Add(_optionTypeBtn.onClick, openTooltip);

                _optionGradeLabel.text = TableAbility.GetAbilityGradeType(_baseItemData.abilityData.abilityTableIndex).ToString();
                _optionValueLabel.text = TableAbility.GetName(_baseItemData.abilityData.abilityTableIndex);
                // The job label shows the localized restrict type of the base item.
                _jobValueLabel.text = Localization.Get(TableCreatureItem.GetItemRestrictType(_baseItemData.tableIndex).ToString());
            }
            else
            {
                _optionTypeIcon.enabled = true;
                _optionTypeBtn.enabled = false;
                _optionGradeLabel.enabled = false;
                _optionValueLabel.enabled = true;
                _jobValueLabel.enabled = false;

                // Resets the button sprite to a fixed default icon so a previous item's ability
                // icon does not remain.
                _optionTypeBtn.normalSprite = "ui_icon_ability_00";
                _optionValueLabel.text = Localization.Get("NotExsistItemOption");
            }
        }

        /// <summary>
        /// Draws the preview panel from _resultItemData, the unsaved ItemData that SetEvolutionView
        /// builds for the evolved table index.
        /// </summary>
        private void SetResultInfo()
        {
            // Each background sprite name ends in the result grade padded to two digits, so grade
            // 3 gives a name ending in _03; entries 3 and 4, and entries 5 and 6, get the same
            // name.
            _resultItemInfoBgList[0].spriteName = string.Format("img_contents_border_{0:D2}", (int)TableCreatureItem.GetItemGradeType(_resultItemData.tableIndex));
            _resultItemInfoBgList[1].spriteName = string.Format("img_illust_bg_{0:D2}", (int)TableCreatureItem.GetItemGradeType(_resultItemData.tableIndex));
            _resultItemInfoBgList[2].spriteName = string.Format("img_creaturepopup_bg_{0:D2}", (int)TableCreatureItem.GetItemGradeType(_resultItemData.tableIndex));
            _resultItemInfoBgList[3].spriteName = string.Format("img_creaturepopup_{0:D2}", (int)TableCreatureItem.GetItemGradeType(_resultItemData.tableIndex));
            _resultItemInfoBgList[4].spriteName = string.Format("img_creaturepopup_{0:D2}", (int)TableCreatureItem.GetItemGradeType(_resultItemData.tableIndex));
            _resultItemInfoBgList[5].spriteName = string.Format("img_creaturepopup_pattern_{0:D2}", (int)TableCreatureItem.GetItemGradeType(_resultItemData.tableIndex));
            _resultItemInfoBgList[6].spriteName = string.Format("img_creaturepopup_pattern_{0:D2}", (int)TableCreatureItem.GetItemGradeType(_resultItemData.tableIndex));

            _resultItemNameLabel.text = Util.GameContents.GetItemGradeColorName(_resultItemData.tableIndex);
            _resultItemTypeLabel.text = Localization.Get(TableCreatureItem.GetItemType(_resultItemData.tableIndex).ToString());
            _resultItemTypeIcon.spriteName = Util.GameContents.GetCreatureItemTypeSpriteName(_resultItemData.tableIndex);

            // Only the star child at position rarity - 1 is shown: rarity 4 activates child 3 and
            // hides the rest, and a rarity outside 1 to childCount hides them all.
            int rarity = TableCreatureItem.GetItemRarity(_resultItemData.tableIndex);
            for (int i = 0; i < _resultRarityStar.childCount; i++)
            {
                if (rarity == i + 1)
                {
                    _resultRarityStar.GetChild(i).gameObject.SetActive(true);
                    Util.GameContents.GetOneStarImgName(_resultRarityStar.GetChild(i));
                }
                else
                {
                    _resultRarityStar.GetChild(i).gameObject.SetActive(false);
                }
            }

            // The atlas is switched together with the sprite, since the table names both for the
            // result illustration.
            var atlasName = TableCreatureItem.GetItemIllustAtlasName(_resultItemData.tableIndex);
            var spriteName = TableCreatureItem.GetIllustName(_resultItemData.tableIndex);
            Util.ATLAS.ChangeAtlasWithSprite(_resultIllustImage, atlasName, spriteName);

            // The simple info block was set to the evolution-result layout in OnInitialize and now
            // shows the preview data.
            _resultSimpleInfo.SetSimpleInfo(_resultItemData);
        }

        /// <summary>
        /// Redraws from the remembered base item on every open; after a finished evolution
        /// _baseItemData is null, so only base.OpenView has an effect.
        /// </summary>
        public override void OpenView()
        {
            base.OpenView();
            SetEvolutionView(_baseItemData);
        }

        /// <summary>
        /// Rebuilds the whole screen for baseItemData. It derives the result preview, lists the
        /// required feeds, fills up to five slots with one inventory candidate each, computes the
        /// guild-adjusted gold price and binds the evolution button. A null argument leaves the
        /// view as it was.
        /// </summary>
        public void SetEvolutionView(ItemData baseItemData)
        {
            if (baseItemData == null)
            {
                return;
            }

            _baseItemData = baseItemData;

            // OnClickEvolutionButton is where a negative evolution index is rejected; the preview
            // is built from whatever the table returns.
            int resultTableIndex = TableCreatureItem.GetItemEvolution(baseItemData.tableIndex);

            // The preview keeps the base item's ability table index, or -1 when it has none, and
            // uses id -1 and level 1 since it is no real inventory item.
            if (baseItemData.abilityData != null)
            {
                _resultItemData = new ItemData(-1, resultTableIndex, 1, 0, baseItemData.abilityData.abilityTableIndex, 0, 0, false);
            }
            else
            {
                _resultItemData = new ItemData(-1, resultTableIndex, 1, 0, -1, 0, 0);
            }

            SetBaseInfo();
            SetResultInfo();

            var evoFeedTableIndexList = new List<ItemEvoData>();

            // Creature feeds are appended before item feeds: a recipe with three creatures and two
            // items fills slots 1 to 3 with creatures and 4 to 5 with items.
            List<int> evoFeedCreatureList = TableCreatureItem.GetItemEvoCreatureList(baseItemData.tableIndex);
            for (int i = 0; i < evoFeedCreatureList.Count; ++i)
            {
                ItemEvoData evoData;
                evoData = new ItemEvoData();
                evoData._tableIndex = evoFeedCreatureList[i];
                evoData._evofeedType = EVO_FEED_TYPE.CREATURE;
                evoFeedTableIndexList.Add(evoData);
            }

            List<int> evoFeedMaterialList = new List<int>();
            evoFeedMaterialList = TableCreatureItem.GetItemEvoMaterialList(baseItemData.tableIndex);
            for (int i = 0; i < evoFeedMaterialList.Count; ++i)
            {
                ItemEvoData evoData;
                evoData = new ItemEvoData();
                evoData._tableIndex = evoFeedMaterialList[i];
                evoData._evofeedType = EVO_FEED_TYPE.ITEM;
                evoFeedTableIndexList.Add(evoData);
            }

            // invenWeapon is the item inventory searched for item feeds; for a base type other
            // than the four listed it stays an empty dictionary, so every item slot then finds no
            // candidate.
            Dictionary<int, ItemData> invenWeapon = new Dictionary<int, ItemData>();
            // tempDataStructDic and tempDataStructList hold the candidate of the current slot and
            // are cleared at the start of each slot.
            Dictionary<DataStructBase, int> tempDataStructDic = new Dictionary<DataStructBase, int>();
            List<DataStructBase> tempDataStructList = new List<DataStructBase>();
            // Feeds confirmed so far, keyed by data with the id as value. They keep a picked
            // creature or item out of later slots needing the same table index, and their total
            // count decides whether every slot is filled.
            Dictionary<CreatureData, int> exceptionCreatureSettingDic = new Dictionary<CreatureData, int>();
            Dictionary<ItemData, int> exceptionItemSettingDic = new Dictionary<ItemData, int>();

            switch (_baseItemData.type)
            {
                case CreatureItemType.Weapon:
                    invenWeapon = GSingleton<StorageUser>.instance.invenItemWeapon;
                    break;
                case CreatureItemType.Protection:
                    invenWeapon = GSingleton<StorageUser>.instance.invenItemProtection;
                    break;
                case CreatureItemType.Accessory:
                    invenWeapon = GSingleton<StorageUser>.instance.invenItemAccessory;
                    break;
                case CreatureItemType.Rune:
                    invenWeapon = GSingleton<StorageUser>.instance.invenItemRune;
                    break;
                default:
                    break;
            }

            // UI초기화
            foreach (UILabel countLabel in _feedCountLabel.Values)
            {
                // Blanks every count label so slots beyond the current recipe show nothing.
                countLabel.text = string.Empty;
            }

            foreach (GameObject _port in _portraitDic.Values)
            {
                // Destroys the previous call's portraits before new prefabs are created under the
                // same anchors.
                UI.RemoveAllChildObject(_port);
            }

            for (int i = 0; i < evoFeedTableIndexList.Count; i++)
            {
                // Only five slots exist; extra feeds are skipped, and because they are never
                // confirmed the all-set check later fails.
                if (i >= _feedPortrait.Length)
                {
                    break;
                }

                Transform port = _portraitDic[i + 1].transform;
                if (evoFeedTableIndexList[i]._evofeedType == EVO_FEED_TYPE.CREATURE)
                {
                    _feedPortrait[i] = ResourceLoader.CreatePrefab("UI/", "Portrait.prefab", port).GetComponent<IconPortrait>();
                }
                else if (evoFeedTableIndexList[i]._evofeedType == EVO_FEED_TYPE.ITEM)
                {
                    _feedPortrait[i] = ResourceLoader.CreatePrefab("UI/", "ItemPortrait.prefab", port).GetComponent<ItemPortrait>();
                }
                // Each new portrait is reset, hidden and left without a click handler until the
                // slot's outcome decides how it looks.
                _feedPortrait[i].ResetSlot();
                _feedPortrait[i].gameObject.SetActive(false);

                if (evoFeedTableIndexList[i]._evofeedType == EVO_FEED_TYPE.CREATURE)
                {
                    ((IconPortrait)_feedPortrait[i]).EnablePortrait(true);
                }
                else if (evoFeedTableIndexList[i]._evofeedType == EVO_FEED_TYPE.ITEM)
                {
                    ((ItemPortrait)_feedPortrait[i]).EnablePortrait(true);
                }
                _feedPortrait[i].SetSlotCallFunc(null);

                _currentFeedCount[i] = 0;
                tempDataStructDic.Clear();
                tempDataStructList.Clear();

                if (evoFeedTableIndexList[i]._evofeedType == EVO_FEED_TYPE.CREATURE)
                {
                    CreatureData addData = null;
                    // Searches all owned creatures of the required table index. Every match raises
                    // the slot count, but locked ones, ones in a formation deck and ones already
                    // confirmed for an earlier slot cannot be picked.
                    foreach (CreatureData component in GSingleton<StorageUser>.instance.invenCreatures.Values)
                    {
                        if (component.tableIndex == evoFeedTableIndexList[i]._tableIndex)
                        {
                            _currentFeedCount[i]++;

                            if (component.isLock)
                            {
                                continue;
                            }
                            if (FormationDeck.IsInMyDecks(component))
                            {
                                continue;
                            }

                            // Among pickable matches it keeps the lowest plusLevel, then the
                            // lowest level plus transcendenceLevel; with equal plusLevel, level 8
                            // with transcendence 1 (total 9) is kept over level 10 with
                            // transcendence 2 (total 12).
                            if (!exceptionCreatureSettingDic.ContainsValue(component.creatureId))
                            {
                                if (addData == null)
                                {
                                    addData = component;
                                }
                                // 비교 보다 + 강화된 횟수가 낮은 것
                                else if (addData.plusLevel > component.plusLevel)
                                {
                                    addData = component;
                                }
                                else if (addData.plusLevel == component.plusLevel && addData.level+addData.transcendenceLevel > component.level + component.transcendenceLevel)
                                {
                                    addData = component;
                                }
                            }
                        }
                    }

                    if (addData != null && !tempDataStructDic.ContainsValue(addData.creatureId))
                    {
                        tempDataStructDic.Add(addData, addData.creatureId);
                        tempDataStructList.Add(addData);
                    }
                }
                else if (evoFeedTableIndexList[i]._evofeedType == EVO_FEED_TYPE.ITEM)
                {
                    ItemData addData = null;
                    // Item feeds search the inventory chosen by base type, skip the base item
                    // itself, and count locked or equipped items without letting them be picked.
                    foreach (ItemData component in invenWeapon.Values)
                    {
                        if (component.tableIndex == evoFeedTableIndexList[i]._tableIndex && component.itemId != _baseItemData.itemId)
                        {
                            _currentFeedCount[i]++;

                            if (component.isLock)
                            {
                                continue;
                            }
                            if (GSingleton<StorageUser>.instance.itemEquipList.Contains(component.itemId))
                            {
                                continue;
                            }

                            // Same rule as for creatures, but ties go to the lower level alone.
                            // With two slots both needing table index X and owned copies A
                            // (plusLevel 0) and B (plusLevel 1), slot one takes and confirms A, so
                            // slot two skips A and takes B.
                            if (!exceptionItemSettingDic.ContainsValue(component.itemId))
                            {
                                if (addData == null)
                                {
                                    addData = component;
                                }
                                // 비교 보다 + 강화된 횟수가 낮은 것
                                else if (addData.plusLevel > component.plusLevel)
                                {
                                    addData = component;
                                }
                                else if (addData.plusLevel == component.plusLevel && addData.level > component.level)
                                {
                                    addData = component;
                                }
                            }
                        }
                    }

                    if (addData != null && !tempDataStructDic.ContainsValue(addData.itemId))
                    {
                        tempDataStructDic.Add(addData, addData.itemId);
                        tempDataStructList.Add(addData);
                    }
                }

                // Shows owned matches over one required, so three owned copies shows 3/1 even when
                // all of them are locked and none can be used.
                _feedCountLabel[i + 1].text = _currentFeedCount[i].ToString() + "/1";

                // With no pickable candidate the slot shows the required feed from its table
                // index, disabled, and a click opens details built from placeholder data with id
                // -1.
                if (tempDataStructDic.Count == 0)
                {
                    _feedPortrait[i].gameObject.SetActive(true);
                    if (evoFeedTableIndexList[i]._evofeedType == EVO_FEED_TYPE.CREATURE)
                    {
                        ((IconPortrait)_feedPortrait[i]).SetPortraitFromTableIndex(evoFeedTableIndexList[i]._tableIndex, -1);
                        ((IconPortrait)_feedPortrait[i]).EnablePortrait(false);
                        ((IconPortrait)_feedPortrait[i]).EnableLevel(true);
                        CreatureData clickCreatureData = new CreatureData(-1, evoFeedTableIndexList[i]._tableIndex, 1, 1, 0, 0, 0, false);
                        EventDelegate eventDelegate = new EventDelegate(this, "OpenCreaturePopup");
                        eventDelegate.parameters[0].value = clickCreatureData;
                        _feedPortrait[i].SetSlotCallFunc(eventDelegate);
                    }
                    else if (evoFeedTableIndexList[i]._evofeedType == EVO_FEED_TYPE.ITEM)
                    {
                        ((ItemPortrait)_feedPortrait[i]).SetPortraitFromTableIndex(evoFeedTableIndexList[i]._tableIndex, -1);
                        ((ItemPortrait)_feedPortrait[i]).EnablePortrait(false);
                        ((ItemPortrait)_feedPortrait[i]).EnableLevel(true);
                        var clickItemData = new ItemData(-1, evoFeedTableIndexList[i]._tableIndex, 1, 0, -1, 0, 0);
                        // Delegates bind by method name, so OpenMaterialItemPopup's two parameters
                        // receive the data and the INFO style.
                        EventDelegate eventDelegate = new EventDelegate(this, "OpenMaterialItemPopup");
                        eventDelegate.parameters[0].value = clickItemData;
                        eventDelegate.parameters[1].value = ItemPopupStyle.INFO;
                        _feedPortrait[i].SetSlotCallFunc(eventDelegate);
                    }
                }
                else
                {
                    // A candidate exists: the portrait shows it and a click opens its details.
                    _feedPortrait[i].gameObject.SetActive(true);

                    // 결정된 재료가 잠겼는지, 장착중인지 파악한다.
                    bool isConfirm = true;

                    if (evoFeedTableIndexList[i]._evofeedType == EVO_FEED_TYPE.CREATURE)
                    {
                        bool isRemove = false;
                        foreach (CreatureData component in tempDataStructList)
                        {
                            if (component.tableIndex != evoFeedTableIndexList[i]._tableIndex)
                            {
                                continue;
                            }
                            //중복으로 들어있으면 다음으로 넘긴다.
                            if (exceptionCreatureSettingDic.ContainsValue(component.creatureId))
                            {
                                continue;
                            }

                            ((IconPortrait)_feedPortrait[i]).SetPortrait(component);
                            EventDelegate eventDelegate = new EventDelegate(this, "OpenCreaturePopup");
                            eventDelegate.parameters[0].value = component;
                            _feedPortrait[i].SetSlotCallFunc(eventDelegate);

                            // A creature that is not in a formation deck is confirmed: it leaves
                            // the temp collections and enters exceptionCreatureSettingDic, which
                            // reserves it and counts toward the all-set check.
                            if (!FormationDeck.IsInMyDecks(component))
                            {
                                isConfirm = false;
                            }
                            else
                            {
                                ((IconPortrait)(_feedPortrait[i])).ChangeState(PortraitState.Equipped);
                            }

                            if (!isConfirm)
                            {
                                tempDataStructDic.Remove(component);
                                tempDataStructList.Remove(component);
                                exceptionCreatureSettingDic.Add(component, component.creatureId);
                                isRemove = true;
                                // The loop stops right after the removal because the list being
                                // enumerated has just changed, and continuing a foreach over a
                                // modified List throws.
                                break;
                            }
                        }

                        // When nothing was confirmed the slot falls back to the disabled
                        // table-index portrait.
                        if (!isRemove)
                        {
                            ((IconPortrait)_feedPortrait[i]).SetPortraitFromTableIndex(evoFeedTableIndexList[i]._tableIndex, -1);
                            ((IconPortrait)_feedPortrait[i]).EnablePortrait(false);
                            CreatureData clickCreatureData = new CreatureData(-1, evoFeedTableIndexList[i]._tableIndex, 1, 1, 0, 0, 0, false);
                            EventDelegate eventDelegate = new EventDelegate(this, "OpenCreaturePopup");
                            eventDelegate.parameters[0].value = clickCreatureData;
                            _feedPortrait[i].SetSlotCallFunc(eventDelegate);
                        }
                    }
                    else if (evoFeedTableIndexList[i]._evofeedType == EVO_FEED_TYPE.ITEM)
                    {
                        bool isRemove = false;
                        foreach (ItemData component in tempDataStructList)
                        {
                            if (component.tableIndex != evoFeedTableIndexList[i]._tableIndex)
                            {
                                continue;
                            }
                            //중복으로 들어있으면 다음으로 넘긴다.
                            if (exceptionItemSettingDic.ContainsValue(component.itemId))
                            {
                                continue;
                            }

                            ((ItemPortrait)_feedPortrait[i]).SetItemPortrait(component);
                            EventDelegate eventDelegate = new EventDelegate(this, "OpenMaterialItemPopup");
                            eventDelegate.parameters[0].value = component;
                            eventDelegate.parameters[1].value = ItemPopupStyle.INFO;
                            _feedPortrait[i].SetSlotCallFunc(eventDelegate);

                            // An item that is not equipped is confirmed and reserved in
                            // exceptionItemSettingDic the same way.
                            if (!GSingleton<StorageUser>.instance.itemEquipList.Contains(component.itemId))
                            {
                                isConfirm = false;
                            }

                            if (!isConfirm)
                            {
                                tempDataStructDic.Remove(component);
                                tempDataStructList.Remove(component);
                                exceptionItemSettingDic.Add(component, component.itemId);
                                isRemove = true;
                                break;
                            }
                        }

                        if (!isRemove)
                        {
                            ((ItemPortrait)_feedPortrait[i]).SetPortraitFromTableIndex(evoFeedTableIndexList[i]._tableIndex, -1);
                            ((ItemPortrait)_feedPortrait[i]).EnablePortrait(false);
                            ItemData clickItemData = new ItemData(-1, evoFeedTableIndexList[i]._tableIndex, 1, 0, -1, 0, 0);
                            EventDelegate eventDelegate = new EventDelegate(this, "OpenMaterialItemPopup");
                            eventDelegate.parameters[0].value = clickItemData;
                            eventDelegate.parameters[1].value = ItemPopupStyle.INFO;
                            _feedPortrait[i].SetSlotCallFunc(eventDelegate);
                        }
                    }
                }
            }

            // Every listed feed must have been confirmed: with two creature feeds and one item
            // feed three confirmations are needed, and with only two the button gets the
            // missing-material popup.
            bool isAllFeedSetting = true;
            if (evoFeedTableIndexList.Count != exceptionCreatureSettingDic.Count + exceptionItemSettingDic.Count)
            {
                isAllFeedSetting = false;
            }

            // Base gold cost from the table before any guild reduction.
            int itemEvoGold = TableCreatureItem.GetItemEvoGold(baseItemData.tableIndex);
            // 1. 길드스킬 중 진화 금액 감소의 길드 스킬이있을 경우
            if (GSingleton<StorageUser>.instance.guildId > 0)
            {
                // Scans the guild's abilities for a convenience ability whose secondary type
                // reduces evolution cost; only the first one found applies.
                foreach (int guildAbilityIndex in GSingleton<StorageUser>.instance.guildData.guildAbilityList.Keys)
                {
                    if (TableGuildAbility.GetAbilityType(guildAbilityIndex) == GuildAbilityType.ConvenienceAbility)
                    {
                        if (TableGuildAssistAbility.GetSkillSecondaryType(TableGuildAbility.GetGuildAbilityIndex(guildAbilityIndex)) == SubAbilityType.EvolveCostReduceRatio)
                        {
                            // The ratio is a percentage of the cost, floored and subtracted: 10000
                            // gold with ratio 15 removes 1500, leaving 8500.
                            itemEvoGold -= Mathf.FloorToInt(itemEvoGold * (Util.GameContents.GetGuildAssistAbilityRatio(TableGuildAbility.GetGuildAbilityIndex(guildAbilityIndex), GSingleton<StorageUser>.instance.guildData.guildAbilityList[guildAbilityIndex]) * 0.01f));
                            break;
                        }
                    }
                }
            }

            _evolutionPriceLabel.text = UI.AddThousandComma(itemEvoGold);
            // Clears the old handler and the previous confirmed ids so only this call's outcome
            // can start a request.
            _evolutionButton.onClick.Clear();
            _lastConfirmCretureFeedIds.Clear();
            _lastConfirmFeedIds.Clear();

            // Gold is checked before materials, so when both are short the gold popup wins; the
            // price is then shown in red.
            if (GSingleton<StorageUser>.instance.gold < itemEvoGold)
            {
                _evolutionPriceLabel.text = Util.Text.StringFormat("[FF0000]", UI.AddThousandComma(itemEvoGold));
                EventDelegate.Add(_evolutionButton.onClick, new EventDelegate.Callback(LackGoldPopup));
            }
            else if (isAllFeedSetting)
            {
                // Only this branch stores confirmed ids, which OnClickEvolutionButton sends.
                EventDelegate.Add(_evolutionButton.onClick, new EventDelegate.Callback(OnClickEvolutionButton));

                foreach (CreatureData component in exceptionCreatureSettingDic.Keys)
                {
                    _lastConfirmCretureFeedIds.Add(component.creatureId);
                }

                foreach (ItemData component in exceptionItemSettingDic.Keys)
                {
                    _lastConfirmFeedIds.Add(component.itemId);
                }
            }
            else
            {
                EventDelegate.Add(_evolutionButton.onClick, new EventDelegate.Callback(LackFeedCreatures));
            }
        }

        /// <summary>
        /// Opens creature details in the creature book layout, for an owned feed or for placeholder
        /// data of a missing one.
        /// </summary>
        private void OpenCreaturePopup(CreatureData data)
        {
            var popup = PopupBase.GetPopup(PopupUINo.CreaturePopup).GetComponent<CreaturePopup>();
            popup.OpenPopup(data, CreaturePopupStyle.LAYOUT_CREATUREBOOK);
        }

        /// <summary>
        /// Opens item details for a feed item, using the evolution-result simple info layout.
        /// </summary>
        private void OpenMaterialItemPopup(ItemData data, ItemPopupStyle itempopupStyle)
        {
            var popup = PopupBase.GetPopup(PopupUINo.ItemPopup).GetComponent<ItemPopup>();
            popup.OpenPopup(data, false, itempopupStyle, ITEMPOPUP_SIMPLEINFO_TYPE.EVOLUTION_RESULT);
        }

        /// <summary>
        /// Re-checks state that may have changed since the handler was bound: the base item must be
        /// at max level, have a valid evolution target and be unlocked, and no confirmed feed may
        /// have been locked since. Any failure shows a popup or log and sends nothing.
        /// </summary>
        private void OnClickEvolutionButton()
        {
            if (TableCreatureItem.GetItemMaxLevel(_baseItemData.tableIndex) != _baseItemData.level)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_LowItemLevel", false);
                return;
            }

            int resultItemTableIndex = TableCreatureItem.GetItemEvolution(_baseItemData.tableIndex);
            if (resultItemTableIndex < 0)
            {
                Debug.Log("You can not evolution.");
                return;
            }

            if(_baseItemData.isLock)
            {
                InstancePopup.OpenAndSetPopup("LockItem_Plural", true);
                return;
            }

            // Each confirmed feed is looked up again by id because its lock state can change after
            // the view was built.
            for (int i = 0; i < _lastConfirmCretureFeedIds.Count; ++i)
            {
                if (GSingleton<StorageUser>.instance.GetCreatureDataAsNo(_lastConfirmCretureFeedIds[i]).isLock)
                {
                    InstancePopup.OpenAndSetPopup("LockCreature_Plural", true);
                    return;
                }
            }

            for (int i = 0; i < _lastConfirmFeedIds.Count; ++i)
            {
                if (GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(_lastConfirmFeedIds[i]).isLock)
                {
                    InstancePopup.OpenAndSetPopup("LockItem_Plural", true);
                    return;
                }
            }

            // The request carries the base item id and the confirmed creature and item id lists;
            // ResponseEvolutionItem handles the reply.
            var req = new creatures.Request();
            req.item_id = _baseItemData.itemId;
            req.creature_list = _lastConfirmCretureFeedIds;
            req.item_list = _lastConfirmFeedIds;
            SendGameServer(creatures.C2S_Command.EVOLUTION_ITEM, req, ResponseEvolutionItem);
        }

        /// <summary>
        /// Applies the server result to the local StorageUser: updates the evolved item, deletes
        /// the consumed feeds, sets gold, then plays the evolution popup.
        /// </summary>
        private void ResponseEvolutionItem(creatures.Response msg)
        {
            // The base table index is read before _baseItemData is cleared, since the direction
            // popup needs it.
            int baseTableIndex = _baseItemData.tableIndex;
            // The evolved item is looked up by the returned item id, re-initialized with every
            // field the server sent, then flagged as new.
            var resultItem = GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(msg.item.item_id);
            resultItem.InitializeItem(msg.item.item_id, msg.item.item_data_id, msg.item.level, msg.item.exp, msg.item.option_data_id, msg.item.plus_level, msg.item.plus_bonus_rate, msg.item.item_lock);
            GSingleton<StorageUser>.instance.AddCreatureItemForNewMark(resultItem);

            int tempRarity = 0;
            foreach (int deleteCreatureId in _lastConfirmCretureFeedIds)
            {
                // Each consumed creature is looked up before its inventory entry is removed, then
                // dropped from both the sort list and the inventory; the sort list is re-sorted
                // once afterwards with the user's last sort type and order.
                var tempCreatureData = GSingleton<StorageUser>.instance.invenCreatures[deleteCreatureId];
                tempRarity = TableCreature.GetRarity(tempCreatureData.tableIndex);
                GSingleton<StorageUser>.instance.creatureSort.Remove(GSingleton<StorageUser>.instance.GetCreatureDataAsNo(deleteCreatureId));
                GSingleton<StorageUser>.instance.invenCreatures.Remove(deleteCreatureId);
            }
            GSingleton<StorageUser>.instance.creatureSort.Sort(new SortCreatures(GSingleton<StorageUser>.instance.lastSortType, GSingleton<StorageUser>.instance.lastSortOrder));

            foreach (int deleteItemId in _lastConfirmFeedIds)
            {
                // Consumed items leave the sorted list first, while the lookup by id still finds
                // them, and the inventory entry second.
                GSingleton<StorageUser>.instance.SortItemDataAsRemove(GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(deleteItemId));
                GSingleton<StorageUser>.instance.InvenItemDataAsRemove(deleteItemId);
            }

            // Gold is taken from the server's value rather than subtracted locally.
            GSingleton<StorageUser>.instance.gold = msg.server_gold;

            var popup = PopupBase.GetPopup(PopupUINo.ItemEvolutionDirectionPopup) as ItemEvolutionDirectionPopup;
            popup.OpenDirection(baseTableIndex, resultItem);
            // Clearing both data fields makes the next OpenView skip SetEvolutionView.
            _baseItemData = null;
            _resultItemData = null;
            // Refreshes the gold display and the tab menu icons after the inventory changes.
            _topUserInfo.RefreshData(ItemType.Gold);
            _tabView.MenuIconRefresh();
        }

        /// <summary>
        /// Hands the evolution button to other code.
        /// </summary>
        public UIButton GetEvolutionButton()
        {
            return _evolutionButton;
        }
    }
}
