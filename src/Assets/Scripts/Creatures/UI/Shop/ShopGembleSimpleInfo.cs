/*
 * Drives one gacha slot in an NGUI shop screen. OnInitialize resolves the slot's widgets from its
 * parts and finds the scene's web view popup. OnSetSimpleInfo then fills those widgets from a
 * ShopItemData by looking up its row in TableShop and choosing sprites, price text and currency
 * display. A net price stored through SetPriceText before that call overrides the table price.
 * Separately, Update counts down a free-gacha timer held in FreeGemTimeValue and switches the slot
 * to its free state when it runs out, while the question button opens an info page chosen by item
 * type.
 */
namespace Creatures
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class ShopGembleSimpleInfo : SimpleInfoBase
    {
        private WebViewPopup _webViewPopup;
        private UISprite _btnBackground;
        private UISprite _bannerFrameImage;
        private GameObject _eventFrameDecoGObj;
        private UISprite _defaultBannerImage;
        private UITexture _downloadBannerTexture;
        private UILabel _itemName;
        private UILabel _itemInfo;
        private UILabel _price;
        private UILabel _currency;
        private UISprite _currencyIcon;
        private UILabel _firstIcon;
        private GameObject _soldOut;
        private UIButton _questionButton;
        private UILabel _freegemtime;
        private UILabel _freegemtime01;
        private bool _bgImgDownCheck;
        private int set_net_price;
        private float m_free_gem_time_value;
        private TableShopData _tableShopData;

        /// <summary>
        /// Returns the base class's shared _current cast to this type; the cast throws
        /// InvalidCastException if it refers to an incompatible type.
        /// </summary>
        public static ShopGembleSimpleInfo current
        {
            get
            {
                return (ShopGembleSimpleInfo) _current;
            }
        }

        public UISprite ItemBackGround
        {
            get
            {
                return this._defaultBannerImage;
            }
            set
            {
                this._defaultBannerImage = value;
            }
        }

        public UITexture downloadBannerTexture
        {
            get
            {
                return this._downloadBannerTexture;
            }
            set
            {
                this._downloadBannerTexture = value;
            }
        }

        public TableShopData TableShopData
        {
            get
            {
                return this._tableShopData;
            }
            set
            {
                this._tableShopData = value;
            }
        }

        public UILabel PriceText
        {
            get
            {
                return this._price;
            }
            set
            {
                this._price = value;
            }
        }

        public UILabel FreeGemTime
        {
            get
            {
                return this._freegemtime;
            }
            set
            {
                this._freegemtime = value;
            }
        }

        public bool BgImgDownCheck
        {
            get
            {
                return this._bgImgDownCheck;
            }
            set
            {
                this._bgImgDownCheck = value;
            }
        }

        public float FreeGemTimeValue
        {
            get
            {
                return this.m_free_gem_time_value;
            }
            set
            {
                this.m_free_gem_time_value = value;
            }
        }

        /// <summary>
        /// Stores a price that OnSetSimpleInfo shows instead of the table price when it is
        /// non-zero, so it must be set before that call; 0 falls back to the table.
        /// </summary>
        public void SetPriceText(int _value)
        {
            this.set_net_price = _value;
        }

        public int GetpriceText()
        {
            return this.set_net_price;
        }

        public void FreeTextOn()
        {
            this.PriceText.text = "Free";
        }

        /// <summary>
        /// True shows the FreeGacha text on the child label. False shows FreeGachaAble and clears
        /// the countdown label, which is the state Update sets when the timer runs out.
        /// </summary>
        public void FreeText01(bool _check)
        {
            if (_check)
            {
                this._freegemtime01.text = Localization.Get("FreeGacha");
            }
            else
            {
                this._freegemtime01.text = Localization.Get("FreeGachaAble");
                this._freegemtime.text = string.Empty;
            }
        }

        /// <summary>
        /// Counts the free-gacha timer down by frame time while the countdown label exists. When a
        /// positive value drops below zero with the label active, the slot switches to its free
        /// state and the value becomes 0; with the label inactive, the negative value is reset to 0
        /// on the next frame. While the value is non-zero, the label shows whole seconds left, so
        /// 12.7 displays as 12.
        /// </summary>
        private void Update()
        {
            if (this._freegemtime != null)
            {
                if (this.FreeGemTimeValue > 0f)
                {
                    this.FreeGemTimeValue -= Time.deltaTime;
                    if ((this.FreeGemTimeValue < 0f) && this._freegemtime.gameObject.activeSelf)
                    {
                        this.FreeTextOn();
                        Util.NGUI.LabelTimer(0, this._freegemtime, true);
                        this.FreeText01(false);
                        this.FreeGemTimeValue = 0f;
                    }
                }
                else
                {
                    this.FreeGemTimeValue = 0f;
                }
                if (this.FreeGemTimeValue != 0f)
                {
                    Util.NGUI.LabelTimer((int) this.FreeGemTimeValue, this._freegemtime, true);
                }
            }
        }

        /// <summary>
        /// Expects a scene object named UI Root with a WebViewPopup child; GameObject.Find returns
        /// null when none exists, and the member access on the next step then throws.
        /// </summary>
        protected override void OnInitialize()
        {
            GameObject obj2 = GameObject.Find("UI Root");
            this._webViewPopup = obj2.transform.FindChild("WebViewPopup").GetComponent<WebViewPopup>();
            GameObject partT = base.GetPart<GameObject>(Parts.Background);
            // Children of the background part are read by literal index in the order of
            // PartsBackground: 0 is the button background, 1 the banner frame, 2 the default
            // banner and 3 the download texture.
            Dictionary<int, UISprite> uIChildList = UI.GetUIChildList<UISprite>(partT);
            this._btnBackground = uIChildList[0];
            this._bannerFrameImage = uIChildList[1];
            // The event decoration is the first child of the banner frame and is toggled per item
            // in OnSetSimpleInfo.
            this._eventFrameDecoGObj = UI.GetUIChildList<GameObject>(this._bannerFrameImage.gameObject)[0];
            this._defaultBannerImage = uIChildList[2];
            this._downloadBannerTexture = UI.GetUIChildList<UITexture>(partT)[3];
            this._itemName = base.GetPart<UILabel>(Parts.ItemName);
            this._itemInfo = base.GetPart<UILabel>(Parts.ItemInfo);
            this._price = base.GetPart<UILabel>(Parts.Price);
            this._currency = base.GetPart<UILabel>(Parts.Currency);
            this._currencyIcon = base.GetPart<UISprite>(Parts.CurrencyIcon);
            this._firstIcon = base.GetPart<UILabel>(Parts.FirstIcon);
            this._firstIcon.gameObject.SetActive(false);
            this._soldOut = base.GetPart<GameObject>(Parts.SoldOut);
            this._questionButton = base.GetPart<UIButton>(Parts.QuestionButton);
            EventDelegate.Add(this._questionButton.onClick, new EventDelegate.Callback(this.OnQuestionButton));
            this._freegemtime = base.GetPart<UILabel>(Parts.FreeGembleTime);
            // The countdown label starts hidden; its first child label holds the free-gacha text
            // that FreeText01 sets.
            this._freegemtime.gameObject.SetActive(false);
            this._freegemtime01 = UI.GetUIChildList<UILabel>(this._freegemtime.gameObject)[0];
        }

        /// <summary>
        /// The cast throws InvalidCastException for data that is not a ShopItemData. Every display
        /// value except the sold-out overlay comes from the TableShop row for its table number.
        /// </summary>
        protected override void OnSetSimpleInfo(DataStructBase data)
        {
            ShopItemData data2 = (ShopItemData) data;
            this._tableShopData = TableShop.GetData(data2._tableNo);
            // Only None and First change the badge, and both hide it; Recommand and TimeLimit
            // leave it as it was, which after OnInitialize is hidden.
            switch (this._tableShopData.productBadgeShow)
            {
                case ProductBadgeType.None:
                    this._firstIcon.gameObject.SetActive(false);
                    break;

                case ProductBadgeType.Recommand:
                    break;

                case ProductBadgeType.First:
                    this._firstIcon.gameObject.SetActive(false);
                    break;

                case ProductBadgeType.TimeLimit:
                    break;
            }
            this._btnBackground.spriteName = this._tableShopData.productButtonImage;
            this._bannerFrameImage.spriteName = this._tableShopData.productFrameImage;
            // With BgImgDownCheck set, the default banner sprite is left unchanged here.
            if (!this._bgImgDownCheck)
            {
                this._defaultBannerImage.spriteName = this._tableShopData.productImage;
            }
            // The event frame decoration shows only for the two event gacha item types.
            if ((this._tableShopData.item == ItemType.EventGacha) || (this._tableShopData.item == ItemType.EventItemGacha))
            {
                this._eventFrameDecoGObj.SetActive(true);
            }
            else
            {
                this._eventFrameDecoGObj.SetActive(false);
            }
            this._itemName.text = this._tableShopData.productName;
            this._itemInfo.text = this._tableShopData.productToolTip;
            // Price text is chosen in this order: a non-zero net price from SetPriceText, then
            // Free for a zero table cost, then the table cost. For example, net price 0 and cost
            // 300 shows 300. The Cash branch below can replace this text again.
            if (this.set_net_price != 0)
            {
                this._price.text = this.set_net_price.ToString();
            }
            else if (this._tableShopData.buyCostAmount == 0)
            {
                this._price.text = "Free";
            }
            else
            {
                this._price.text = this._tableShopData.buyCostAmount.ToString();
            }
            this._currencyIcon.gameObject.SetActive(true);
            // Any cost type other than Cp turns the question button on; this method never turns it
            // off.
            if (this._tableShopData.buyCostType != ItemType.Cp)
            {
                this._questionButton.gameObject.SetActive(true);
            }
            if (this._tableShopData.buyCostType == ItemType.Gem)
            {
                this._currencyIcon.spriteName = "icon_gem";
            }
            else if (this._tableShopData.buyCostType == ItemType.Gold)
            {
                this._currencyIcon.spriteName = "icon_gold";
            }
            else if (this._tableShopData.buyCostType == ItemType.Gp)
            {
                this._currencyIcon.spriteName = "icon_gp";
            }
            else if (this._tableShopData.buyCostType == ItemType.Cp)
            {
                this._currencyIcon.spriteName = "icon_cp";
            }
            else if (this._tableShopData.buyCostType == ItemType.SweepTicket)
            {
                this._currencyIcon.spriteName = "icon_sweepticket";
            }
            else if (this._tableShopData.buyCostType == ItemType.Cash)
            {
                // For cash items, the cost amount maps to a store price tier string, and the part
                // after the text Tier is parsed as the tier number; for example, Tier5 splits to
                // 5. Convert.ToInt32 throws FormatException if that part is not numeric.
                string priceTier = TableStoreInfo.GetPriceTier(this._tableShopData.buyCostAmount);
                string[] separator = new string[] { "Tier" };
                string[] strArray2 = priceTier.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                // If the split leaves nothing, the table price set above stays and the currency
                // icon stays visible.
                if (strArray2.Length > 0)
                {
                    int num = Convert.ToInt32(strArray2[0]);
                    float marketCurrencyPrice = GSingleton<PurchaseManager>.instance.GetMarketCurrencyPrice(num);
                    // Prices below 1 use the float's default formatting, while larger ones go
                    // through GetNumberWithQ. In both cases the market currency text replaces the
                    // icon.
                    if (marketCurrencyPrice < 1f)
                    {
                        this._price.text = marketCurrencyPrice.ToString();
                    }
                    else
                    {
                        this._price.text = GSingleton<PurchaseManager>.instance.GetNumberWithQ(marketCurrencyPrice);
                    }
                    this._currency.text = GSingleton<PurchaseManager>.instance.GetMarketCurrencyText();
                    this._currencyIcon.gameObject.SetActive(false);
                }
            }
            else
            {
                // Any cost type not handled above hides the currency icon.
                this._currencyIcon.gameObject.SetActive(false);
            }
            this._soldOut.gameObject.SetActive(data2._isSoldOut);
        }

        public void EnableNameAndInfo(bool isActive)
        {
            this._itemName.gameObject.SetActive(isActive);
            this._itemInfo.gameObject.SetActive(isActive);
        }

        /// <summary>
        /// Maps the item type to a localization key for the info page URL, and types not listed
        /// keep the creature premium key. The localized string opens as a 480 by 800 page titled
        /// from the Title_WebviewGachaInfo key.
        /// </summary>
        private void OnQuestionButton()
        {
            if (this._webViewPopup != null)
            {
                string productID = "Url_WebviewGachaInfo_CreaturePremium";
                switch (this._tableShopData.item)
                {
                    case ItemType.Gacha:
                    case ItemType.StreakGacha:
                        productID = "Url_WebviewGachaInfo_CreaturePremium";
                        break;

                    case ItemType.ItemGacha:
                    case ItemType.StreakItemGacha:
                        productID = "Url_WebviewGachaInfo_ItemPremium";
                        break;

                    case ItemType.EventGacha:
                        productID = "Url_WebviewGachaInfo_CreatureEvent";
                        break;

                    case ItemType.EventItemGacha:
                        productID = "Url_WebviewGachaInfo_ItemEvent";
                        break;
                }
                this._webViewPopup.OpenWebPage("Title_WebviewGachaInfo", Localization.Get(productID), 480, 800, WebViewType.Normal, null, -1);
            }
        }

        /// <summary>
        /// Indices passed to GetPart; FreeGembleTime is pinned to 10 instead of following
        /// QuestionButton's 8.
        /// </summary>
        private enum Parts
        {
            Background,
            ItemName,
            ItemInfo,
            Price,
            Currency,
            CurrencyIcon,
            FirstIcon,
            SoldOut,
            QuestionButton,
            FreeGembleTime = 10
        }

        /// <summary>
        /// Names the child indices that OnInitialize reads from the background part as literals.
        /// </summary>
        private enum PartsBackground
        {
            BtnBg,
            BannerFrame,
            DefaultBannerImg,
            DownloadBannerTexture
        }

        /// <summary>
        /// Index of the child label under the countdown label, read as literal 0 in OnInitialize.
        /// </summary>
        private enum PartsChild
        {
            FreeGembleText
        }
    }
}
