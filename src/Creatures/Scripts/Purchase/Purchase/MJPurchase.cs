/*
 * Sets the store currency for this market and runs a purchase in two steps. PurchaseGood asks the
 * game server for a transaction id for the last selected shop item. ResponsePurchaseInfo then
 * looks up that item's product name, id and price and hands them, with the id, to the native
 * MJ_Payment call. GetPriceAmount reads the currency code that InitializePurchase sets. A wait
 * collider is opened just before the native call; server error codes become a system popup
 * instead.
 */
using System;
using UnityEngine;
using creatures;
using NorreNor;
using ErrorCode = creatures.ErrorCode;

using Creatures;

public class MJPurchase : IPurchase
{	
	/// <summary>
	/// Key under which ResponsePurchaseInfo opens the wait collider before handing payment to the
	/// native side.
	/// </summary>
	public static readonly int MJ_PAY_PROC_COLLIDER_KEY = 20003;
	/// <summary>
	/// Reports ready unconditionally, since this flow has no store setup step of its own.
	/// </summary>
	public override bool IsInitializedPurchase
	{
		get 
		{
			return true;
		}
	}
	
	/// <summary>
	/// GetPriceAmount compares against the code set here to choose the CNY or USD price column, so
	/// this needs to run before a purchase response is handled.
	/// </summary>
	public override void InitializePurchase()
	{			
		if(CreaturesConfig.serviceNation == ServiceNations.MJ)
		{
			CreaturesConfig.marketCurrencyCode = "CNY";			
		}
		else
		{
			CreaturesConfig.marketCurrencyCode = "USD";
		}
	}

	// Purchase
	public override void PurchaseGood(int storeTableId, int eventId)
	{
		// MJ Payment 별도 플로우.

		RequestPurchaseInfo(PurchaseManager.lastPurchaseItemNo, PurchaseManager.lastPopupSeq, eventId);
	}
	
	/// <summary>
	/// The eventId passed in is used only when no substance-package event applies, and only if it
	/// is positive; otherwise event_id is left unset.
	/// </summary>
	private void RequestPurchaseInfo(int shop_data_id, int popup_seq, int eventId)
	{
		Request msg = new Request();
		msg.buy_item_info = new Request.BuyItemInfo();
		msg.buy_item_info.shop_data_id = shop_data_id;
		msg.buy_item_info.popup_seq = popup_seq;
		
		// A substance package with a pending event id (above -1) takes precedence over any eventId
		// argument.
		if (StorageUser.instance.substacnePackageEventId > -1 && TableShop.GetItem(shop_data_id) == ItemType.SubstancePackageItem)
		{
			msg.buy_item_info.event_id = StorageUser.instance.substacnePackageEventId;
		}
		else if (eventId > 0)
		//이벤트 구매 금액이 있고 이벤트 ID가 있으면 추가 전송.
		{
			msg.buy_item_info.event_id = eventId;
		}
		
		// Every non-Android platform, the editor included, reports the IOS store code.
		if(Application.platform == RuntimePlatform.Android )
		{
			msg.buy_item_info.store_code = StoreCode.GOOGLE;
		}
		else
		{
			msg.buy_item_info.store_code = StoreCode.IOS;
		}
		// The reply comes back to ResponsePurchaseInfo, and the request is sent unencrypted.
		NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.GET_PURCHASE_INFO, msg, ResponsePurchaseInfo, true, EncryptionMode.kNone);
	}	
	
	private void ResponsePurchaseInfo(Response msg)
	{		
		// A missing reply is only logged: no popup and no wait collider.
		if(msg == null)
		{		
			ServiceModule.NativeLogError(" Err> ResponsePurchaseInfo () : msg is null");
		
			return;
		}

		var errorCode = (creatures.ErrorCode)msg.error_code;
		if(errorCode == ErrorCode.OK)
		{
			string trans_id = msg.purchase_txn_id;

			ServiceModule.NativeLog(" Log> ResponsePurchaseInfo () - trans id : " + trans_id);

			string account = AccountInfo.instance.mySnsID;
			// Product data is looked up again from PurchaseManager.lastPurchaseItemNo, not from
			// the reply, so that item must not change while the request is in flight.
			int storeTableId = TableShop.GetStoreTableId(PurchaseManager.lastPurchaseItemNo);
			string productName = TableShop.GetProductName(PurchaseManager.lastPurchaseItemNo);
			string productId   = ServiceModule.GetProductID(storeTableId);
			int priceTierId = TableStoreInfo.GetPriceTierNo(storeTableId);
			int amount = GetPriceAmount(priceTierId);
			// A price that is zero or less stops here with only a log entry, before the wait
			// collider opens.
			if( amount < 1 )
			{
				ServiceModule.NativeLogError(" Err> Oblerex PurchaseGood () : Amount less 1. storeTableId:"+ storeTableId);
				return;
			}
			
			// Chooses a callback address by connect target: live and qc each have their own, and
			// any other target keeps the test one.
			string purchaseCallbackUrl = "http://payment1.example/mj_payment/purchase_callback-mj_test.php";
			if(CreaturesConfig._connectTarget == ConnectTarget.live)
			{
				purchaseCallbackUrl = "http://payment2.example/mj_payment/purchase_callback-mj_live.php";
			}
			else if(CreaturesConfig._connectTarget == ConnectTarget.qc)
			{
				purchaseCallbackUrl = "http://payment1.example/mj_payment/purchase_callback-mj_audit.php";
			}
			
			WaitCollider.Open( MJ_PAY_PROC_COLLIDER_KEY );   //MJ API로 결제 시 결제 여부를 기다린다.
			
			// Arguments go in this order: amount in hundredths, product name, connect target name,
			// transaction id, product id.
			AndroidProxy.Call("MJ_Payment", amount.ToString(), productName, CreaturesConfig._connectTarget.ToString(), trans_id, productId);
		}		
		else
		{
			ServiceModule.NativeLogError(" Err> ResponsePurchaseInfo () : " + errorCode.ToString());

			string popup_text = "";

			// Only three error codes have their own text; every other code shows "Error :
			// Unknown".
			switch (errorCode)
			{
			case ErrorCode.kFieldMissing:
				popup_text = "Error : Field Missing";
				break;
			case ErrorCode.kInvalidShopItemID:
				popup_text = "Error : Invalid ShopItem";
				break;
			case ErrorCode.kCannotBought:
				popup_text = "Error : Cannot Bought";
				break;
			default:
				popup_text = "Error : Unknown";
				break;
			}

			GlobalSystemPopup.OpenPopup(true);
			GlobalSystemPopup.SetPopup("!", popup_text, false);
		}
	}

	private int GetPriceAmount(int tierId)
	{
		float amount = 0;
		if(CreaturesConfig.marketCurrencyCode.Equals("CNY"))
		{
			amount = TableTierPrice.GetCurrencyCNY(tierId);
		}
		else
		{
			amount = TableTierPrice.GetCurrencyUSD(tierId);

		}
		
		// Convert.ToInt32 rounds the float to a whole number before it is scaled, so a tier price
		// of 6 gives 600.
		return Convert.ToInt32(amount) * 100;
	}
}
