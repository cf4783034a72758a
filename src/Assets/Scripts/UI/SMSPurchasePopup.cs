/*
 * Shows a purchase popup whose reward image is swapped to a sprite from an effect atlas. Its
 * button closes the popup and starts a product purchase. The purchase response overwrites the
 * stored user's currencies, points and sweep tickets with the server's values, updates the
 * first-purchase event mark, and refreshes the top user info bar.
 */
using UnityEngine;
using creatures;

namespace Creatures
{
	public class SMSPurchasePopup : PopupBase
	{
		public enum Parts
		{
			Background = 0,
			PurchaseButton = 1,
		}

		private UISprite _rewardImg;
		private UIButton _purchaseButton;

		public override void OnInitialize()
		{
			var backgroundGameObj = GetPart<GameObject>(Parts.Background);
			_rewardImg = UI.GetUIChildList<UISprite>(backgroundGameObj)[0];
			Util.ATLAS.ChangeAtlasWithSprite(_rewardImg,
				Util.Path.GetEffectNGUIPath(), Util.Path.GetEffectNGUIPrefabName("Launched_FirstPurchaseAtlas", false), "purchase_event_02");

			_purchaseButton = GetPart<UIButton>(Parts.PurchaseButton);
			EventDelegate.Add(_purchaseButton.onClick, OpenSMSPurchase);
		}

		private void OpenSMSPurchase()
		{
			ClosePopup();
			// The popup is closed before the request is sent, so when the response arrives the
			// popup is already gone and the response only updates stored data and the top bar.
			GSingleton<PurchaseManager>.instance.ProductBuy(TableInitCost.GetSmsPurchaseItemNo(1), ResponseBuySMS);
		}

		private void ResponseBuySMS(creatures.Response msg)
		{
			if (msg == null)
			{
				Debug.LogError(" Err> ResponseBuySMS () : response msg is null");
				return;
			}

			GSingleton<StorageUser>.instance.actionPoint = msg.server_ap;
			GSingleton<StorageUser>.instance.battlePoint = msg.server_bp;
			GSingleton<StorageUser>.instance.creaturePoint = msg.server_cp;
			GSingleton<StorageUser>.instance.gold = msg.server_gold;
			GSingleton<StorageUser>.instance.gem = msg.server_gem;
			GSingleton<StorageUser>.instance.sweep_ticket = msg.server_sweep_ticket;
			GSingleton<NewMarkInfo>.instance.SetActiveEvent(NM_CATEGORY.EVENT_FIRST_PURCHASE, msg.is_first_purchase_event);

			// top user info 재설정
			ContentsViewBase._topUserInfo.RefreshData();
		}
	}
}
