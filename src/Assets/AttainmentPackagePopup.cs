/*
 * Shows one of two achievement-reward packages, a rank-up one or an adventure one, as a scrolling
 * list of reward rows with a price and a buy button. OnInitialize caches the widgets and splits
 * the TableAchievePackage rows into two index lists by their packageType. SetPopup picks the list
 * for the chosen type and checks each row against the server's AchievePackage record to see
 * whether it was received and whether it was reached. It then orders the rows and hands them to
 * the base list. The buy button closes this popup and opens the package shop scrolled to the
 * matching item, while ResponseAttainmentPackageData rebuilds the stored package data from a
 * server reply and redraws through SetPopup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Creatures
{
    public class AttainmentPackagePopup : ListPopupBase
    {
        /// <summary>
        /// Set by SetPopup and read by ClosePopup, BuyPackage and ResponseAttainmentPackageData, so
        /// those act on whichever type was shown last.
        /// </summary>
        public AttainmentPopupType _popupType = AttainmentPopupType.RankUpType;
        public enum AttainmentPopupType
        {
            RankUpType = 1,
            AdventureType = 2,
        }

        /// <summary>
        /// Keys passed to GetPart in OnInitialize; the jump to 10 means the two groups are looked
        /// up under 10 and 11 rather than 3 and 4.
        /// </summary>
        private enum Parts
        {
            Title = 0,
            BuyButton,
            Tooltip,
            RankUpGroup = 10,
            AdventureGroup,
        }

        /// <summary>
        /// The same numbering is used against the label lookup of a group for Title and Content and
        /// against its sprite lookup for Background.
        /// </summary>
        private enum ChildParts
        {
            Title = 0,
            Content,
            Background,
        }

        private UILabel _popupTitle;
        private UIButton _buyButton;
        private UILabel _buyPrice;
        private UILabel _popupTooltip;

        private GameObject _rankUpGroup;
        private UILabel _rankUpTitle;
        private UILabel _rankUpContent;
        private UISprite _rankUpBackground;

        private GameObject _adventureGroup;
        private UILabel _adventureTitle;
        private UILabel _adventureContent;
        private UISprite _adventureBackground;

        /// <summary>
        /// Table numbers of rank-up rows (UserRankStandard), filled in OnInitialize in the sheet's
        /// enumeration order; SetPopup builds one list row per entry.
        /// </summary>
        private List<int> _rankUpTableIndexList = new List<int>();
        /// <summary>
        /// Table numbers of adventure rows (AcquiredStarStandard), filled the same way.
        /// </summary>
        private List<int> _adventureTableIndexList = new List<int>();

        public override void OnInitialize()
        {
            base.OnInitialize();

            _popupTitle = GetPart<UILabel>(Parts.Title);
            _buyButton = GetPart<UIButton>(Parts.BuyButton);
            // BuyPackage runs on click; the price label is taken as the first UILabel found under
            // the button, and SetPopup later writes either the price or the sold-out text into it.
            EventDelegate.Add(_buyButton.onClick, BuyPackage);
            _buyPrice = UI.GetUIChildList<UILabel>(_buyButton.gameObject)[0];
            _popupTooltip = GetPart<UILabel>(Parts.Tooltip);

            _rankUpGroup = GetPart<GameObject>(Parts.RankUpGroup);
            _rankUpTitle = UI.GetUIChildList<UILabel>(_rankUpGroup)[(int)ChildParts.Title];
            _rankUpContent = UI.GetUIChildList<UILabel>(_rankUpGroup)[(int)ChildParts.Content];
            _rankUpBackground = UI.GetUIChildList<UISprite>(_rankUpGroup)[(int)ChildParts.Background];

            // Swaps the rank-up background to a named sprite in a separately loaded effect atlas;
            // the adventure background gets the same treatment below with its own sprite.
            Util.ATLAS.ChangeAtlasWithSprite(_rankUpBackground, Util.Path.GetEffectNGUIPath(), Util.Path.GetEffectNGUIPrefabName("Launched_FirstPurchaseAtlas", false), "grownup_package_01");

            _adventureGroup = GetPart<GameObject>(Parts.AdventureGroup);
            _adventureTitle = UI.GetUIChildList<UILabel>(_adventureGroup)[(int)ChildParts.Title];
            _adventureContent = UI.GetUIChildList<UILabel>(_adventureGroup)[(int)ChildParts.Content];
            _adventureBackground = UI.GetUIChildList<UISprite>(_adventureGroup)[(int)ChildParts.Background];

            Util.ATLAS.ChangeAtlasWithSprite(_adventureBackground, Util.Path.GetEffectNGUIPath(), Util.Path.GetEffectNGUIPrefabName("Launched_FirstPurchaseAtlas", false), "adventure_package_01");

            Dictionary<int, TableAchievePackageData> tableList = TableAchievePackage.GetSheet();

            foreach (var table in tableList)
            {
                // Rows whose packageType is neither star-based nor rank-based fall through the
                // switch and appear in neither list.
                switch(table.Value.packageType)
                {
                    case PackageStandardType.AcquiredStarStandard:
                        _adventureTableIndexList.Add(table.Value.no);
                        break;
                    case PackageStandardType.UserRankStandard:
                        _rankUpTableIndexList.Add(table.Value.no);
                        break;
                }
            }
        }

        public override void OpenPopup(bool isIndependent)
        {
            base.OpenPopup(isIndependent);
        }

        public override void ClosePopup()
        {
            // Turns off the new mark for whichever type was shown, then asks the main view to
            // redraw its package icon so the cleared mark is reflected.
            base.ClosePopup();

            if(_popupType == AttainmentPopupType.RankUpType)
            {
                GSingleton<NewMarkInfo>.instance.SetActiveNewMark(NM_CATEGORY.EVENT_PACKAGE_BUY_RANKUP, false);
            }
            else
            {
                GSingleton<NewMarkInfo>.instance.SetActiveNewMark(NM_CATEGORY.EVENT_PACKAGE_BUY_ADVENT, false);
            }

            MainUIView mainView = (MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView);
            mainView.RefreshPackageIcon();
        }

        /// <summary>
        /// packageData is the player's purchase record for this type, or null when there is none.
        /// The steps run in order: resolve the shop item for the service nation, show its price,
        /// set the buy button, then build, order and hand over the reward rows.
        /// </summary>
        public void SetPopup(AttainmentPopupType popupType, creatures.Response.AchievePackage packageData)
        {
            _popupType = popupType;

            // Stays -1 for USA, for any nation not listed and for a type other than the two known
            // ones.
            int shopDataIndex = -1;

            if (_popupType == AttainmentPopupType.RankUpType)
            {
                switch(CreaturesConfig.serviceNation)
                {
                    case ServiceNations.KOR:
                        shopDataIndex = TableInitCost.GetKorGoogleGrownUpPackageNo(1);
                        break;
                    case ServiceNations.Global:
                        shopDataIndex = TableInitCost.GetGlobalGrownUpPackageNo(1);
                        break;
                    case ServiceNations.PG:
                    case ServiceNations.TWN:
                        shopDataIndex = TableInitCost.GetPgGrownUpPackageNo(1);
                        break;
                    case ServiceNations.MJ:
                        shopDataIndex = TableInitCost.GetMjGrownUpPackageNo(1);
                        break;
                    case ServiceNations.GODLIKE:
                        shopDataIndex = TableInitCost.GetGlGrownUpPackageNo(1);
                        break;
                    case ServiceNations.USA:
                        break;
                }
            }
            else if (_popupType == AttainmentPopupType.AdventureType)
            {
                switch (CreaturesConfig.serviceNation)
                {
                    case ServiceNations.USA:
                        break;
                    case ServiceNations.KOR:
                        shopDataIndex = TableInitCost.GetKorGoogleAdventurePackageNo(1);
                        break;
                    case ServiceNations.Global:
                        shopDataIndex = TableInitCost.GetGlobalAdventurePackageNo(1);
                        break;
                    case ServiceNations.PG:
                    case ServiceNations.TWN:
                        shopDataIndex = TableInitCost.GetPgAdventurePackageNo(1);
                        break;
                    case ServiceNations.MJ:
                        shopDataIndex = TableInitCost.GetMjAdventurePackageNo(1);
                        break;
                    case ServiceNations.GODLIKE:
                        shopDataIndex = TableInitCost.GetGlAdventurePackageNo(1);
                        break;
                }
            }

            // Without a shop item the method returns before touching any label, group or list, so
            // the popup keeps whatever a previous call displayed.
            if (shopDataIndex == -1)
            {
                return;
            }

            // The shop cost is mapped to a store tier name and the literal "Tier" is split off,
            // e.g. "Tier5" splits to ["5"] and gives tier 5, whose market price the purchase
            // manager returns; Convert.ToInt32 throws if what is left is not an integer.
            string priceTier = TableStoreInfo.GetPriceTier(TableShop.GetBuyCostAmount(shopDataIndex));
            string[] splitTier = priceTier.Split(new string[] { "Tier" }, System.StringSplitOptions.RemoveEmptyEntries);

            // If the split leaves nothing, the price label keeps its previous text.
            if (splitTier.Length > 0)
            {
                int changeValue = System.Convert.ToInt32(splitTier[0]);
                float price = GSingleton<PurchaseManager>.instance.GetMarketCurrencyPrice(changeValue);

                // Prices below 1 are printed with plain ToString, for example 0.99 as is; larger
                // prices go through GetNumberWithQ before being joined with the currency text and
                // a space.
                if (price < 1)
                {
                    _buyPrice.text = Util.Text.StringFormat(GSingleton<PurchaseManager>.instance.GetMarketCurrencyText()
                        , " "
                        , price.ToString());
                }
                else
                {
                    _buyPrice.text = Util.Text.StringFormat(GSingleton<PurchaseManager>.instance.GetMarketCurrencyText()
                        , " "
                        , GSingleton<PurchaseManager>.instance.GetNumberWithQ(price));
                }
            }

            // Any purchase record counts as already bought: the button is disabled and the price
            // just written is replaced by the localized BuyOut text.
            if (packageData == null)
            {
                _buyButton.isEnabled = true;
            }
            else
            {
                _buyButton.isEnabled = false;
                _buyPrice.text = Localization.Get("BuyOut");
            }

            List<AttainmentPackageSimpleData> infoList = new List<AttainmentPackageSimpleData>();

            List<AttainmentPackageSimpleData> rewardCompleteDataList = new List<AttainmentPackageSimpleData>();
            // Declared outside the row loops, so when packageData is null they stay false for
            // every row; with data they are set afresh for each row.
            bool isCompleted = false;
            bool isCleared = false;

            AttainmentPackageSimpleData temp = null;

            if (_popupType == AttainmentPackagePopup.AttainmentPopupType.RankUpType)
            {
                _rankUpGroup.SetActive(true);
                _adventureGroup.SetActive(false);

                _popupTitle.text = Localization.Get("Title_GrownUpPackage");
                _rankUpTitle.text = Localization.Get("Title_GrownUpPackage");
                _rankUpContent.text = Localization.Get("Cont_GrownUpPackageInfo");
                _popupTooltip.text = Localization.Get("Cont_PackageRewardInfo");

                for (int i = 0; i < _rankUpTableIndexList.Count; i++)
                {
                    if (packageData != null)
                    {
                        // A row counts as completed when its table number is in the server's
                        // received_rewards list.
                        if (packageData.received_rewards.Contains(_rankUpTableIndexList[i]))
                        {
                            isCompleted = true;
                        }
                        else
                        {
                            isCompleted = false;
                        }

                        // A row counts as cleared once achieve_value reaches its standard value;
                        // for example a standard of 20 against an achieve_value of 25 is cleared,
                        // against 19 it is not.
                        if (TableAchievePackage.GetPackageStandardValue(_rankUpTableIndexList[i]) <= packageData.achieve_value)
                        {
                            isCleared = true;
                        }
                        else
                        {
                            isCleared = false;
                        }
                    }

                    temp = new AttainmentPackageSimpleData(_popupType,
                        _rankUpTableIndexList[i],
                        TableAchievePackage.GetPackageStandardValue(_rankUpTableIndexList[i]),
                        isCompleted,
                        isCleared,
                        TableAchievePackage.GetPackageItemTypeList(_rankUpTableIndexList[i]),
                        TableAchievePackage.GetPackageItemValueList(_rankUpTableIndexList[i]),
                        TableAchievePackage.GetPackageItemIndexList(_rankUpTableIndexList[i]));

                    // Only rows that are both reached and already received are set aside to go
                    // last; reached rows not yet received and rows not yet reached go to the main
                    // list.
                    if (packageData != null)
                    {
                        if (temp._value <= packageData.achieve_value)
                        {
                            if (temp._isComplte)
                            {
                                rewardCompleteDataList.Add(temp);
                            }
                            else
                            {
                                infoList.Add(temp);
                            }
                        }
                        else
                        {
                            infoList.Add(temp);
                        }
                    }
                    else
                    {
                        infoList.Add(temp);
                    }
                }
            }
            else if (_popupType == AttainmentPackagePopup.AttainmentPopupType.AdventureType)
            {
                _rankUpGroup.SetActive(false);
                _adventureGroup.SetActive(true);

                _popupTitle.text = Localization.Get("Title_AdventurePackage");
                _adventureTitle.text = Localization.Get("Title_AdventurePackage");
                _adventureContent.text = Localization.Get("Cont_AdventurePackageInfo");
                _popupTooltip.text = Localization.Get("Cont_PackageRewardInfo");

                // Same row building as the rank-up branch, over the adventure table numbers.
                for (int i = 0; i < _adventureTableIndexList.Count; i++)
                {
                    if (packageData != null)
                    {
                        if (packageData.received_rewards.Contains(_adventureTableIndexList[i]))
                        {
                            isCompleted = true;
                        }
                        else
                        {
                            isCompleted = false;
                        }

                        if (TableAchievePackage.GetPackageStandardValue(_adventureTableIndexList[i]) <= packageData.achieve_value)
                        {
                            isCleared = true;
                        }
                        else
                        {
                            isCleared = false;
                        }
                    }

                    temp = new AttainmentPackageSimpleData(_popupType,
                        _adventureTableIndexList[i],
                        TableAchievePackage.GetPackageStandardValue(_adventureTableIndexList[i]),
                        isCompleted,
                        isCleared,
                        TableAchievePackage.GetPackageItemTypeList(_adventureTableIndexList[i]),
                        TableAchievePackage.GetPackageItemValueList(_adventureTableIndexList[i]),
                        TableAchievePackage.GetPackageItemIndexList(_adventureTableIndexList[i]));

                    if (packageData != null)
                    {
                        if (temp._value <= packageData.achieve_value)
                        {
                            if (temp._isComplte)
                            {
                                rewardCompleteDataList.Add(temp);
                            }
                            else
                            {
                                infoList.Add(temp);
                            }
                        }
                        else
                        {
                            infoList.Add(temp);
                        }
                    }
                    else
                    {
                        infoList.Add(temp);
                    }
                }
            }

            // Both lists are ordered by ascending standard value and the received rows are
            // appended at the end. Example: values 10, 20, 30 with achieve_value 25 and only row
            // 10 received give the order 20, 30, 10.
            infoList.Sort(new AttainmentPackageListSort());
            rewardCompleteDataList.Sort(new AttainmentPackageListSort());

            for(int i = 0; i < rewardCompleteDataList.Count; i++)
            {
                infoList.Add(rewardCompleteDataList[i]);
            }

            SetSimpleInfoGap(78, 1);
            SetDataListWithRefresh(ListPopupBase.ListPopupType.AttainmentPackageSimpleInfo, infoList);

            MainUIView mainView = (MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView);

            // The main view is only refreshed here if the lookup returned one.
            if (mainView != null)
            {
                mainView.RefreshSpecialBox();
            }
        }

        /// <summary>
        /// Sets the after-close callback to null and closes this popup, which also drops its new
        /// mark. It then opens the shop's package category and sets scrollMoveIndex to the package
        /// number for the shown type.
        /// </summary>
        private void BuyPackage()
        {
            SetCloseAfterFunc(null);
            ClosePopup();

            ShopPopup tempPopup = (ShopPopup)GetPopup(PopupUINo.ShopPopup);
            tempPopup.OpenPopup(ShopCategory.PackageShop, false);

            // Both stay -1 for nations not listed in the switch below, and scrollMoveIndex then
            // receives -1.
            int rankupPackage = -1;
            int adventurePackage = -1;

            switch (CreaturesConfig.serviceNation)
            {
                case ServiceNations.KOR:
                    rankupPackage = TableInitCost.GetKorGoogleGrownUpPackageNo(1);
                    adventurePackage = TableInitCost.GetKorGoogleAdventurePackageNo(1);
                    break;
                case ServiceNations.PG:
                    rankupPackage = TableInitCost.GetPgGrownUpPackageNo(1);
                    adventurePackage = TableInitCost.GetPgAdventurePackageNo(1);
                    break;
                case ServiceNations.MJ:
                    rankupPackage = TableInitCost.GetMjGrownUpPackageNo(1);
                    adventurePackage = TableInitCost.GetMjAdventurePackageNo(1);
                    break;
                case ServiceNations.GODLIKE:
                    rankupPackage = TableInitCost.GetGlGrownUpPackageNo(1);
                    adventurePackage = TableInitCost.GetGlAdventurePackageNo(1);
                    break;
            }

            if (_popupType == AttainmentPopupType.RankUpType)
            {
                tempPopup.scrollMoveIndex = rankupPackage;
            }
            else if (_popupType == AttainmentPopupType.AdventureType)
            {
                tempPopup.scrollMoveIndex = adventurePackage;
            }
        }

        /// <summary>
        /// Sends GET_ACHIEVE_PACKAGE with serial 1, and the reply is handled by
        /// ResponseAttainmentPackageData.
        /// </summary>
        private void RequestBuyPackage(creatures.Response msg)
        {
            creatures.Request request = new creatures.Request();
            request.serial = 1;

            SendGameServer(creatures.C2S_Command.GET_ACHIEVE_PACKAGE, request, ResponseAttainmentPackageData, false);
        }

        /// <summary>
        /// Replaces both stored package lists with the server's buy_package_info, split by
        /// package_type: 1 goes to the rank-up list and 2 to the adventure list, matching the
        /// numeric values of AttainmentPopupType; other types are dropped.
        /// </summary>
        private void ResponseAttainmentPackageData(creatures.Response msg)
        {
            GSingleton<StorageUser>.instance.rankupPackageDataList.Clear();
            GSingleton<StorageUser>.instance.adventurePackageDataList.Clear();

            for(int i = 0; i < msg.buy_package_info.Count; i++)
            {
                if(msg.buy_package_info[i].package_type == 1)
                {
                    GSingleton<StorageUser>.instance.rankupPackageDataList.Add(msg.buy_package_info[i]);
                }
                else if(msg.buy_package_info[i].package_type == 2)
                {
                    GSingleton<StorageUser>.instance.adventurePackageDataList.Add(msg.buy_package_info[i]);
                }
            }

            // The last stored entry of the shown type is taken as the current purchase; with no
            // entries packageData stays null and SetPopup shows the package as not bought.
            creatures.Response.AchievePackage packageData = null;

            if(_popupType == AttainmentPopupType.RankUpType)
            {
                if(GSingleton<StorageUser>.instance.rankupPackageDataList.Count > 0)
                {
                    packageData = GSingleton<StorageUser>.instance.rankupPackageDataList[GSingleton<StorageUser>.instance.rankupPackageDataList.Count - 1];
                }

                // The event mark for this type is switched off before redrawing.
                GSingleton<NewMarkInfo>.instance.SetActiveEvent(NM_CATEGORY.EVENT_PACKAGE_BUY_RANKUP, false);
            }
            else if(_popupType == AttainmentPopupType.AdventureType)
            {
                if (GSingleton<StorageUser>.instance.adventurePackageDataList.Count > 0)
                {
                    packageData = GSingleton<StorageUser>.instance.adventurePackageDataList[GSingleton<StorageUser>.instance.adventurePackageDataList.Count - 1];
                }

                GSingleton<NewMarkInfo>.instance.SetActiveEvent(NM_CATEGORY.EVENT_PACKAGE_BUY_ADVENT, false);
            }

            // Redraws with the fresh data, then refreshes the main view's package icon.
            SetPopup(_popupType, packageData);

            MainUIView mainView = (MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView);
            mainView.RefreshPackageIcon();

        }
    }

    /// <summary>
    /// Orders rows by ascending _value only; equal values compare as 0, and since List.Sort is not
    /// stable, rows sharing a value may come out in either order.
    /// </summary>
    class AttainmentPackageListSort : IComparer<AttainmentPackageSimpleData>
    {
        public int Compare(AttainmentPackageSimpleData x, AttainmentPackageSimpleData y)
        {
            if (x._value > y._value)
            {
                return 1;
            }
            else if(x._value < y._value)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }
}
