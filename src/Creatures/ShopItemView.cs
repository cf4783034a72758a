/*
 * Binds the five shop buttons of the shop menu to ShopPopup categories and keeps their new-mark
 * icons and lock overlays in step with StorageUser and NewMarkInfo. OnInitialize looks up each
 * button and its child icon, lock and banner texture; OpenView sets every icon and lock and asks
 * the server for a gamble banner, whose reply loads the picture from a URL. The advent shop alone
 * is gated by a rank read from TableInitData, checked both when the view opens and when its button
 * is clicked. RefreshNewIcon repeats the gamble and advent checks for use while the view is
 * already built.
 */
using UnityEngine;

namespace Creatures
{
    public class ShopItemView : ContentsViewBase
    {
        public UIButton _gambleShopButton;
        private GameObject _newGambleIcon;
        private GameObject _gambleLock;
        private UITexture _gambleEventTexture;

        private UIButton _chargeShopButton;
        private GameObject _newChargeIcon;
        private GameObject _chargeLock;

        private UIButton _adventShopButton;
        private GameObject _newAdventIcon;
        private GameObject _adventLock;

        private UIButton _storyShopButton;
        private GameObject _newStoryIcon;
        private GameObject _storyLock;

        private UIButton _eventShopButton;
        private GameObject _newEventIcon;
        private GameObject _eventLock;

        private enum Parts
        {
            Tip = 1,
            GambleShopButton = 2,
            ChargeShopButton = 3,
            EventShopButton = 4,
            StoryShopButton = 5,
            AdventShopButton = 6
        };

        /// <summary>
        /// Keys into each button's child lists: the banner texture at 0, the lock overlay at 1 and
        /// the new icon at 99.
        /// </summary>
        private enum ButtonParts
        {
            EventTexture = 0,
            Lock = 1,
            NewIcon = 99
        }

        public override void OnInitialize()
        {
            _gambleShopButton = GetPart<UIButton>(Parts.GambleShopButton);
            EventDelegate.Add(_gambleShopButton.onClick, new EventDelegate.Callback(OpenGambleShop));
            // Only for this service nation, the gamble button's bottom tip label shrinks its text
            // to fit and is resized and moved.
            if(CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel tip = _gambleShopButton.transform.FindChild("Label_Tip_Bot").GetComponent<UILabel>();
                    tip.overflowMethod = UILabel.Overflow.ShrinkContent;
                tip.SetRect(0, 0, 410, 18);
                tip.transform.localPosition = new Vector3(-139, 54, 0);

            }

            // Children are read by key, so each button needs children under keys 99 and 1, and the
            // gamble button also a texture under key 0.
            _newGambleIcon = UI.GetUIChildList<GameObject>(_gambleShopButton.gameObject)[(int)ButtonParts.NewIcon];
            _gambleLock = UI.GetUIChildList<GameObject>(_gambleShopButton.gameObject)[(int)ButtonParts.Lock];
            _gambleEventTexture = UI.GetUIChildList<UITexture>(_gambleShopButton.gameObject)[(int)ButtonParts.EventTexture];

            _chargeShopButton = GetPart<UIButton>(Parts.ChargeShopButton);
            EventDelegate.Add(_chargeShopButton.onClick, new EventDelegate.Callback(OpenChargeShop));

            _newChargeIcon = UI.GetUIChildList<GameObject>(_chargeShopButton.gameObject)[(int)ButtonParts.NewIcon];
            _chargeLock = UI.GetUIChildList<GameObject>(_chargeShopButton.gameObject)[(int)ButtonParts.Lock];

            _adventShopButton = GetPart<UIButton>(Parts.AdventShopButton);
            EventDelegate.Add(_adventShopButton.onClick, new EventDelegate.Callback(OpenAdventShop));

            _newAdventIcon = UI.GetUIChildList<GameObject>(_adventShopButton.gameObject)[(int)ButtonParts.NewIcon];
            _adventLock = UI.GetUIChildList<GameObject>(_adventShopButton.gameObject)[(int)ButtonParts.Lock];

            _storyShopButton = GetPart<UIButton>(Parts.StoryShopButton);
            EventDelegate.Add(_storyShopButton.onClick, new EventDelegate.Callback(OpenStoryShop));

            _newStoryIcon = UI.GetUIChildList<GameObject>(_storyShopButton.gameObject)[(int)ButtonParts.NewIcon];
            _storyLock = UI.GetUIChildList<GameObject>(_storyShopButton.gameObject)[(int)ButtonParts.Lock];

            _eventShopButton = GetPart<UIButton>(Parts.EventShopButton);
            EventDelegate.Add(_eventShopButton.onClick, new EventDelegate.Callback(OpenEventShop));

            _newEventIcon = UI.GetUIChildList<GameObject>(_eventShopButton.gameObject)[(int)ButtonParts.NewIcon];
            _eventLock = UI.GetUIChildList<GameObject>(_eventShopButton.gameObject)[(int)ButtonParts.Lock];
        }

        public override void OpenView()
        {
            base.OpenView();

            // The gamble new icon shows when any of the three free gacha timers has reached zero
            // or below.
            if ((0 >= GSingleton<StorageUser>.instance.freeCpGachaTime) || (0 >= GSingleton<StorageUser>.instance.freeGemGachaTime) || (0 >= GSingleton<StorageUser>.instance.freeGemItemGachaTime))
            {
                _newGambleIcon.SetActive(true);
            }
            else
            {
                _newGambleIcon.SetActive(false);
            }
            _gambleLock.SetActive(false);

            // Asks for the banner texture only when the banner new mark is on.
            SendGambleEventTexture();

            _newChargeIcon.SetActive(false);
            _chargeLock.SetActive(false);

            // Below the table's required rank the advent button stays locked, its new icon is
            // hidden and the lock label names that rank.
            if (TableInitData.GetOpenAdventRank(1) <= GSingleton<StorageUser>.instance.rank)
            {
                _adventLock.SetActive(false);
                if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.ADVENTSHOP_PERIOD_GOODS))
                {
                    _newAdventIcon.SetActive(true);
                }
                else
                {
                    _newAdventIcon.SetActive(false);
                }
            }
            else
            {
                _adventLock.SetActive(true);
                _newAdventIcon.SetActive(false);
                UI.GetUIChildList<UILabel>(_adventLock.gameObject)[0].text = Util.Localize.GetLocalizeText("NotUseShopMenu_LackRankAdvent", TableInitData.GetOpenAdventRank(1));
            }

            _newStoryIcon.SetActive(false);
            _storyLock.SetActive(false);

            _newEventIcon.SetActive(false);
            _eventLock.SetActive(false);

            // Runs after every icon and lock is set, so a tutorial for this view starts on the
            // finished screen.
            MonoSingleton<TutorialHandler>.instance.CheckRunTutorial(viewNo);
        }


        public void OpenGambleShop()
        {
            ShopPopup popup = PopupBase.GetPopup(PopupUINo.ShopPopup) as ShopPopup;
            popup.OpenPopup(ShopCategory.Gamble, true);
        }


        public void OpenChargeShop()
        {
            ShopPopup popup = PopupBase.GetPopup(PopupUINo.ShopPopup) as ShopPopup;
            popup.OpenPopup(ShopCategory.PackageShop, true);
        }


        private void OpenAdventShop()
        {
            // The rank is checked again on click, so a locked button only shows a caution popup
            // naming the rank needed.
            if (TableInitData.GetOpenAdventRank(1) > GSingleton<StorageUser>.instance.rank)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", Util.Localize.GetLocalizeText("DungeonRankLimit", TableInitData.GetOpenAdventRank(1)), false);
                return;
            }

            ShopPopup popup = PopupBase.GetPopup(PopupUINo.ShopPopup) as ShopPopup;
            popup.OpenPopup(ShopCategory.ADShop, true);
        }

        private void OpenStoryShop()
        {
            ShopPopup popup = PopupBase.GetPopup(PopupUINo.ShopPopup) as ShopPopup;
            popup.OpenPopup(ShopCategory.HardMode, true);
        }

        private void OpenEventShop()
        {
            ShopPopup popup = PopupBase.GetPopup(PopupUINo.ShopPopup) as ShopPopup;
            popup.OpenPopup(ShopCategory.SpecialBoxShop, true);
        }

        private void SendGambleEventTexture()
        {
            if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.MAINSHOP_BANNER))
            {
                creatures.Request requestMsg = new creatures.Request();
                requestMsg.serial = 1;

                // The request is sent with encryption mode kNone and answered by
                // ResponseGambleEventTexture.
                NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.GET_MAIN_SHOP_BANNER, requestMsg, new ResponseDelegate(this.ResponseGambleEventTexture), true, NorreNor.EncryptionMode.kNone);
            }
        }

        public void ResponseGambleEventTexture(creatures.Response msg)
        {
            // With no URL in the reply the gamble button keeps its current texture.
            if (msg.main_shop_banner_url != null)
            {
                MonoSingleton<UrlDownloader>.instance.LoadTextureByUrl("GambleEventTexture", msg.main_shop_banner_url, _gambleEventTexture);
            }
        }

        /// <summary>
        /// Same gamble and advent checks as OpenView. The null checks let it run before
        /// OnInitialize has set the fields, and nothing changes when the rank is too low.
        /// </summary>
        public void RefreshNewIcon()
        {
            if ((0 >= GSingleton<StorageUser>.instance.freeCpGachaTime) || (0 >= GSingleton<StorageUser>.instance.freeGemGachaTime) || (0 >= GSingleton<StorageUser>.instance.freeGemItemGachaTime))
            {
                if (null != _newGambleIcon)
                {
                    _newGambleIcon.SetActive(true);
                }
            }
            else
            {
                if (null != _newGambleIcon)
                {
                    _newGambleIcon.SetActive(false);
                }
            }

            if (TableInitData.GetOpenAdventRank(1) <= GSingleton<StorageUser>.instance.rank)
            {
                if (null != _adventLock)
                {
                    _adventLock.SetActive(false);
                    if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.ADVENTSHOP_PERIOD_GOODS))
                    {
                        _newAdventIcon.SetActive(true);
                    }
                    else
                    {
                        _newAdventIcon.SetActive(false);
                    }
                }

            }
        }
    }
}
