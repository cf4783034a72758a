/*
 * Lists special creature mix recipes, fixed or limited, and runs the purchase flow for one of
 * them. OpenFixed or OpenLimited fills the list and records the recipe type in _type. Each row's
 * buy button calls OnBuyItemFixed or OnBuyItemLimited with its row index, which checks materials,
 * limits and currency, stores the row in _orderIndex and opens a confirmation that calls BuyItem.
 * BuyItem sends the mix request, and ReponseBuyItem removes the materials, stores the new creature
 * and the server's gold and gem, and plays a reward direction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
    public class SpecialMixPopup : ListPopupBase
    {
        private enum Parts
        {
            Value_1 = 3,
            Value_2 = 4,
            BannerPos = 8,
        }

        private UILabel _value_1;
        private UILabel _value_2;

        private GameObject _bannerPos;
        private SpecialMixBannerSimpleInfo _bannerBackground;

        /// <summary>
        /// BuyItem and ReponseBuyItem read this to decide which row and data types the stored index
        /// refers to, so it has to match the list that was last opened.
        /// </summary>
        private MixRecipeType   _type           = MixRecipeType.FixedMix;

        /// <summary>
        /// Row of the recipe being bought, where -1 means none; BuyItem and ReponseBuyItem index
        /// _simpleInfoList with it.
        /// </summary>
        private int             _orderIndex     = -1;
        private bool            _isLimitedList  = false;

        public override void OnInitialize()
        {
            base.OnInitialize();

            _value_1 = this.GetPart<UILabel>(Parts.Value_1);
            _value_2 = this.GetPart<UILabel>(Parts.Value_2);

            _bannerPos = this.GetPart<GameObject>(Parts.BannerPos);

            // The banner prefab is created under the banner anchor, and its component is kept so
            // that SetBanner can fill it.
            GameObject simpleInfoObj = ResourceLoader.CreatePrefab("UI/SimpleInfo/SpecialMixBannerSimpleInfo.prefab", _bannerPos.transform);
            _bannerBackground = simpleInfoObj.GetComponent<SpecialMixBannerSimpleInfo>();
        }

        public void SetBanner(SpecialMixBannerSimpleData data)
        {
            _bannerBackground.SetSimpleInfo(data);
        }

        /// <summary>
        /// Shows the user's gold and gem with thousands separators and sets the first UISprite
        /// under each label to that currency's icon, so each label needs at least one UISprite
        /// child.
        /// </summary>
        private void SetText()
        {
            _value_1.gameObject.SetActive(true);
            _value_1.text = UI.AddThousandComma(GSingleton<StorageUser>.instance.gold);
            List<UISprite> value_1ImageList = UI.GetUIChildList<UISprite>(_value_1.gameObject);
            value_1ImageList[0].spriteName = Util.GameContents.GetItemTypeSpriteName(ItemType.Gold, -1);

            _value_2.gameObject.SetActive(true);
            _value_2.text = UI.AddThousandComma(GSingleton<StorageUser>.instance.gem);
            List<UISprite> value_2ImageList = UI.GetUIChildList<UISprite>(_value_2.gameObject);
            value_2ImageList[0].spriteName = Util.GameContents.GetItemTypeSpriteName(ItemType.Gem, -1);
        }

        public void OpenFixed(List<SpecialMixFixedSimpleData> fixedMixInfoList)
        {
            OpenPopup(true);
            _type = MixRecipeType.FixedMix;

            SetText();
            ClearAllDataList();

            // Fixed recipe rows are spaced at 244, while limited rows use 270.
            SetSimpleInfoGap(244, 1);

            SetDataListWithRefresh(ListPopupType.SpecialMixFixedSimpleInfo, fixedMixInfoList);

            for (int i = 0; i < _simpleInfoList.Count; i++)
            {
                SpecialMixFixedSimpleInfo simpleInfo = _simpleInfoList[i] as SpecialMixFixedSimpleInfo;
                SpecialMixFixedSimpleData data = simpleInfo.infoData as SpecialMixFixedSimpleData;

                // The delegate is bound by method name, so renaming OnBuyItemFixed breaks the
                // button; the row index i is what arrives as its order argument.
                EventDelegate ed = new EventDelegate(this, "OnBuyItemFixed");
                ed.parameters[0].value = data;
                ed.parameters[0].value = i;
                simpleInfo.SetSimpleInfoFuncUnit(ed);
            }
        }

        public void OpenLimited(List<SpecialMixLimitedSimpleData> limitedMixInfoList)
        {
            OpenPopup(true);
            _type = MixRecipeType.LimitedMix;

            SetText();
            ClearAllDataList();

            SetSimpleInfoGap(270, 1);

            SetDataListWithRefresh(ListPopupType.SpecialMixLimitedSimpleInfo, limitedMixInfoList);

            for (int i = 0; i < _simpleInfoList.Count; i++)
            {
                SpecialMixLimitedSimpleInfo simpleInfo = _simpleInfoList[i] as SpecialMixLimitedSimpleInfo;
                SpecialMixLimitedSimpleData data = simpleInfo.infoData as SpecialMixLimitedSimpleData;

                // Same binding as the fixed list, here to OnBuyItemLimited by name with the row
                // index.
                EventDelegate ed = new EventDelegate(this, "OnBuyItemLimited");
                ed.parameters[0].value = data;
                ed.parameters[0].value = i;
                simpleInfo.SetSimpleInfoFuncUnit(ed);
            }
        }

        public void OnBuyItemFixed(int order)
        {
            // Cleared first so that a failed material check below leaves no earlier selection for
            // BuyItem or ReponseBuyItem to act on.
            _orderIndex = -1;

            SpecialMixFixedSimpleInfo simpleInfo = _simpleInfoList[order] as SpecialMixFixedSimpleInfo;
            // A fixed recipe needs at least five material creatures picked for the row; with four
            // or fewer a caution opens and nothing is bought.
            if (simpleInfo.mixInvenId.Count < 5)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughCreatureForSpecialCreature", false);
                return;
            }

            _orderIndex = order;

            SpecialMixFixedSimpleData data = _simpleInfoList[order].infoData as SpecialMixFixedSimpleData;
            // When LackGoodsCheck returns false the cost cannot be paid. For gem or gold the
            // caution offers a shortcut to the matching shop, and any other cost type returns
            // without a popup.
            if (!Util.GameContents.LackGoodsCheck(data._shopIndex, 0))
            {
                ItemType type = TableShop.GetBuyCostType(data._shopIndex);

                switch (type)
                {
                    case ItemType.Gem:
                        GlobalSystemPopup.OpenPopup(true);
                        GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughGem", true);
                        GlobalSystemPopup.SetConfirmationFunc(OpenChargeShop);
                        break;
                    case ItemType.Gold:
                        GlobalSystemPopup.OpenPopup(true);
                        GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughGold", true);
                        GlobalSystemPopup.SetConfirmationFunc(OpenGoldShop);
                        break;
                }
                return;
            }

            int cost = TableShop.GetBuyCostAmount(data._shopIndex);
            // Confirmation goes through the large portrait popup, whose confirm button calls
            // BuyItem with the row saved in _orderIndex.
            PortraitPopup portraitPopup = GetPopup(PopupUINo.PortraitLargePopup) as PortraitPopup;
            portraitPopup.OpenPopup(true);
            portraitPopup.SetConfirmationFunc(BuyItem);
            portraitPopup.SetPopupLabel("Title_SpecialCreature", "SpecialCreatureWarning1", string.Empty, true);
            switch (TableShop.GetBuyCostType(data._shopIndex))
            {
                case ItemType.Gem:
                    portraitPopup.SetCostValue(cost, ItemType.Gem);
                    break;
                case ItemType.Gold:
                    portraitPopup.SetCostValue(cost, ItemType.Gold);
                    break;
            }

            // Shows each material creature in its own slot, numbered from 0 in list order.
            int count = 0;
            for (int i = 0; i < ((SpecialMixFixedSimpleInfo)_simpleInfoList[order]).mixInvenId.Count; i++)
            {
                portraitPopup.SetPortraitFromMyCreature(((SpecialMixFixedSimpleInfo)_simpleInfoList[order]).mixInvenId[i], count++);
            }
        }

        public void OnBuyItemLimited(int order)
        {
            _orderIndex = -1;

            SpecialMixLimitedSimpleData data = _simpleInfoList[order].infoData as SpecialMixLimitedSimpleData;
            // A limited recipe must be enabled and have stock left; a _remainCount of 0 stops the
            // purchase before the material and currency checks run.
            if (!data._mixRecipeEnabled || data._remainCount == 0)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "SpecialCreature_LimitReached", false);
                return;
            }

            SpecialMixLimitedSimpleInfo simpleInfo = _simpleInfoList[order] as SpecialMixLimitedSimpleInfo;
            if (simpleInfo.mixInvenId.Count < 5)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughCreatureForSpecialCreature", false);
                return;
            }

            if (!Util.GameContents.LackGoodsCheck(data._shopIndex, 0))
            {
                ItemType type = TableShop.GetBuyCostType(data._shopIndex);

                switch (type)
                {
                    case ItemType.Gem:
                        GlobalSystemPopup.OpenPopup(true);
                        GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughGem", true);
                        GlobalSystemPopup.SetConfirmationFunc(OpenChargeShop);
                        break;
                    case ItemType.Gold:
                        GlobalSystemPopup.OpenPopup(true);
                        GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughGold", true);
                        GlobalSystemPopup.SetConfirmationFunc(OpenGoldShop);
                        break;
                }
                return;
            }

            // Set only after every check has passed, so a refused purchase leaves _orderIndex at
            // -1.
            _orderIndex = order;

            int cost = TableShop.GetBuyCostAmount(data._shopIndex);

            // The message comes from a key for the cost type, with the cost amount and the result
            // creature's name as its arguments.
            GlobalSystemPopup.OpenPopup(true);
            switch (TableShop.GetBuyCostType(data._shopIndex))
            {
                case ItemType.Gem:
                    string msg1 = Util.Localize.GetLocalizeText("Cont_UseRubyAndAcquired", cost, data._mixResultName);
                    GlobalSystemPopup.SetPopup("Title_SpecialCreature", msg1, true);
                    break;
                case ItemType.Gold:
                    string msg2 = Util.Localize.GetLocalizeText("Cont_UseGoldAndAcquired", cost, data._mixResultName);
                    GlobalSystemPopup.SetPopup("Title_SpecialCreature", msg2, true);
                    break;
            }
            GlobalSystemPopup.SetConfirmationFunc(BuyItem);
        }

        /// <summary>
        /// Called only as a confirmation callback, after OnBuyItemFixed or OnBuyItemLimited has
        /// stored a row. It sends the recipe's shop index, the chosen material inventory ids and
        /// the recipe _no, with ReponseBuyItem as the callback. When SpecialMixCreature returns
        /// false, the user is sent to the shop linked to that shop index.
        /// </summary>
        private void BuyItem()
        {
            if (_type == MixRecipeType.FixedMix)
            {
                SpecialMixFixedSimpleData data = _simpleInfoList[_orderIndex].infoData as SpecialMixFixedSimpleData;

                if (!GSingleton<PurchaseManager>.instance.SpecialMixCreature(data._shopIndex, ((SpecialMixFixedSimpleInfo)_simpleInfoList[_orderIndex]).mixInvenId, data._no, ReponseBuyItem))
                {
                    OpenShop(data._shopIndex);
                }
            }
            else
            {
                SpecialMixLimitedSimpleData data = _simpleInfoList[_orderIndex].infoData as SpecialMixLimitedSimpleData;

                if (!GSingleton<PurchaseManager>.instance.SpecialMixCreature(data._shopIndex, ((SpecialMixLimitedSimpleInfo)_simpleInfoList[_orderIndex]).mixInvenId, data._no, ReponseBuyItem))
                {
                    OpenShop(data._shopIndex);
                }
            }
        }

        private void ReponseBuyItem(creatures.Response msg)
        {
            // A non-zero error code is shown as the popup text by its number, and inventory and
            // currency stay untouched.
            if (msg.error_code != 0)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", msg.error_code.ToString(), false);
                return;
            }

            // With no selected row there are no materials to remove, so the reply is ignored.
            if (_orderIndex < 0)
            {
                return;
            }

            if (_type == MixRecipeType.FixedMix)
            {
                SpecialMixFixedSimpleInfo data = _simpleInfoList[_orderIndex] as SpecialMixFixedSimpleInfo;
                // Materials are removed locally by inventory id, using the row still stored in
                // _orderIndex, so this has to happen before _orderIndex is reset below.
                foreach (int invenId in data.mixInvenId)
                {
                    GSingleton<StorageUser>.instance.InvenCreatureAsRemove(invenId);
                }

            }
            else
            {
                SpecialMixLimitedSimpleInfo data = _simpleInfoList[_orderIndex] as SpecialMixLimitedSimpleInfo;
                foreach (int invenId in data.mixInvenId)
                {
                    GSingleton<StorageUser>.instance.InvenCreatureAsRemove(invenId);
                }
            }

            // Only the first reward is added to local storage as a creature, so the reply must
            // hold at least one reward.
            GSingleton<StorageUser>.instance.AddCreature(msg.rewards[0].creature.creature_id,
                msg.rewards[0].creature.creature_data_id,
                msg.rewards[0].creature.level,
                msg.rewards[0].creature.exp,
                msg.rewards[0].creature.skill_level,
                msg.rewards[0].creature.plus_level,
                msg.rewards[0].creature.plus_bonus_rate,
                false,
                msg.rewards[0].creature.transcendence_level,
                msg.rewards[0].creature.transcendence_exp);

            // Gold and gem are overwritten with the server's totals instead of being adjusted
            // locally, and then the top bar redraws both.
            GSingleton<StorageUser>.instance.gold = msg.server_gold;
            GSingleton<StorageUser>.instance.gem = msg.server_gem;
            ContentsViewBase._topUserInfo.RefreshData(new ItemType[] { ItemType.Gold, ItemType.Gem });

            _orderIndex = -1;

            GachaTicketDirectionPopup directionPopup = GetPopup(PopupUINo.GachaTicketDirectionPopup) as GachaTicketDirectionPopup;
            directionPopup.OpenDirection(msg.rewards, true);

            // The main view's OpenSpecialMixViewRefresh runs once the direction popup closes.
            MainUIView mainUIView = ContentsViewBase.GetView(ViewNo.MainUIView) as MainUIView;
            directionPopup.SetCloseAfterFunc(mainUIView.OpenSpecialMixViewRefresh);
        }

        private void OpenShop(int shopNo)
        {
            ShopCategory shopType = TableShop.GetLinkedShop(shopNo);

            // GoldShop always opens. Any other category opens only if it is not None and its
            // numeric value is at most 6, so a category valued 7 returns without closing this
            // popup.
            if (shopType != ShopCategory.GoldShop
                && (shopType == ShopCategory.None || (int)shopType > 6))
            {
                return;
            }

            ShopPopup shopPopup = GetPopup(PopupUINo.ShopPopup) as ShopPopup;
            shopPopup.OpenPopup(shopType, false);
            ClosePopup();
        }

        /// <summary>
        /// Both shop shortcuts open the shop first and then close this popup.
        /// </summary>
        private void OpenChargeShop()
        {
            ShopPopup shopPopup = GetPopup(PopupUINo.ShopPopup) as ShopPopup;
            shopPopup.OpenPopup(ShopCategory.Charge);

            ClosePopup();
        }

        private void OpenGoldShop()
        {
            ShopPopup shopPopup = GetPopup(PopupUINo.ShopPopup) as ShopPopup;
            shopPopup.OpenPopup(ShopCategory.GoldShop);

            this.ClosePopup();
        }
    }
}
