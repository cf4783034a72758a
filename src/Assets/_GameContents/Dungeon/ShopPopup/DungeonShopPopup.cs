/*
 * Lists the gem packages from the charge shop of the current service nation and leads a purchase
 * through a confirmation popup to PurchaseManager and back. SetListItem keeps only products whose
 * table item is Gem and binds each row either to a not-for-sale notice or to OnBuyItem. OnBuyItem
 * stores the row index in _selectedShopItem, and RunBuyItem and ReponseBuyItem later read that
 * index back from _simpleInfoList. If the list is rebuilt in between, they read whatever row then
 * sits at that index. m_bGambleDirectionBuyCheck decides whether closing returns to the dungeon
 * continue popup.
 */
using System;
using System.Collections.Generic;
using creatures;
using static Util;

namespace Creatures
{
    public class DungeonShopPopup : ListPopupBase
    {
        /// <summary>
        /// The integer keys GetPart uses to find the popup's children, starting at 1.
        /// </summary>
        private enum Parts
        {
            TitleLabel = 1,
            GemValue
        }

        private UILabel _gemValue;

        /// <summary>
        /// When true, closing and finishing a purchase do not reopen the continue popup, cancel
        /// does not return to this shop, and the top user info is refreshed after a purchase
        /// instead.
        /// </summary>
        public bool m_bGambleDirectionBuyCheck = false;
        /// <summary>
        /// Row index of the product last chosen in OnBuyItem; it stays -1 until a row is chosen.
        /// </summary>
        int _selectedShopItem = -1;
        /// <summary>
        /// Table numbers of the gem products listed, rebuilt on every SetListItem call.
        /// </summary>
        List<int> _currentItemNoList = new List<int>();

        public DungeonShopPopup()
        {

        }

        public override void OnInitialize()
        {
            // 팝업은 base.OnInitialize()를 먼저 타게 하자
            base.OnInitialize();
            SetSimpleInfoGap(160, 2);

            _gemValue = GetPart<UILabel>(Parts.GemValue);
        }

        public void GembleDirectionBuy(bool _check)
        {
            m_bGambleDirectionBuyCheck = _check;
        }

        public override void OpenPopup(bool isIndependent)
        {
            base.OpenPopup(isIndependent);

            // The gem count is refreshed on each opening, before the list is rebuilt.
            _gemValue.text = StorageUser.instance.gem.ToString();

            SetListItem();
        }

        public void SetListItem()
        {
            // TWN and PG both map to ChargePG; any other nation keeps None, and products are then
            // looked up under None.
            ShopCategory category         = ShopCategory.None;

            if (CreaturesConfig.serviceNation == ServiceNations.KOR)
            {
                category = ShopCategory.ChargeKorGoogle;
            }
            else if (CreaturesConfig.serviceNation == ServiceNations.Global)
            {
                category = ShopCategory.ChargeGlobal;
            }
            else if (CreaturesConfig.serviceNation == ServiceNations.TWN)
            {
                category = ShopCategory.ChargePG;
            }
            else if (CreaturesConfig.serviceNation == ServiceNations.PG)
            {
                category = ShopCategory.ChargePG;
            }

            List<int> productNoList       = TableShopMain.GetProductNoList((int)category);
            List<ShopItemDataSmall> shopItemList = new List<ShopItemDataSmall>();
            for (int ii = 0; ii < productNoList.Count; ++ii)
            {
                ShopItemDataSmall item = new ShopItemDataSmall(productNoList[ii]);
                TableShopData data     = TableShop.GetData(item._tableNo);
                // Only products that grant gems are listed, e.g. if products 101, 102 and 103
                // exist and only 102 grants Gem, one row is built.
                if (data.item != ItemType.Gem)
                {
                    continue;
                }
                shopItemList.Add(item);
            }


            _currentItemNoList.Clear();
            for (int ii = 0; ii < shopItemList.Count; ++ii)
            {
                _currentItemNoList.Add(shopItemList[ii]._tableNo);
            }

            SetDataListWithRefresh<ShopItemDataSmall>(ListPopupType.ShopItemSimpleInfo, shopItemList);

            for (int ii = 0; ii < _simpleInfoList.Count; ++ii)
            {
                SimpleInfoBase simpleInfo = _simpleInfoList[ii];

                ShopItemDataSmall item = (ShopItemDataSmall)simpleInfo.infoData;
                simpleInfo.name = item._tableNo.ToString();
                // Any sale type string that contains "NotSale" makes the row open the notice
                // instead of buying.
                bool isNotSale = TableShop.GetSaleType(item._tableNo).Contains("NotSale");
                if (isNotSale)
                {
                    simpleInfo.SetSimpleInfoFuncUnit(OnNotSalePopup);
                }
                else
                {
                    // OnBuyItem is bound by name; its single int parameter ends up holding the row
                    // index ii, which it uses to read the row back.
                    EventDelegate buyItemFunc = new EventDelegate(this, "OnBuyItem");
                    buyItemFunc.parameters[0].value = item;
                    buyItemFunc.parameters[0].value = ii;

                    simpleInfo.SetSimpleInfoFuncUnit(buyItemFunc);
                }
            }
            // 최초 구매 건 체크
            for (int ii = 0; ii < _simpleInfoList.Count; ++ii)
            {            
                ((ShopItemSimpleInfoSmall)_simpleInfoList[ii]).SetFirstPurchaseNumber(ii);
            }
        }


        public override void ClosePopup()
        {
            base.ClosePopup();

            // Closing returns to the dungeon continue popup unless the flag is set.
            if(!m_bGambleDirectionBuyCheck)
                GameHandler.dungeonUI.OpenContinuePopup();
        }

        public void OnNotSalePopup()
        {
            GlobalSystemPopup.OpenPopup(true);
            GlobalSystemPopup.SetPopup("Coming soon!", "Not for sale", true);
        }

        /// <summary>
        /// Sold-out rows return without a popup, but _selectedShopItem has already been updated.
        /// Otherwise the tooltip text gets either a red line about missing goods or the buy prompt.
        /// </summary>
        public void OnBuyItem(int order)
        {
            _selectedShopItem = order;
            ShopItemDataSmall item = (ShopItemDataSmall)_simpleInfoList[order].infoData;
            if (item._isSoldOut == true)
            {
                return;
            }

            string content = Util.Text.StringFormat(TableShop.GetProductToolTip(item._tableNo));
            ItemType type = TableShop.GetBuyCostType(item._tableNo);
            if (Util.GameContents.LackGoodsCheck(item._tableNo) == false)
            {
                string typeStr = TableShop.GetBuyCostType(item._tableNo).ToString();
                // For cost types other than Gem and Gold the line shows this raw key,
                // "kInsufficient" followed by the type name, without localizing it.
                string LocalizeKey = "kInsufficient" + typeStr;

                // 재화 부족하다면 키값으로 넣자
                if (type == ItemType.Gem)
                {
                    LocalizeKey = Localization.Get("Cont_NotEnoughGem");
                }
                else if (type == ItemType.Gold)
                {
                    LocalizeKey = Localization.Get("Cont_NotEnoughGold");
                }

                // "[ff0000]" is an NGUI colour tag that turns the following text red.
                string LackGoodsString = Util.Text.StringFormat("\n\n", "[ff0000]", LocalizeKey);
                content = Util.Text.StringFormat(content, LackGoodsString);
            }
            else
            {
                content = Util.Text.StringFormat(content, "\n\n", Localization.Get("Cont_BuyShopProduct"));
            }




            // For cash products, a row index found in first_purchase_index adds the first-purchase
            // line.
            if (type == ItemType.Cash)
            {
                for (int ii = 0; ii < StorageUser.instance.first_purchase_index.Count; ++ii)
                {
                    if (StorageUser.instance.first_purchase_index[ii] == order)
                    {
                        content = Util.Text.StringFormat(content, "\n\n", Localization.Get("Cont_BuyShopProductFirstTime"));
                        break;
                    }
                }
            }

            GlobalSystemPopup.OpenPopup(true);

            // Lacking goods with no linked shop gives an information popup without RunBuyItem. In
            // every other case, including lacking goods with a linked shop, confirming calls
            // RunBuyItem.
            if (Util.GameContents.LackGoodsCheck(item._tableNo) == false && TableShop.GetLinkedShop(item._tableNo) == ShopCategory.None)
            {
                GlobalSystemPopup.SetPopup(TableShop.GetProductName(item._tableNo), content);
            } else
            {
                GlobalSystemPopup.SetPopup(TableShop.GetProductName(item._tableNo), content, true);
                GlobalSystemPopup.SetConfirmationFunc(RunBuyItem);
            }

            if (!m_bGambleDirectionBuyCheck)
                GlobalSystemPopup.SetCancelFunc(GameHandler.dungeonUI.OpenDungeonShopPopup);
        }

        void OpenShop(int shopNo)
        {
            //상점 연결된게 없음.
            ShopCategory shopCategory = TableShop.GetLinkedShop(shopNo);
            // Only categories after None and up to ArtifactEvolutionMaterial in enum order open
            // the shop popup; any other value does nothing.
            if(shopCategory == ShopCategory.None || shopCategory > ShopCategory.ArtifactEvolutionMaterial) {
                return;
            }

            ShopPopup GPopup = (ShopPopup)PopupBase.GetPopup(PopupUINo.ShopPopup);
            GPopup.OpenPopup(shopCategory);
        }

        private void RunBuyItem()
        {
            ShopItemDataSmall item = (ShopItemDataSmall)_simpleInfoList[_selectedShopItem].infoData;
            // ReponseBuyItem handles the result. If ProductBuy returns false, the product's table
            // number is passed to OpenShop, which opens its linked shop if there is one.
            if (GSingleton<PurchaseManager>.instance.ProductBuy(item._tableNo, ReponseBuyItem, 0, _selectedShopItem) == false)
            {
                OpenShop(item._tableNo);
            }
        }

        private void ReponseBuyItem(Response msg)
        {
            ShopItemDataSmall item = (ShopItemDataSmall)_simpleInfoList[_selectedShopItem].infoData;
            TableShopData data = TableShop.GetData(item._tableNo);

            // One success popup is opened per reward entry, so zero rewards open none.
            for (int ii = 0; ii < msg.rewards.Count; ++ii)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_PurchasedItem", "Cont_PurchasedItem", false);
            }
            // The gem count is replaced with the server's value, not increased locally.
            StorageUser.instance.gem = msg.server_gem;
            _simpleInfoList[_selectedShopItem].RefreshSimpleInfo();
            GSingleton<NewMarkInfo>.instance.SetActiveEvent(NM_CATEGORY.EVENT_FIRST_PURCHASE, msg.is_first_purchase_event);
            _gemValue.text = StorageUser.instance.gem.ToString();
            // ClosePopup runs before the continue popup's gem value is updated, and it applies its
            // own flag check as well.
            ClosePopup();

            if(!m_bGambleDirectionBuyCheck)
            {
                GameHandler.dungeonUI.UpdateContinuePopupGemValue();
                GameHandler.dungeonUI.OpenContinuePopup();
            }
            else
            {
                ContentsViewBase._topUserInfo.RefreshData();
            }
        }
    }
}
