/*
 * Sells items through iOS StoreKit. SetProductItems registers the nation's iOS product ids, hooks
 * the StoreKit callbacks and loads the store. PurchaseGood asks the game server for a transaction
 * id, and the response saves it, opens a wait overlay and buys the product. When StoreKit reports
 * a purchase or restore, a coroutine waits 1.5 seconds and loads the local receipt, refreshing it
 * if absent. The receipt is then posted with the saved id to a receipt-check page chosen by nation
 * and connect target. A failed transaction or refresh closes the overlay and clears
 * _isIOSPurchase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using SA.Common.Models;

using Creatures;
using creatures;
using NorreNor;
using ErrorCode = creatures.ErrorCode;


public class UMIosPurchase : UMGooglePurchase {
	
	/// <summary>
	/// Id of the wait overlay shown while an iOS purchase runs; the same id closes it.
	/// </summary>
	public static int IOS_WAIT_COLLIDER = 105;
	/// <summary>
	/// Kept apart from the base class's _server_seq: only this class's response sets it, and only
	/// ValidationPurchase reads it.
	/// </summary>
	private static string _serverSeq = string.Empty;
	/// <summary>
	/// Set true when a StoreKit buy starts; this file clears it only when a transaction or a
	/// receipt refresh fails.
	/// </summary>
	public static bool _isIOSPurchase = false;
	/// <summary>
	/// The pending receipt coroutine, kept so a newer transaction restarts the delay instead of
	/// running a second one.
	/// </summary>
	private static Coroutine corotine;

	/// <summary>
	/// Ready once StoreKit reports the store as loaded.
	/// </summary>
	public override bool IsInitializedPurchase { get { return IOSInAppPurchaseManager.Instance.IsStoreLoaded; }  }

	//-----------------------------------------------------
	public override void InitializePurchase () {
		// KOR on iOS uses its own USD_KORIOS code rather than KRW, and MJ uses CNY.
		switch (CreaturesConfig.serviceNation) {
		case ServiceNations.KOR:
			CreaturesConfig.marketCurrencyCode = "USD_KORIOS";
			break;
		case ServiceNations.MJ:
			CreaturesConfig.marketCurrencyCode = "CNY";
			break;
		case ServiceNations.GODLIKE:
			CreaturesConfig.marketCurrencyCode = "THB";
			break;
		default:
			CreaturesConfig.marketCurrencyCode = "USD";
			break;
		}
	}
	
	//-----------------------------------------------------
	public static void SetProductItems () {

		Dictionary<int, TableStoreInfoData> sheet = new Dictionary<int, TableStoreInfoData>();
		sheet = TableStoreInfo.GetSheet ();

		// Only rows whose store type matches the nation's charge category add their iOS product
		// id; unlisted nations use the Global category.
		foreach (var item in sheet.Values) {

			switch (CreaturesConfig.serviceNation) {
			case ServiceNations.KOR:
				if (item.storeType == ShopCategory.ChargeKorGoogle) {
					IOSInAppPurchaseManager.Instance.AddProductId (item.productIdForIOS);
				}
				break;
			case ServiceNations.MJ:
				if (item.storeType == ShopCategory.ChargeMJ) {
					IOSInAppPurchaseManager.Instance.AddProductId (item.productIdForIOS);
				}
				break;
			case ServiceNations.GODLIKE:
				if (item.storeType == ShopCategory.ChargeGL) {
					IOSInAppPurchaseManager.Instance.AddProductId (item.productIdForIOS);
				}
				break;
			default:
				if (item.storeType == ShopCategory.ChargeGlobal) {
					IOSInAppPurchaseManager.Instance.AddProductId (item.productIdForIOS);
				}
				break;
			}		
		}

		// The handlers are attached before LoadStore so the init callback cannot be missed. Each
		// call adds the transaction handler again, so this is meant to run once.
		IOSInAppPurchaseManager.OnStoreKitInitComplete += OnStoreKitInitComplete;
		IOSInAppPurchaseManager.OnTransactionComplete += OnTransactionComplete;
		IOSInAppPurchaseManager.Instance.LoadStore(false);
        Util.LOG.DebugLog(" >>> UMIosPurchase Initialize()");
	}

	//-----------------------------------------------------
	public override void PurchaseGood (int storeTableId, int eventId) {
        // storeTableId is only logged; the request is built from PurchaseManager as on Android,
        // with the IOS store code.
        Util.LOG.DebugLog(" >>> PurchaseGood() : " + storeTableId.ToString());
		Request msg = new Request ();

		msg.buy_item_info = new Request.BuyItemInfo ();
		msg.buy_item_info.shop_data_id = PurchaseManager.lastPurchaseItemNo;
		msg.buy_item_info.popup_seq = PurchaseManager.lastPopupSeq;
		msg.buy_item_info.store_code = StoreCode.IOS;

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
        Util.LOG.DebugLog(" >>> ResponsePurchaseInfo()");
		if (msg == null) {
            Util.LOG.DebugLog(" Err> ResponsePurchaseInfo () : msg is null");
			return;
		}

		ErrorCode result = (ErrorCode)msg.error_code;
		if (ErrorCode.kSuccessful == result) {
			//메시지 처리.
			_serverSeq = msg.purchase_txn_id;
			// 결제 요청
			int storeTbleId = TableShop.GetStoreTableId (PurchaseManager.lastPurchaseItemNo);

			// Priced through the inherited GetPriceAmount, and used only to stop when the price is
			// missing.
			var amount = GetPriceAmount (TableStoreInfo.GetPriceTierNo(storeTbleId));

			if (amount < 1) {
                Util.LOG.DebugLog(" Err> iOS PurchaseGood () : Amount less 1. storeTableId:" + storeTbleId);
				return;
			}

			// The overlay opens before BuyProduct. This file closes it only on a failed
			// transaction or a failed receipt refresh.
			WaitCollider.Open (IOS_WAIT_COLLIDER);
			_isIOSPurchase = true;

			// iOS buys by the table's iOS product id, not by ServiceModule.GetProductID as the
			// Android path does.
			string strGoodsID = TableStoreInfo.GetProductIdForIOS(storeTbleId);
            IOSInAppPurchaseManager.Instance.BuyProduct(strGoodsID);
            Util.LOG.DebugLog(" >>> BuyProduct");
		} else {
            Util.LOG.DebugLog(" Err> ResponsePurchaseInfo () : " + result.ToString());

			string errorString;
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
	private static void ValidationPurchase (string resultReceipt) {
		Util.LOG.DebugLog(" >>> ValidationPurchase()");

		string requestURL = string.Empty;
		// Starts as kor_payment, so a nation missing from the switch uses the KOR directory.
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
        case ServiceNations.MJ:
            dir = "mj_payment";
            break;
		}
        
		// Global shares the KOR hosts but keeps its own directory. A nation or target not listed
		// leaves the URL empty, and it goes to ReceiptCheckURL as it is.
		switch (CreaturesConfig.serviceNation) {
		case ServiceNations.Global:
		case ServiceNations.KOR:
			switch (CreaturesConfig._connectTarget) {
			case ConnectTarget.develop:
				requestURL = "http://203.0.113.10/" + dir + "/apple_verify-kor_dev.php";
				break;
			case ConnectTarget.qc:
				requestURL = "http://verify-qc.example:30577/" + dir + "/apple_verify-kor_qc.php";
				break;
			case ConnectTarget.live:
				requestURL = "http://verify-live.example/" + dir + "/apple_verify-kor_live.php";
				break;
			default:
				break;
			}
			break;
		case ServiceNations.MJ:
			switch (CreaturesConfig._connectTarget) {
			case ConnectTarget.develop:
				requestURL = "http://store-test.example/"+dir+"/apple_verify_test.php";
				break;
			case ConnectTarget.qc:
				requestURL = "http://store-test.example/"+dir+"/apple_verify_audit.php";
				break;
			case ConnectTarget.live:
				requestURL = "http://store-live.example/"+dir+"/apple_verify.php";
				break;
			default:
				break;
			}
			break;
		case ServiceNations.GODLIKE:
			switch (CreaturesConfig._connectTarget) {
			case ConnectTarget.develop:
				requestURL = "http://verify-dev.example/" + dir + "/apple_verify-gl_test.php";
				break;
			case ConnectTarget.qc:
				requestURL = "http://verify-qc-th.example/" + dir + "/apple_verify-gl_qc.php";
				break;
			case ConnectTarget.live:
				requestURL = "http://verify-live-th.example/" + dir + "/apple_verify-gl_live.php";
				break;
			default:
				break;
			}
			break;
		}

		requestURL = CreaturesConfig.ReceiptCheckURL(requestURL);
        // Only the receipt length is logged, and a null receipt counts as 0.
        Util.LOG.DebugLog(" >>> Receipt length : " + (resultReceipt == null ? 0 : resultReceipt.Length));

        // seq links the receipt to the server transaction from the last ResponsePurchaseInfo.
        var parms = new Dictionary<string, string>
			{
			{ "seq", _serverSeq },
			{ "receipt", resultReceipt }
			};

        MonoSingleton<HTTPHandler>.instance.Post(
			100, 
			requestURL,
			parms
		);        
        Util.LOG.DebugLog(" >>> Post()");
	}

	private static void OnStoreKitInitComplete(Result result) {
		// Unsubscribes first so that only one init result is handled; the result is only logged.
		IOSInAppPurchaseManager.OnStoreKitInitComplete -= OnStoreKitInitComplete;
		if(result.IsSucceeded) {

			int avaliableProductsCount = 0;
			// Counts the products StoreKit marks available; for example, 3 available of 5
			// registered logs 3.
			foreach(IOSProductTemplate tpl in IOSInAppPurchaseManager.Instance.Products) {
				if(tpl.IsAvaliable) {
					avaliableProductsCount++;
				}
			}
            Util.LOG.DebugLog("StoreKit Init Succeeded Available products count: " + avaliableProductsCount);
		} else {
            Util.LOG.DebugLog("StoreKit Init Failed / Error code: " + result.Error.Code + "\nError description:" + result.Error.Message);
		}     
	}

	private static void OnTransactionComplete(IOSStoreKitResult result) {
        Util.LOG.DebugLog("OnTransactionComplete: " + result.ProductIdentifier);
		Util.LOG.DebugLog ("OnTransactionComplete: state: " + result.State);

		// Purchased and Restored both lead to receipt validation; Deferred waits for a later
		// callback.
		switch (result.State) {
		case InAppPurchaseState.Purchased:
		case InAppPurchaseState.Restored:
			// A delay already running is stopped, so two transactions close together produce a
			// single receipt post.
			if (corotine != null)
				StaticCoroutine.DoStopCoroutine (corotine);
			corotine = StaticCoroutine.DoCoroutine (DelayRetrieveReceipt ());
			break;
		case InAppPurchaseState.Deferred:
			break;
		case InAppPurchaseState.Failed:
			Util.LOG.DebugLog("Transaction failed with error, code: " + result.Error.Code);
			Util.LOG.DebugLog("Transaction failed with error, description: " + result.Error.Message);
			WaitCollider.Close (IOS_WAIT_COLLIDER);
			_isIOSPurchase = false;
			// Only error code 4 shows the FailedPayment popup; any other failure just closes the
			// overlay.
			if(result.Error.Code == 4)
				InstancePopup.OpenAndSetPopup ("FailedPayment", true, 3.0f);
			break;
		default:
			break;
		}

		if(result.State == InAppPurchaseState.Failed) {
            Util.LOG.DebugLog("Transaction Failed / Error code: " + result.Error.Code + "\nError description:" + result.Error.Message);
		} else {
            Util.LOG.DebugLog("Store Kit Response / product: " + result.ProductIdentifier + " state: " + result.State.ToString());
		}  
	}

	private static IEnumerator DelayRetrieveReceipt() {
		// The receipt is read only after a 1.5 second wait.
		yield return new WaitForSeconds(1.5f);

		// Subscribed before the request so the loaded result cannot be missed; OnReceiptLoaded
		// removes it again.
		ISN_Security.OnReceiptLoaded += OnReceiptLoaded;
		ISN_Security.Instance.RetrieveLocalReceipt();
         
	}

	private static void OnReceiptLoaded(ISN_LocalReceiptResult result) {
		Util.LOG.DebugLog ("OnReceiptLoaded()");
		ISN_Security.OnReceiptLoaded -= OnReceiptLoaded;
		// A present receipt is validated. Otherwise a refresh is requested, and a successful
		// refresh loads the receipt again through this same handler.
		if(result.Receipt != null) {
			ValidationPurchase(result.ReceiptString);
		} else {
			ISN_Security.OnReceiptRefreshComplete += OnReceiptRefreshComplete;
			ISN_Security.Instance.StartReceiptRefreshRequest();
		}
	}
	private static void OnReceiptRefreshComplete(Result res) {
		Util.LOG.DebugLog ("OnReceiptRefreshComplete()");
		ISN_Security.OnReceiptRefreshComplete -= OnReceiptRefreshComplete;
		if(res.IsSucceeded) {
			Util.LOG.DebugLog ("res.IsSucceede : true");
			ISN_Security.OnReceiptLoaded += OnReceiptLoaded;
			ISN_Security.Instance.RetrieveLocalReceipt();
		} else {
			// A failed refresh ends the purchase: the overlay closes, the flag clears and
			// FailedPayment shows for 3 seconds.
			WaitCollider.Close (IOS_WAIT_COLLIDER);
			_isIOSPurchase = false;
			InstancePopup.OpenAndSetPopup ("FailedPayment", true, 3.0f);
		}
	}
}
