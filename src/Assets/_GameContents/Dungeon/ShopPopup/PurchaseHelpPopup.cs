/*
 * Each of the three buttons records in StorageDungeon where the player chose to go next (abandon
 * the dungeon, go to the inventory or go to the shop) and then closes the popup. Nothing here acts
 * on dungeonResultState; the choice is only stored. The Title part is not looked up.
 */
namespace Creatures
{
    public class PurchaseHelpPopup : PopupBase
    {
        #region Enums
        private enum Parts
        {
            Title = 1,
            GoToInvenButton,
            GoToShopButton,
            CloseButton,
        }
        #endregion

        #region Variables
        UIButton _goToInvenButton;
        UIButton _gotoShopButton;
        UIButton _closeButton;
        #endregion
        #region Public APIs
        public PurchaseHelpPopup()
        {
        }

        public override void OnInitialize()
        {
            _goToInvenButton = GetPart<UIButton>(Parts.GoToInvenButton);
            EventDelegate.Add(_goToInvenButton.onClick, MoveInventory);
           

            _gotoShopButton = GetPart<UIButton>(Parts.GoToShopButton);
            EventDelegate.Add(_gotoShopButton.onClick, MoveShop);

            _closeButton = GetPart<UIButton>(Parts.CloseButton);
            // Closing through this button counts as abandoning the dungeon.
            EventDelegate.Add(_closeButton.onClick, PopupClose);
        }

        public override void OpenPopup(bool isIndependent)
        {
            base.OpenPopup(isIndependent);

            // Set on every opening, before any button is chosen.
            StorageDungeon.instance.isBattleFail = true;
        }

        void PopupClose()
        {
            StorageDungeon.instance.dungeonResultState = DungeonResultState.AbandonDungeon;
            ClosePopup();
        }

        void MoveInventory()
        {
            StorageDungeon.instance.dungeonResultState = DungeonResultState.MoveInventory;
            ClosePopup();
        }

        void MoveShop()
        {
            StorageDungeon.instance.dungeonResultState = DungeonResultState.MoveShop;
            ClosePopup();
        }
        #endregion
    }
}
