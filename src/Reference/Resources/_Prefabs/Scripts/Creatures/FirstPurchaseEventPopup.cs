/*
 * Shows the first-purchase event artwork with a button that leads to the charge tab of the shop.
 * Closing, whether from that button or otherwise, clears the event's new mark and refreshes the
 * main view's first-purchase icon and special box.
 */
namespace Creatures
{
    using UnityEngine;

    public class FirstPurchaseEventPopup : PopupBase
    {
        public enum Parts
        {
            Background,
            GetShopButton,
        }

        private UISprite _rewardImg;
        private UIButton _goShop;

        public override void OnInitialize()
        {
            GameObject background = GetPart<GameObject>(Parts.Background);
            // The artwork is the first UISprite under the Background part; its atlas and sprite
            // are set once at initialization.
            _rewardImg = UI.GetUIChildList<UISprite>(background)[0];
            Util.ATLAS.ChangeAtlasWithSprite(
                _rewardImg,
                Util.Path.GetEffectNGUIPath(),
                Util.Path.GetEffectNGUIPrefabName("Launched_FirstPurchaseAtlas", false),
                "purchase_event_01");

            _goShop = GetPart<UIButton>(Parts.GetShopButton);
            EventDelegate.Add(_goShop.onClick, OpenShopPopup);
        }

        private void OpenShopPopup()
        {
            // Closing first clears the new mark and refreshes the main view before the shop opens.
            ClosePopup();

            var shop = PopupBase.GetPopup(PopupUINo.ShopPopup) as ShopPopup;
            shop.OpenPopup(ShopCategory.Charge, false);
        }

        public override void ClosePopup()
        {
            base.ClosePopup();
            GSingleton<NewMarkInfo>.instance.SetActiveNewMark(NM_CATEGORY.EVENT_FIRST_PURCHASE, false);
            var mainView = ContentsViewBase.GetView(ViewNo.MainUIView) as MainUIView;
            mainView.RefreshFirstPurchaseEventNewIcon();
            mainView.RefreshSpecialBox();
        }
    }
}
