/*
 * Sells items through Google Play billing. InitializePurchase sets the currency and license key,
 * adds the listeners and connects; once connected, product details are fetched and any purchases
 * still in the inventory are consumed. PurchaseGood asks the game server for a transaction id, and
 * the response stores it in _server_seq and starts the Play purchase. The purchased callback then
 * posts the order id, SKU and token, with that seq, to a receipt-check page chosen by nation and
 * connect target. UMIosPurchase derives from this class.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using creatures;
using Creatures;
using NorreNor;
using ErrorCode = creatures.ErrorCode;

public class UMGooglePurchase : IPurchase {

	/// <summary>
	/// Server transaction id from the latest successful purchase-info reply; it is empty until the
	/// first one and is overwritten by each later one.
	/// </summary>
	public static string _server_seq = string.Empty;
	/// <summary>
	/// Ready only once the billing client reports a connection.
	/// </summary>
	public override bool IsInitializedPurchase { get { return UM_InAppPurchaseManager.Client.IsConnected; } }

	//-----------------------------------------------------
	public override void InitializePurchase () {

		switch (CreaturesConfig.serviceNation) {
		case ServiceNations.KOR:
			CreaturesConfig.marketCurrencyCode = "KRW";
			break;
		case ServiceNations.GODLIKE:
			CreaturesConfig.marketCurrencyCode = "THB";
			break;
		default:
			CreaturesConfig.marketCurrencyCode = "USD";
			break;
		}
		// Nations other than KOR, GODLIKE and Global keep whatever public key is already in the
		// settings.
		if (ServiceNations.KOR == CreaturesConfig.serviceNation) {
                AndroidNativeSettings.Instance.base64EncodedPublicKey = "YOUR_KOR_GOOGLE_PLAY_LICENSE_KEY";
		}	else if(ServiceNations.GODLIKE == CreaturesConfig.serviceNation) {  
            AndroidNativeSettings.Instance.base64EncodedPublicKey = "YOUR_TH_GOOGLE_PLAY_LICENSE_KEY";
		} else if(ServiceNations.Global == CreaturesConfig.serviceNation) {
			AndroidNativeSettings.Instance.base64EncodedPublicKey = "YOUR_GLOBAL_GOOGLE_PLAY_LICENSE_KEY";
		}

		AndroidInAppPurchaseManager.Client.AddProduct ("creatures_item_000");
		// Both handlers run on connection; the second one removes itself after its first call.
		UM_InAppPurchaseManager.Client.OnServiceConnected += OnConnectFinished;
		UM_InAppPurchaseManager.Client.OnServiceConnected += OnBillingConnectFinishedAction;
		AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;

		// Connect comes after the subscriptions so the connection callbacks cannot be missed.
		UM_InAppPurchaseManager.Client.Connect ();
	}

	/// <summary>
	/// Static so it can hang on the static purchase event; nation and target are read when the
	/// callback fires.
	/// </summary>
	private static void OnProductPurchased(BillingResult result) {
        if (result.IsSuccess) {
			string requestURL = string.Empty;
			// dir starts as kor_payment, so a nation missing from the switch uses the KOR
			// directory.
			string dir = "kor_payment";

			switch (CreaturesConfig.serviceNation) {
			case ServiceNations.KOR:
				dir = "kor_payment";
				break;
			case ServiceNations.GODLIKE:
				dir = "gl_payment";
				break;
			case ServiceNations.Global:
				dir = "global_payment";
				break;
			}
                
			// GODLIKE has its own hosts; every other nation uses the KOR hosts with its own dir.
			if (ServiceNations.GODLIKE == CreaturesConfig.serviceNation) {
				switch(CreaturesConfig._connectTarget)
				{
				case ConnectTarget.develop:
					requestURL = "http://verify-dev.example/"+ dir +"/google_verify-gl_test.php";
					break;
				case ConnectTarget.qc:
					requestURL = "http://verify-qc-th.example/"+ dir +"/google_verify-gl_qc.php";
					break;
				case ConnectTarget.live:
					requestURL = "http://verify-live-th.example/"+ dir +"/google_verify-gl_live.php";
					break;
				default:
					break;
				}
			} else {
				switch(CreaturesConfig._connectTarget)
				{
				case ConnectTarget.develop:
					requestURL = "http://203.0.113.10/"+ dir +"/google_verify-kor_dev.php";
					break;
				case ConnectTarget.qc:
					requestURL = "http://verify-qc.example:30577/"+ dir +"/google_verify-kor_qc.php";
					break;
				case ConnectTarget.live:
					requestURL = "http://verify-live.example/"+ dir +"/google_verify-kor_live.php";
					break;
				default:
					break;
				}
			}
			// An unknown connect target leaves the URL empty, and the purchase is then not
			// reported.
			if (requestURL == string.Empty) {
				return;
			}
			requestURL = CreaturesConfig.ReceiptCheckURL(requestURL);

			// seq ties the Play order to the server transaction saved by ResponsePurchaseInfo.
			var parms = new Dictionary<string, string>
				{
					{ "seq", _server_seq }, // 순차증가
					{ "orderId", result.Purchase.OrderId }, //구글 주문번호
					{ "productId", result.Purchase.SKU }, //상품코드    
					{ "purchaseToken", result.Purchase.Token }, //영수증코드    
				};
        
            // Failed billing results fall through and do nothing.
            MonoSingleton<HTTPHandler>.instance.Post (
				100, 
				requestURL,
				parms
			); 
		} else {

		}
	}

	//-----------------------------------------------------
	public override void PurchaseGood (int storeTableId, int eventId)
	{
		// storeTableId is not used; the item and popup come from PurchaseManager.
		Request msg = new Request ();

		msg.buy_item_info = new Request.BuyItemInfo ();
		msg.buy_item_info.shop_data_id = PurchaseManager.lastPurchaseItemNo;
		msg.buy_item_info.popup_seq = PurchaseManager.lastPopupSeq;
		msg.buy_item_info.store_code = StoreCode.GOOGLE;

		//할인 행사 처리.
		if (StorageUser.instance.substacnePackageEventId > -1
			&& (TableShop.GetItem (PurchaseManager.lastPurchaseItemNo) == ItemType.SubstancePackageItem)) {
			msg.buy_item_info.event_id = StorageUser.instance.substacnePackageEventId;
		} else if (eventId > 0) {
			msg.buy_item_info.event_id = eventId;
		}
        NetSingleton<GameNetHandler_Clone>.instance.Send (C2S_Command.GET_PURCHASE_INFO, 
			msg, 
			ResponsePurchaseInfo, 
			true, 
			EncryptionMode.kNone);
	}

	//-----------------------------------------------------
	private void ResponsePurchaseInfo (Response msg) {
		if (msg == null) {
			ServiceModule.NativeLogError(" Err> ResponsePurchaseInfo () : msg is null");
			return;
		}

		ErrorCode result = (ErrorCode)msg.error_code;
		// On success the transaction id is kept before the Play purchase starts, because
		// OnProductPurchased sends it with the receipt.
		if (ErrorCode.kSuccessful == result) {
			//메시지 처리.
			_server_seq = msg.purchase_txn_id;
			// 결제 요청
			int storeTbleId = TableShop.GetStoreTableId (PurchaseManager.lastPurchaseItemNo);
			string strGoodsID = ServiceModule.GetProductID(storeTbleId);
			int priceTierId = TableStoreInfo.GetPriceTierNo(storeTbleId);
			// The amount only blocks a missing price; Purchase is given just the product id.
			int amount = GetPriceAmount (priceTierId);
			if (amount < 1) {
				ServiceModule.NativeLogError(
					" Err> One PurchaseGood () : Amount less 1. storeTableId:" 
					+ storeTbleId);
				return;
			}

			AndroidInAppPurchaseManager.Client.Purchase(strGoodsID);
				
		} else {
			ServiceModule.NativeLogError(" Err> ResponsePurchaseInfo () : " + result.ToString());

			string errorString;
			// Known server error codes get a short text, and any other code shows "Error :
			// Unknown".
			switch (result) {
			case ErrorCode.kFieldMissing: //필드 미설정
				errorString = "Error : Field Missing";
				break;
			case ErrorCode.kInvalidShopItemID: //판매중인 상품이 아님 (shop_table)
				errorString = "Error : Invalid ShopItem";
				break;
			case ErrorCode.kCannotBought: //구매 조건이 충족되지 않음 (구매횟수 초과, 은화 부족, 레벨 충족)
				errorString = "Error : Cannot Bought";
				break;
			default:
				errorString = "Error : Unknown";
				break;
			}

			GlobalSystemPopup.OpenPopup (true);
			GlobalSystemPopup.SetPopup ("!", errorString, false);
		}

	}

	//-----------------------------------------------------
	private void OnConnectFinished (UM_BillingConnectionResult result) {
		// A successful connection fetches product details; the finished handler then consumes what
		// the inventory holds.
		if (result.isSuccess) {
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
			AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
		} else {

		}
	}

	/// <summary>
	/// Fetches product details again and consumes every inventory product marked purchased, so each
	/// can be bought again.
	/// </summary>
	public static void ReSet()
	{
		AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
		foreach( GoogleProductTemplate tpl in AndroidInAppPurchaseManager.Client.Inventory.Products){
            if( AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(tpl.SKU)){
                AndroidInAppPurchaseManager.Client.Consume(tpl.SKU);
            }
        }
	}

	private void OnPurchaseFlowFinishedAction(UM_PurchaseResult result) {

	}

	//-----------------------------------------------------
	private void OnBillingConnectFinishedAction (UM_BillingConnectionResult result) {
		// Removing itself on its first call makes it run at most once per subscription.
		UM_InAppPurchaseManager.Client.OnServiceConnected -= OnBillingConnectFinishedAction;
		if (result.isSuccess) {
		}  else {
		}
	}

	//-----------------------------------------------------
	private static void OnRetrieveProductsFinised(BillingResult result) {
        // After a successful retrieval every purchase still in the inventory is consumed.
        if (result.IsSuccess) {
            for (int i = 0; i < AndroidInAppPurchaseManager.Client.Inventory.Purchases.Count; i++)
            {
                string sku = AndroidInAppPurchaseManager.Client.Inventory.Purchases[i].SKU;
                AndroidInAppPurchaseManager.Client.Consume(sku);
            }
		} else {
			
		}
	}

	//-----------------------------------------------------
	public int GetPriceAmount (int tierId) {
		// PurchaseManager gives the price in the current market currency; Convert.ToInt32 then
		// rounds half to even, so 2.5 gives 2.
		float price = GSingleton<PurchaseManager>.instance.GetMarketCurrencyPrice(tierId);
		return System.Convert.ToInt32(price);
	}
}
