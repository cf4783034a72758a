/*
 * Renders one shop product row and its question-button popups, driven by a ShopItemData record and
 * the TableShop row for its _tableNo. OnInitialize caches the UI parts once, and OnSetSimpleInfo
 * then fills badges, price, currency icon, product image, bonus labels, countdown text and a
 * creature or item portrait. SetFirstPurchaseNumber runs after data is set and repeats the
 * first-purchase badge check and the bonus-percent check with the new number. The two timer
 * coroutines and the guild purchase-count text share the _leftTime label. ShopItemDataSmall is a
 * lighter record holding a table number, sold-out flag and optional expiry time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Creatures;
using UnityEngine;

namespace Creatures
{
    /// <summary>
    /// A row can be shown again with different data, so each branch of OnSetSimpleInfo turns its
    /// own parts on or off explicitly instead of relying on their earlier state.
    /// </summary>
    public class ShopItemSimpleInfo : SimpleInfoBase
    {
        //파츠변수 시작
        UISprite _backgroundImg;
        UILabel _firstTitle;
        UILabel _price;
        UILabel _currency;
        UISprite _exchangeIcon;
        UISprite _itemIcon;
        UILabel _bonus;
        UISprite _soldout;
        UILabel _leftTime;
        IconPortrait _creaturePortrait;
        ItemPortrait _itemPortrait;
        UIButton _questionButton;
        GameObject _best_Icon;
        GameObject _first_Icon;
        UILabel _bonus2_Icon;
        UILabel _vipLabel;
        GameObject _RetentionGemSoldOut;

        /// <summary>
        /// Index passed to the creature or item info popup, or the shop table number for special
        /// boxes; -1 until a product of one of those types has been set, and the open handlers
        /// return while it is -1.
        /// </summary>
        int _tableIndex = -1;
        /// <summary>
        /// Goods number compared against the user's first_purchase_index list; stays -1 until
        /// SetFirstPurchaseNumber is called, so the check in OnSetSimpleInfo uses -1 before then.
        /// </summary>
        int _first_purchase_number = -1;

        /// <summary>
        /// Copy of the special box rewards kept so OpenSpecialBoxInfo can list them when the button
        /// is pressed later.
        /// </summary>
        List<creatures.Response.EventReward> _rewardList = new List<creatures.Response.EventReward>();

        /// <summary>
        /// The item icon's atlas as it was at initialization, used to restore the icon after a
        /// gacha ticket product swapped it to another atlas.
        /// </summary>
        UIAtlas _baseAtlasItemIcon;

        /// <summary>
        /// Returns the base class's shared _current cast to this type; the cast throws if _current
        /// holds a different SimpleInfoBase subclass.
        /// </summary>
        public static ShopItemSimpleInfo current
        {
            get { return (ShopItemSimpleInfo)_current; }
        }

        /// <summary>
        /// Part identifiers passed to GetPart; the numbers are not contiguous, so each value must
        /// match the id the part is registered under.
        /// </summary>
        enum Parts
        {
            Background = 0,
            FirstTitle = 1,
            Price = 2,
            Currency = 3,
            ExchangeIcon = 4,
            ItemIcon = 5,
            Bonus = 10,
            SoldOut = 11,
            LeftTime = 12,
            QuestionButton = 13,
            BestIcon = 15,
            FirstIcon = 16,
            Bonus02 = 17,
            VipLabel = 18,
            RetentionGemSoldOut = 19
        }

        /// <summary>
        /// Looks up every UI part once; the later methods use these fields without null checks, so
        /// each part must exist.
        /// </summary>
        protected override void OnInitialize()
        {
            _backgroundImg = GetPart<UISprite>((Enum)Parts.Background);
            _firstTitle = GetPart<UILabel>((Enum)Parts.FirstTitle);
            _price = GetPart<UILabel>((Enum)Parts.Price);
            _currency = GetPart<UILabel>((Enum)Parts.Currency);
            _exchangeIcon = GetPart<UISprite>((Enum)Parts.ExchangeIcon);
            _itemIcon = GetPart<UISprite>((Enum)Parts.ItemIcon);
            _bonus = GetPart<UILabel>((Enum)Parts.Bonus);
            _soldout = GetPart<UISprite>((Enum)Parts.SoldOut);
            _leftTime = GetPart<UILabel>((Enum)Parts.LeftTime);
            _questionButton = GetPart<UIButton>((Enum)Parts.QuestionButton);
            _best_Icon = GetPart<GameObject>((Enum)Parts.BestIcon);
            _first_Icon = GetPart<GameObject>((Enum)Parts.FirstIcon);
            _bonus2_Icon = GetPart<UILabel>((Enum)Parts.Bonus02);
            _vipLabel = GetPart<UILabel>((Enum)Parts.VipLabel);
            _RetentionGemSoldOut = GetPart<GameObject>((Enum)Parts.RetentionGemSoldOut);
            // Cached here before any data is applied, while the icon still has its base atlas.
            _baseAtlasItemIcon = _itemIcon.atlas;
        }
        /// <summary>
        /// Forwards the callback to the base class and to whichever portrait already exists; a
        /// portrait created later in OnSetSimpleInfo does not get it from this call.
        /// </summary>
        public override void SetSimpleInfoFuncUnit(EventDelegate del)
        {
            base.SetSimpleInfoFuncUnit(del);

            if (null != _creaturePortrait)
            {
                _creaturePortrait.SetSlotCallFunc(del);
            }

            if (null != _itemPortrait)
            {
                _itemPortrait.SetSlotCallFunc(del);
            }
        }

        /// <summary>
        /// Same as the EventDelegate overload, but wraps the plain callback in a new EventDelegate
        /// for each portrait.
        /// </summary>
        public override void SetSimpleInfoFuncUnit(EventDelegate.Callback func)
        {
            base.SetSimpleInfoFuncUnit(func);

            if (null != _creaturePortrait)
            {
                _creaturePortrait.SetSlotCallFunc(new EventDelegate(func));
            }

            if (null != _itemPortrait)
            {
                _itemPortrait.SetSlotCallFunc(new EventDelegate(func));
            }
        }

        /// <summary>
        /// Once a second, computes the purchase bonus time left from the user's stored bonus
        /// duration and the stored time it was recorded, and writes it to _leftTime.
        /// </summary>
        public IEnumerator UpdateBonus02LeftTime()
        {
            WaitForSeconds waitTime = new WaitForSeconds(1f);
            while (true)
            {
                DateTime endTime = DateTime.Now;
                // Ticks are 100-nanosecond units, so multiplying by 10e-8 (1e-7) gives elapsed
                // seconds since the recorded time.
                long time = (long)((endTime - GSingleton<StorageUser>.instance.purchase_bonus_end_data_time).Ticks * 10e-8f);
                // Seconds still left: for example a stored duration of 7200 with 1800 elapsed
                // gives 5400, which becomes a span of 1 hour 30 minutes.
                long value_time = GSingleton<StorageUser>.instance.purchase_bonus_end_date - time;

                // Turns the seconds into a TimeSpan by offsetting from now and subtracting now
                // again; the two reads of DateTime.Now can differ slightly.
                DateTime _time = DateTime.Now.AddSeconds(value_time);
                TimeSpan span = _time - DateTime.Now;

                // Shows the largest nonzero unit only: 2 days 5 hours shows 2 days, 3 hours 20
                // minutes shows 3 hours, and 45 minutes shows 45 minutes.
                if (span.Days >= 1)
                {
                    _leftTime.text = Util.Localize.GetLocalizeText("DaysLeft", new object[] { span.Days });
                }
                //1 시간이상 남았을때
                else if (span.Hours >= 1)
                {
                    _leftTime.text = Util.Localize.GetLocalizeText("HoursLeft", new object[] { span.Hours });
                }
                else
                {
                    _leftTime.text = Util.Localize.GetLocalizeText("MinsLeft", new object[] { span.Minutes });
                }

                // The loop ends when the span's minute component is negative, for example a span
                // of minus 1 minute 10 seconds has Minutes of -1.
                if (0 > span.Minutes)
                {
                    break;
                }

                yield return waitTime;
            }
            yield return null;
        }
        /// <summary>
        /// Counts down to the expiry time of the time-limited product in infoData, refreshing
        /// _leftTime every half second with the same days, hours or minutes choice as the bonus
        /// timer.
        /// </summary>
        public IEnumerator UpdateLeftTime()
        {
            WaitForSeconds waitTime = new WaitForSeconds(0.5f);
            // Cast once before the loop, so the coroutine keeps the record that was set when it
            // started.
            ShopItemData shopItemData = (ShopItemData)infoData;

            while (true)
            {
                // Negative once the expiry time has passed; the exit check below reads only the
                // minutes component.
                TimeSpan span = shopItemData._time - DateTime.Now;
                //하루이상아 남았을때
                if (span.Days >= 1)
                {
                    _leftTime.text = Util.Localize.GetLocalizeText("DaysLeft", new object[] { span.Days });
                }
                //1 시간이상 남았을때
                else if (span.Hours >= 1)
                {
                    _leftTime.text = Util.Localize.GetLocalizeText("HoursLeft", new object[] { span.Hours });
                }
                else
                {
                    _leftTime.text = Util.Localize.GetLocalizeText("MinsLeft", new object[] { span.Minutes });
                }

                if (0 > span.Minutes)
                {
                    break;
                }

                yield return waitTime;
            }
            yield return null;
        }

        /// <summary>
        /// Applies one product: badge, price and currency, image, bonus text, countdown or purchase
        /// count, info button and portrait, VIP label and retention-gem notice, in that order.
        /// </summary>
        protected override void OnSetSimpleInfo(DataStructBase data)
        {
            ShopItemData shopItemData = (ShopItemData)data;
            // All display text, images, costs and the product kind come from the shop table row,
            // while sold-out state, event price and timers come from the data record.
            TableShopData tableShopData = TableShop.GetData(shopItemData._tableNo);

            // 상품 배지 보여줌 체크
            switch (tableShopData.productBadgeShow)
            {
                case ProductBadgeType.None:
                    _best_Icon.SetActive(false);
                    _first_Icon.SetActive(false);
                    break;
                case ProductBadgeType.Recommand:
                    _best_Icon.SetActive(true);
                    _first_Icon.SetActive(false);
                    break;
                // The first-purchase badge is hidden only when the stored goods number is in the
                // user's first_purchase_index list; with an empty list it is always shown.
                case ProductBadgeType.First:
                    _best_Icon.SetActive(false);
                    //서버에서 first_purchase_index를 받았을때만 false로 설정 한다. 
                    //first_popup_number의 경우 동일할 경우 false로 설정 한다. 
                    if (GSingleton<StorageUser>.instance.first_purchase_index.Count > 0)
                    {
                        // Linear scan stopping at the first match.
                        bool isShow = true;
                        for (int i = 0; i < GSingleton<StorageUser>.instance.first_purchase_index.Count; ++i)
                        {
                            if (GSingleton<StorageUser>.instance.first_purchase_index[i] == _first_purchase_number)
                            {
                                isShow = false;
                                break;
                            }
                        }
                        _first_Icon.SetActive(isShow);
                    }
                    else
                    {
                        _first_Icon.SetActive(true);
                    }
                    break;
                case ProductBadgeType.TimeLimit:
                    _best_Icon.SetActive(false);
                    _first_Icon.SetActive(false);
                    break;
            }
            // Text and images are set for every product type; later steps decide which optional
            // parts are visible.
            _backgroundImg.spriteName = tableShopData.productBackGround;
            _firstTitle.text = tableShopData.productName;
            // The currency icon and question button are reset here so branches below can hide or
            // enable them for this product only.
            _exchangeIcon.gameObject.SetActive(true);
            _questionButton.gameObject.SetActive(false);
            _questionButton.onClick.Clear();
            // A positive event price replaces the table cost; zero or less falls back to
            // buyCostAmount.
            if (shopItemData._eventPrice > 0)
            {
                _price.text = UI.AddThousandComma(shopItemData._eventPrice);
            }
            else
            {
                _price.text = UI.AddThousandComma(tableShopData.buyCostAmount);
            }

            // Chooses the cost icon by currency type; GuildGold reuses the gold icon.
            if (tableShopData.buyCostType == ItemType.Gem)
            {
                _exchangeIcon.spriteName = "icon_gem";
            }
            else if (tableShopData.buyCostType == ItemType.Gold)
            {
                _exchangeIcon.spriteName = "icon_gold";
            }
            else if (tableShopData.buyCostType == ItemType.GuildGold)
            {
                _exchangeIcon.spriteName = "icon_gold";
            }
            else if (tableShopData.buyCostType == ItemType.Gp)
            {
                _exchangeIcon.spriteName = "icon_gp";
            }
            else if (tableShopData.buyCostType == ItemType.Cp)
            {
                _exchangeIcon.spriteName = "icon_cp";
            }
            else if (tableShopData.buyCostType == ItemType.SweepTicket)
            {
                _exchangeIcon.spriteName = "icon_sweepticket";
            }
            else if (tableShopData.buyCostType == ItemType.Token)
            {
                _exchangeIcon.spriteName = "icon_token";
            }
            else if (tableShopData.buyCostType == ItemType.DC)
            {
                _exchangeIcon.spriteName = "icon_crystal";
            }
            else if (tableShopData.buyCostType == ItemType.AD)
            {
                _exchangeIcon.spriteName = "icon_ad";
            }
            else if (tableShopData.buyCostType == ItemType.RP)
            {
                _exchangeIcon.spriteName = "icon_rp";
            }
            else if (tableShopData.buyCostType == ItemType.Cash)
            {
                // Cash products show a store price instead of the table amount, looked up through
                // a tier string for the table cost.
                string idx = TableStoreInfo.GetPriceTier(tableShopData.buyCostAmount);
                string[] sub = new string[] { "Tier" };
                // Splitting on "Tier" and dropping empty pieces, a tier string such as "Tier5"
                // leaves "5" as the first piece; Convert.ToInt32 throws if that piece is not
                // numeric.
                string[] splitidx = idx.Split(sub, StringSplitOptions.RemoveEmptyEntries);
                if (splitidx.Length > 0)
                {
                    // Only when a piece exists are the price and currency text replaced and the
                    // icon hidden; otherwise the table price and the icon stay.
                    int tier = Convert.ToInt32(splitidx[0]);

                    float curPrice = GSingleton<PurchaseManager>.instance.GetMarketCurrencyPrice(tier);
                    // Prices below 1 are printed with plain ToString, others through
                    // GetNumberWithQ.
                    if (curPrice < 1)
                    {
                        _price.text = curPrice.ToString();
                    }
                    else
                    {
                        _price.text = GSingleton<PurchaseManager>.instance.GetNumberWithQ(curPrice);
                    }

                    _currency.text = GSingleton<PurchaseManager>.instance.GetMarketCurrencyText();
                    _exchangeIcon.gameObject.SetActive(false);
                }
            }
            else
            {
                // Any cost type not listed above shows the price without an icon.
                _exchangeIcon.gameObject.SetActive(false);
            }


            // Ticket products draw their image from a different atlas at a fixed 60 by 60 size.
            if (tableShopData.item == ItemType.GachaTicket || tableShopData.item == ItemType.ItemGachaTicket)
            {
                Util.ATLAS.ChangeAtlasWithSprite(_itemIcon, "UI/UIGrayscaleAtlas", "Launched_IconAtlas", tableShopData.productImage);
                _itemIcon.width = 60;
                _itemIcon.height = 60;
            }
            else
            {
                // Restores the atlas cached in OnInitialize, so a row that earlier showed a ticket
                // does not keep the ticket atlas.
                _itemIcon.atlas = _baseAtlasItemIcon;
                _itemIcon.spriteName = tableShopData.productImage;
            }


            // The bonus label is hidden first and shown only when the table has a bonus value.
            _bonus.gameObject.SetActive(false);

            // A value of exactly one space means no bonus; any other string, including an empty
            // one, is shown with a leading plus sign.
            if (" " != tableShopData.productBonusValue)
            {
                _bonus.text = Util.Text.StringFormat(new string[] { "+", tableShopData.productBonusValue });
                _bonus.gameObject.SetActive(true);
            }

            // The sold-out mark follows the data flag for every product type.
            _soldout.gameObject.SetActive(shopItemData._isSoldOut);

            // Time-limited products show a countdown, guild products with a count of zero or more
            // show remaining purchases, and others hide the label.
            if (shopItemData._isTimeLimitItem)
            {
                _leftTime.gameObject.SetActive(true);
                ShopItemData infoShopItemData = (ShopItemData)infoData;
                // Unity cannot start a coroutine on an inactive object, so the countdown starts
                // only when this row is active and the record is not marked _isPopUpOut.
                if (false == infoShopItemData._isPopUpOut &&
                    true == gameObject.activeSelf)
                {
                    StartCoroutine(UpdateLeftTime());
                }
            }
            else if (shopItemData._guildMasterCount > -1)
            {
                // Shows the remaining purchase count through the RemaininigBuyTimes format string.
                _leftTime.gameObject.SetActive(true);

                _leftTime.text = string.Format(Localization.Get("RemaininigBuyTimes"), shopItemData._guildMasterCount);
            }
            else
            {
                _leftTime.gameObject.SetActive(false);
            }

            // Purchase bonus percent applies only to gem and retention gem products whose
            // first-purchase badge is hidden.
            _bonus2_Icon.gameObject.SetActive(false);
            // Reads the badge state set by the switch at the top, so that switch must run first.
            if (false == _first_Icon.activeSelf)
            {
                if (tableShopData.item == ItemType.Gem ||
                    tableShopData.item == ItemType.RetentionGem)
                {
                    if (GSingleton<StorageUser>.instance.purchase_bonus_percent > 0)
                    {
                        _bonus2_Icon.gameObject.SetActive(true);
                        _bonus2_Icon.text = GSingleton<StorageUser>.instance.purchase_bonus_percent + "%";
                        _leftTime.gameObject.SetActive(true);

                        // This countdown writes to the same _leftTime label used by the time-limit
                        // and guild texts above.
                        StartCoroutine(UpdateBonus02LeftTime());
                    }
                }
            }

            // 크리처 인 경우
            if (tableShopData.item == ItemType.Creature)
            {
                // The question button opens the creature info popup for this product's item index.
                _questionButton.gameObject.SetActive(true);
                EventDelegate.Add(_questionButton.onClick, new EventDelegate.Callback(OpenCreaturePopup));
                _tableIndex = tableShopData.itemIndex;

                // Clears the item portrait objects under the icon part before a creature portrait
                // is shown in the same place.
                if (null != _itemPortrait)
                {
                    UI.RemoveAllChildObject(GetPart<Transform>((Enum)ShopItemSimpleInfo.Parts.ItemIcon));
                    _itemPortrait = null;
                }

                // Sold-out creatures get no info button and an emptied, hidden portrait.
                if (shopItemData._isSoldOut)
                {
                    _questionButton.onClick.Clear();
                    _questionButton.gameObject.SetActive(false);
                    if (null != _creaturePortrait)
                    {
                        _creaturePortrait.SetPortrait(null);
                        _creaturePortrait.gameObject.SetActive(false);
                    }
                }
                else if (tableShopData.itemIndex > 0)
                {
                    // The portrait is created once under the icon part and reused on later calls.
                    if (null == _creaturePortrait)
                    {
                        Transform parent = GetPart<Transform>((Enum)ShopItemSimpleInfo.Parts.ItemIcon);
                        _creaturePortrait = ResourceLoader.CreatePrefab("UI/", "Portrait.prefab", parent).GetComponent<IconPortrait>();
                        // The collider is turned off so the portrait itself does not take touches.
                        _creaturePortrait.collider.enabled = false;
                    }
                    // Scale is set on every call, since the z value given is 0.
                    _creaturePortrait.transform.localScale = new Vector3(0.8f, 0.8f);
                    _creaturePortrait.SetPortraitFromTableIndex(tableShopData.itemIndex, -1);
                }
            }
            else if (tableShopData.item == ItemType.CreatureItem)
            {
                // Mirror of the creature branch for creature items: item info popup, item
                // portrait, and the creature portrait removed instead.
                _questionButton.gameObject.SetActive(true);
                EventDelegate.Add(_questionButton.onClick, new EventDelegate.Callback(OpenItemPopup));
                _tableIndex = tableShopData.itemIndex;
                // Clears creature portrait objects when this row now shows an item.
                if (null != _creaturePortrait)
                {
                    UI.RemoveAllChildObject(GetPart<Transform>((Enum)ShopItemSimpleInfo.Parts.ItemIcon));
                    _creaturePortrait = null;
                }

                // Sold-out items hide the info button and empty the item portrait if one exists.
                if (shopItemData._isSoldOut)
                {
                    _questionButton.onClick.Clear();
                    _questionButton.gameObject.SetActive(false);
                    if (null != _itemPortrait)
                    {
                        _itemPortrait.SetItemPortrait(null);
                        _itemPortrait.gameObject.SetActive(false);
                    }
                }
                else if (tableShopData.itemIndex > 0)
                {
                    // Created once under the icon part and reused, with its collider turned off
                    // like the creature portrait.
                    if (null == _itemPortrait)
                    {
                        Transform parent = GetPart<Transform>((Enum)ShopItemSimpleInfo.Parts.ItemIcon);
                        _itemPortrait = ResourceLoader.CreatePrefab("UI/", "ItemPortrait.prefab", parent).GetComponent<ItemPortrait>();
                        _itemPortrait.collider.enabled = false;
                    }
                    _itemPortrait.transform.localScale = new Vector3(0.8f, 0.8f);
                    _itemPortrait.SetPortraitFromTableIndex(tableShopData.itemIndex, -1, 0, 0, 0, 0);
                }
            }
            else if (tableShopData.item == ItemType.SpecialBox)
            {
                // Special boxes open a reward list popup instead of a portrait.
                _questionButton.gameObject.SetActive(true);
                EventDelegate.Add(_questionButton.onClick, new EventDelegate.Callback(OpenSpecialBoxInfo));
                // Here the shop table number is stored, because the popup reads the product name
                // and tooltip from TableShop by it.
                _tableIndex = shopItemData._tableNo;
                _rewardList.Clear();
                _rewardList.AddRange(shopItemData._rewardList);
            }

            // The VIP label and retention-gem notice are set for every product type.
            if (shopItemData._isVip)
            {
                _vipLabel.gameObject.SetActive(true);
            }
            else
            {
                _vipLabel.gameObject.SetActive(false);
            }

            // Shows the retention gem notice with the stored day plus one, for example a
            // _retentionGemDay of 2 shows 3.
            if (shopItemData._isRetentionGemSoldOut)
            {
                _RetentionGemSoldOut.SetActive(true);
                // Writes into the first UILabel found under the notice object, so that object must
                // contain one.
                UI.GetUIChildList<UILabel>(_RetentionGemSoldOut)[0].text = Util.Localize.GetLocalizeText("PurchagableRetentionGemInfo", new object[] { shopItemData._retentionGemDay + 1 });
            }
            else
            {
                _RetentionGemSoldOut.SetActive(false);
            }
        }

        /// <summary>
        /// Builds a creature record from the stored table index with level-style values of 1 and
        /// zeros, and opens it in the creature book layout.
        /// </summary>
        private void OpenCreaturePopup()
        {
            // -1 means no creature or item product has been set on this row yet.
            if (_tableIndex == -1)
                return;

            // The -1 first argument marks a record built only for display, not an owned creature.
            CreatureData creatureData = new CreatureData(-1, _tableIndex, 1, 1, 0, 0, 0, false, 0, 0, 0, 0, 0, 0, 0, 0);
            CreaturePopup popup = (CreaturePopup)PopupBase.GetPopup(PopupUINo.CreaturePopup);
            popup.OpenPopup(creatureData, CreaturePopupStyle.LAYOUT_CREATUREBOOK);
        }

        /// <summary>
        /// Same as OpenCreaturePopup, but opens the item popup with an item record for the stored
        /// table index.
        /// </summary>
        private void OpenItemPopup()
        {
            if (_tableIndex == -1)
                return;

            ItemData itemData = new ItemData(-1, _tableIndex, 1, 0, 0, 0, 0, false);
            ItemPopup popup = (ItemPopup)PopupBase.GetPopup(PopupUINo.ItemPopup);
            popup.OpenPopup(itemData, true, ItemPopupStyle.INFO, ITEMPOPUP_SIMPLEINFO_TYPE.INFO);
        }

        /// <summary>
        /// Opens the large portrait popup with the special box's name, tooltip and one slot per
        /// stored reward.
        /// </summary>
        private void OpenSpecialBoxInfo()
        {
            // Nothing opens when the box has no rewards.
            if (_rewardList.Count == 0)
                return;

            PortraitPopup popup = (PortraitPopup)PopupBase.GetPopup(PopupUINo.PortraitLargePopup);

            popup.OpenPopup(true);

            popup.SetPopupLabel(TableShop.GetProductName(_tableIndex), TableShop.GetProductToolTip(_tableIndex), string.Empty, false);

            // Slot positions follow the reward order, so reward i goes into slot i.
            for (int i = 0; i < _rewardList.Count; i++)
            {
                // Creatures and creature items get table portraits; any other reward type is shown
                // as a sprite with its value.
                switch ((ItemType)_rewardList[i].item_type)
                {
                    case ItemType.Creature:
                        popup.SetPortraitFromTable(_rewardList[i].item_value, i, false);
                        break;

                    case ItemType.CreatureItem:
                        popup.SetPortraitFromTableItem(_rewardList[i].item_value, i, false);
                        break;

                    default:
                        popup.SetSlotFromSprite((ItemType)_rewardList[i].item_type, _rewardList[i].item_value, i, false);
                        break;
                }
                
            }

        }

        /// <summary>
        /// Stores the goods number and then repeats the first-purchase badge and bonus-percent
        /// checks, so it needs infoData to already hold a ShopItemData.
        /// </summary>
        public void SetFirstPurchaseNumber(int goodsNum)
        {
            _first_purchase_number = goodsNum;

            // Reads infoData because this method is called without a data argument.
            ShopItemData shopItemData = (ShopItemData)infoData;
            TableShopData tableShopData = TableShop.GetData(shopItemData._tableNo);

            // 상품 배지 보여줌 체크
            switch (tableShopData.productBadgeShow)
            {
                case ProductBadgeType.First:
                    _best_Icon.SetActive(false);
                    //서버에서 first_purchase_index를 받았을때만 false로 설정 한다. 
                    //first_popup_number의 경우 동일할 경우 false로 설정 한다. 
                    if (GSingleton<StorageUser>.instance.first_purchase_index.Count > 0)
                    {
                        // Same scan as in OnSetSimpleInfo, now using the goods number just passed
                        // in.
                        bool isShow = true;
                        for (int i = 0; i < GSingleton<StorageUser>.instance.first_purchase_index.Count; ++i)
                        {
                            if (GSingleton<StorageUser>.instance.first_purchase_index[i] == _first_purchase_number)
                            {
                                isShow = false;
                                break;
                            }
                        }
                        _first_Icon.SetActive(isShow);
                    }
                    else
                    {
                        _first_Icon.SetActive(true);
                    }
                    break;
            }


            // Repeated because hiding or showing the first badge above changes whether the bonus
            // percent may appear.
            _bonus2_Icon.gameObject.SetActive(false);
            if (false == _first_Icon.activeSelf)
            {
                if (tableShopData.item == ItemType.Gem || tableShopData.item == ItemType.RetentionGem)
                {
                    if (GSingleton<StorageUser>.instance.purchase_bonus_percent > 0)
                    {
                        _bonus2_Icon.gameObject.SetActive(true);
                        _bonus2_Icon.text = GSingleton<StorageUser>.instance.purchase_bonus_percent + "%";
                        _leftTime.gameObject.SetActive(true);

                        StartCoroutine(UpdateBonus02LeftTime());
                    }
                }
            }
        }
    }
    /// <summary>
    /// Smaller product record with a table number, sold-out flag, shop type and an optional expiry
    /// time for countdowns.
    /// </summary>
    public class ShopItemDataSmall : DataStructBase
    {
        /// <summary>
        /// Row number in the shop table.
        /// </summary>
        public int _tableNo;
        public bool _isSoldOut = false;
        public bool _isTimeLimitItem = false;
        /// <summary>
        /// Set only by the four-argument constructor; the other constructors leave it 0.
        /// </summary>
        public int _shopType;
        public bool _isPopUpOut = false;
        public DateTime _time = new DateTime();
        /// <summary>
        /// Leaves the item not sold out and not time-limited, with _time at the default DateTime.
        /// </summary>
        public ShopItemDataSmall(int tableNo)
        {
            _tableNo = tableNo;
        }

        public ShopItemDataSmall(int tableNo, bool isSoldOut)
        {
            _tableNo = tableNo;
            _isSoldOut = isSoldOut;
        }
        /// <summary>
        /// leftTime is in seconds from now.
        /// </summary>
        public ShopItemDataSmall(int tableNo, bool isSoldOut, long leftTime, int shopType)
        {
            _tableNo = tableNo;
            _isSoldOut = isSoldOut;
            _shopType = shopType;

            // Zero or negative leftTime leaves the item without a time limit and _time at its
            // default; for example 3600 sets expiry one hour from now.
            if (leftTime > 0)
            {
                _time = DateTime.Now.AddSeconds(leftTime);
                _isTimeLimitItem = true;
            }
            
        }
    }
}
