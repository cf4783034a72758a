/*
 * Fills one row of an acquisition-info list for a creature or item, using one of two layouts
 * chosen from the bound GetInfoData. When _index is not -1, the row shows a region banner, the
 * world and region names, and a move button. The button's enabled state follows the player's clear
 * progress, and the row stores the world, region and id for MoveDropDungeon. Otherwise the row
 * shows a localized text for the gain type; for the two gacha types it also shows a button wired
 * to MoveGachaShop or MoveCpGachaShop. The click handlers close open popups and then open the
 * world map or the shop, so OnSetSimpleInfo must run before any click.
 */
using UnityEngine;

namespace Creatures
{
    /// <summary>
    /// 획득 정보 심플 인포.
    /// </summary>
    public class GetInfoSimpleInfo : SimpleInfoBase
    {
        /// <summary>
        /// Casts the base class's _current to this type; the direct cast throws if the current
        /// instance is a different subclass.
        /// </summary>
        public static GetInfoSimpleInfo current
        {
            get { return (GetInfoSimpleInfo)_current; }
        }

        /// <summary>
        /// Part keys passed to GetPart in OnInitialize, one for each UI element cached in the
        /// fields below.
        /// </summary>
        private enum Parts
        {
            RegionIcon,
            WorldName,
            RegionName,
            MoveButton,
            LockIcon,
            GainInfo,
            GainInfoNoBtn,
        }

        private UISprite _regionIcon;
        private UILabel _worldName;
        private UILabel _regionName;
        private UIButton _moveButton;
        private GameObject _lockIcon;
        private UILabel _gainInfo;
        private UILabel _gainInfoNoBtn;

        /// <summary>
        /// The selection stored by OnSetSimpleInfo and read by MoveDropDungeon; -1 means nothing
        /// has been bound yet.
        /// </summary>
        private int _selectCreatureId = -1;
        private int _selectWorldIndex = -1;
        private int _selectRegionndex = -1;

        protected override void OnInitialize()
        {
            _regionIcon = GetPart<UISprite>(Parts.RegionIcon);
            _worldName = GetPart<UILabel>(Parts.WorldName);
            _regionName = GetPart<UILabel>(Parts.RegionName);
            _moveButton = GetPart<UIButton>(Parts.MoveButton);
            _lockIcon = GetPart<GameObject>(Parts.LockIcon);
            _gainInfo = GetPart<UILabel>(Parts.GainInfo);
            _gainInfoNoBtn = GetPart<UILabel>(Parts.GainInfoNoBtn);
        }

        protected override void OnSetSimpleInfo(DataStructBase data)
        {
            GetInfoData infoData = (GetInfoData)data;

            // An _index of -1 selects the gain-type layout. Any other value is stored as the
            // selected id and selects the region layout with a drop location.
            if (infoData._index != -1)
            {
                _gainInfo.gameObject.SetActive(false);
                _gainInfoNoBtn.gameObject.SetActive(false);

                _moveButton.gameObject.SetActive(true);
                _regionIcon.gameObject.SetActive(true);
                _worldName.gameObject.SetActive(true);
                _regionName.gameObject.SetActive(true);

                // Reset to white because the row may be reused and the Hard and Hell cases below
                // recolour the region name.
                _regionName.color = Color.white;

                // Clearing first keeps a handler from an earlier binding, such as a gacha shop
                // call, from firing along with MoveDropDungeon.
                _moveButton.onClick.Clear();
                EventDelegate.Add(_moveButton.onClick, MoveDropDungeon);

                // This sets the starting state. The region checks below can only disable the
                // button, never re-enable it, and the tutorial check at the end of the method can
                // disable it as well.
                if (infoData._isOpenByDirection)
                {
                    _moveButton.isEnabled = false;
                }
                else
                {
                    _moveButton.isEnabled = true;
                }

                _selectCreatureId = infoData._index;
                _selectWorldIndex = infoData._worldNo;
                _selectRegionndex = infoData._regionNo;

                // Each region type has its own unlock rule. For Normal, the region must be cleared
                // or equal lastNormalRegionNo. For Hard and Hell, the whole normal or hard dungeon
                // must be cleared first, and then the same clear-or-last rule applies. For Ruins,
                // the user rank must reach GetOpenRuinsRank(1). Advent is always disabled, and
                // other types leave the button as set above.
                switch (TableRegion.GetType(_selectRegionndex))
                {
                    case RegionType.Normal:
                        if (false == GSingleton<StorageUser>.instance.IsClearNormalRegion(_selectRegionndex) &&
                            _selectRegionndex != GSingleton<StorageUser>.instance.lastNormalRegionNo)
                        {
                            _moveButton.isEnabled = false;
                        }
                        break;
                    case RegionType.Hard:
                        // Tints the region name to mark a Hard region; the white reset above
                        // undoes this on the next binding.
                        _regionName.color = new Color(0.96f, 0.4f, 0.08f, 1f);

                        if (false == GSingleton<StorageUser>.instance.IsClearNormalDungeon())
                        {
                            _moveButton.isEnabled = false;
                        }
                        else if (false == GSingleton<StorageUser>.instance.IsClearHardRegion(_selectRegionndex) &&
                                _selectRegionndex != GSingleton<StorageUser>.instance.lastHardRegionNo)
                        {
                            _moveButton.isEnabled = false;
                        }
                        break;
                    case RegionType.Hell:
                        _regionName.color = new Color(0.73f, 0.42f, 0.8f, 1f);

                        if (false == GSingleton<StorageUser>.instance.IsClearHardDungeon())
                        {
                            _moveButton.isEnabled = false;
                        }
                        else if (false == GSingleton<StorageUser>.instance.IsClearHellRegion(_selectRegionndex) &&
                                 _selectRegionndex != GSingleton<StorageUser>.instance.lastHellRegionNo)
                        {
                            _moveButton.isEnabled = false;
                        }
                        break;
                    case RegionType.Ruins:
                        // For example, if GetOpenRuinsRank(1) returns 20 and the user rank is 15,
                        // the button is disabled; at rank 20 it stays as set above.
                        if (TableInitData.GetOpenRuinsRank(1) > GSingleton<StorageUser>.instance.rank)
                        {
                            _moveButton.isEnabled = false;
                        }
                        break;
                    case RegionType.Advent:
                        _moveButton.isEnabled = false;
                        break;
                }

                // The banner atlas comes from a linked world rather than the shown one. A
                // HardWorld follows the toggle link twice, a HellWorld follows it once, and any
                // other world type uses its own index.
                int worldIndex = infoData._worldNo;

                if (TableWorld.GetType(worldIndex) == WorldType.HardWorld)
                {
                    worldIndex = TableWorld.GetLinkedToggleWorld(TableWorld.GetLinkedToggleWorld(worldIndex));
                }
                else if (TableWorld.GetType(worldIndex) == WorldType.HellWorld)
                {
                    worldIndex = TableWorld.GetLinkedToggleWorld(worldIndex);
                }

                // The atlas path is the linked world's prefab folder plus "/". The atlas name
                // embeds the linked index, so index 3 gives "WorldMapAtlas_3_01". The sprite is
                // the region's banner image.
                Util.ATLAS.ChangeAtlasWithSprite(_regionIcon, TableWorld.GetWorldPrefabFolderName(worldIndex) + "/", "WorldMapAtlas_" + worldIndex + "_01", TableRegion.GetBannerImg(infoData._regionNo));

                // The world name uses the original _worldNo, not the linked index, and is set only
                // when _worldNo is not -1.
                if (infoData._worldNo != -1)
                {
                    _worldName.text = TableWorld.GetWorldName(infoData._worldNo);
                }

                _regionName.text = TableRegion.GetRegionName(infoData._regionNo);
                _lockIcon.SetActive(false);
            }
            else
            {
                // Everything is hidden and the button disabled first, so a gain type that matches
                // none of the branches below leaves the row empty.
                _regionIcon.gameObject.SetActive(false);
                _worldName.gameObject.SetActive(false);
                _regionName.gameObject.SetActive(false);

                _lockIcon.SetActive(false);

                _moveButton.isEnabled = false;

                _gainInfoNoBtn.gameObject.SetActive(false);
                _gainInfo.gameObject.SetActive(false);
                _moveButton.gameObject.SetActive(false);

                // Only the two gacha types show _gainInfo together with the move button; every
                // other listed type shows _gainInfoNoBtn and keeps the button hidden.
                if (infoData._gainType == GainType.GainPrimiumGacha)
                {
                    _gainInfo.text = Localization.Get("ExplainGetCreature_PaidGacha");

                    _moveButton.onClick.Clear();
                    // NGUI builds this delegate from the method name. parameters[0] is
                    // MoveGachaShop's isCreature argument, fixed at binding time, so the click
                    // opens either the creature gacha tab or the item gacha tab.
                    EventDelegate call = new EventDelegate(this, "MoveGachaShop");
                    call.parameters[0].value = infoData._isCreature;

                    EventDelegate.Add(_moveButton.onClick, call);

                    // Follows the same starting rule as the region layout: when opened by
                    // direction, the button is shown but disabled.
                    if (infoData._isOpenByDirection)
                    {
                        _moveButton.isEnabled = false;
                    }
                    else
                    {
                        _moveButton.isEnabled = true;
                    }

                    _moveButton.gameObject.SetActive(true);
                    _gainInfo.gameObject.SetActive(true);
                }
                else if (infoData._gainType == GainType.GainCpGacha)
                {
                    _gainInfo.text = Localization.Get("ExplainGetCreature_CpGacha");

                    _moveButton.onClick.Clear();
                    EventDelegate call = new EventDelegate(this, "MoveCpGachaShop");
                    EventDelegate.Add(_moveButton.onClick, call);

                    if (infoData._isOpenByDirection)
                    {
                        _moveButton.isEnabled = false;
                    }
                    else
                    {
                        _moveButton.isEnabled = true;
                    }

                    _moveButton.gameObject.SetActive(true);
                    _gainInfo.gameObject.SetActive(true);
                }
                else if (infoData._gainType == GainType.GainEventGacha)
                {
                    _gainInfoNoBtn.text = Localization.Get("ExplainGetCreature_EventGacha");
                    _gainInfoNoBtn.gameObject.SetActive(true);
                }
                else if (infoData._gainType == GainType.GainBuyInVipShop)
                {
                    _gainInfoNoBtn.text = Localization.Get("ExplainGetCreature_VipShop");
                    _gainInfoNoBtn.gameObject.SetActive(true);
                }
                else if (infoData._gainType == GainType.GainBuyInGuildShop)
                {
                    _gainInfoNoBtn.text = Localization.Get("ExplainGetCreature_GuildShop");
                    _gainInfoNoBtn.gameObject.SetActive(true);
                }
                else if (infoData._gainType == GainType.GainBuyInEventShop)
                {
                    _gainInfoNoBtn.text = Localization.Get("ExplainGetCreature_EventShop");
                    _gainInfoNoBtn.gameObject.SetActive(true);
                }
                else if (infoData._gainType == GainType.GainEvolve)
                {
                    // The evolve text names a grade taken from _value, using the creature grade
                    // colour name or the item grade colour name depending on _isCreature.
                    if (infoData._isCreature)
                    {
                        _gainInfoNoBtn.text = Util.Localize.GetLocalizeText("ExplainGetCreature_Evolve", Util.GameContents.GetCreatureGradeColorName(infoData._value));
                    }
                    else
                    {
                        _gainInfoNoBtn.text = Util.Localize.GetLocalizeText("ExplainGetCreatureItem_Evolve", Util.GameContents.GetItemGradeColorName(infoData._value));
                    }
                    _gainInfoNoBtn.gameObject.SetActive(true);
                }
                else if (infoData._gainType == GainType.GainTowerReward)
                {
                    // For tower rewards, _value is used as a dungeon table index, and that
                    // dungeon's name is inserted into the text.
                    _gainInfoNoBtn.text = Util.Localize.GetLocalizeText("ExplainGetCreature_InfinitReward", TableDungeon.GetDungeonName(infoData._value));
                    _gainInfoNoBtn.gameObject.SetActive(true);
                }
                else if (infoData._gainType == GainType.GainFusion)
                {
                    _gainInfoNoBtn.text = Localization.Get("ExplainGetCreature_Mix");
                    _gainInfoNoBtn.gameObject.SetActive(true);
                }
                else if (infoData._gainType == GainType.GainBuyInRaid)
                {
                    _gainInfoNoBtn.text = Localization.Get("ExplainGetCreature_RaidReward");
                    _gainInfoNoBtn.gameObject.SetActive(true);
                }
                else if (infoData._gainType == GainType.GainBuyInHardShop)
                {
                    _gainInfoNoBtn.text = Localization.Get("MoveToHardMode");
                    _gainInfoNoBtn.gameObject.SetActive(true);
                }
                else if (infoData._gainType == GainType.GainSpecialRoulette)
                {
                    _gainInfoNoBtn.text = Localization.Get("ExplainGetCreature_SpecailRoulette");
                    _gainInfoNoBtn.gameObject.SetActive(true);
                }
                else if (infoData._gainType == GainType.GainMixRecipe)
                {
                    _gainInfoNoBtn.text = Localization.Get("ExplainGetCreature_MixRecipe");
                    _gainInfoNoBtn.gameObject.SetActive(true);
                }
            }

            // Runs after both layouts, so a running tutorial disables the button whatever the
            // earlier checks decided.
            if (true == MonoSingleton<TutorialHandler>.instance.isRunTutorial)
            {
                _moveButton.isEnabled = false;
            }
        }

        /// <summary>
        /// If a CreaturePopup is open, clears its after-close callback and closes it; otherwise
        /// does the same for an open ItemPopup. Then closes all popups and opens the world map at
        /// the world, region and id stored by OnSetSimpleInfo.
        /// </summary>
        void MoveDropDungeon()
        {
            if (PopupBase.GetPopup(PopupUINo.CreaturePopup).isOpen)
            {
                CreaturePopup popup = (CreaturePopup)PopupBase.GetPopup(PopupUINo.CreaturePopup);
                popup.SetCloseAfterFunc(null);
                popup.ClosePopup();
            }
            else if (PopupBase.GetPopup(PopupUINo.ItemPopup).isOpen)
            {
                ItemPopup popup = (ItemPopup)PopupBase.GetPopup(PopupUINo.ItemPopup);
                popup.SetCloseAfterFunc(null);
                popup.ClosePopup();
            }

            PopupBase.CloseAllPopup();
            
            WorldMapView worldMapView = (WorldMapView)ContentsViewBase.GetView(ViewNo.WorldMapView);
            worldMapView.OpenView();
            worldMapView.SetWorldMap(_selectWorldIndex, _selectRegionndex, _selectCreatureId);
        }

        /// <summary>
        /// Shows a caution popup and returns until the FirstCpGamble tutorial is complete.
        /// Otherwise it closes popups the same way as MoveDropDungeon and opens the shop view with
        /// the Gamble or ItemGamble category, chosen by the isCreature value bound in
        /// OnSetSimpleInfo.
        /// </summary>
        void MoveGachaShop(bool isCreature)
        {
            if (GSingleton<StorageScenario>.instance.IsCompletedTutorial(TutorialNo.FirstCpGamble) == false)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NeedTutorial", false);
                return;
            }

            if (PopupBase.GetPopup(PopupUINo.CreaturePopup).isOpen)
            {
                CreaturePopup popup = (CreaturePopup)PopupBase.GetPopup(PopupUINo.CreaturePopup);
                popup.SetCloseAfterFunc(null);
                popup.ClosePopup();
            }
            else if (PopupBase.GetPopup(PopupUINo.ItemPopup).isOpen)
            {
                ItemPopup popup = (ItemPopup)PopupBase.GetPopup(PopupUINo.ItemPopup);
                popup.SetCloseAfterFunc(null);
                popup.ClosePopup();
            }

            PopupBase.CloseAllPopup();

            ShopItemView shopItemView = (ShopItemView)ContentsViewBase.GetView(ViewNo.ShopItemView);
            shopItemView.OpenView();

            // Fetched and opened after CloseAllPopup, so the shop popup is not closed along with
            // the others.
            ShopPopup shopPopup = (ShopPopup)PopupBase.GetPopup(PopupUINo.ShopPopup);

            if(isCreature)
            {
                shopPopup.OpenPopup(ShopCategory.Gamble);
            }
            else
            {
                shopPopup.OpenPopup(ShopCategory.ItemGamble);
            }
        }

        /// <summary>
        /// Uses the same tutorial gate and popup closing as MoveGachaShop, then opens the shop
        /// popup on the Cp category.
        /// </summary>
        void MoveCpGachaShop(bool isCreature)
        {
            if (GSingleton<StorageScenario>.instance.IsCompletedTutorial(TutorialNo.FirstCpGamble) == false)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NeedTutorial", false);
                return;
            }

            if (PopupBase.GetPopup(PopupUINo.CreaturePopup).isOpen)
            {
                CreaturePopup popup = (CreaturePopup)PopupBase.GetPopup(PopupUINo.CreaturePopup);
                popup.SetCloseAfterFunc(null);
                popup.ClosePopup();
            }
            else if (PopupBase.GetPopup(PopupUINo.ItemPopup).isOpen)
            {
                ItemPopup popup = (ItemPopup)PopupBase.GetPopup(PopupUINo.ItemPopup);
                popup.SetCloseAfterFunc(null);
                popup.ClosePopup();
            }

            PopupBase.CloseAllPopup();

            ShopItemView shopItemView = (ShopItemView)ContentsViewBase.GetView(ViewNo.ShopItemView);
            shopItemView.OpenView();

            ShopPopup shopPopup = (ShopPopup)PopupBase.GetPopup(PopupUINo.ShopPopup);
            shopPopup.OpenPopup(ShopCategory.Cp);
        }
    }
}
