/*
 * Runs an in-game purchase through a native wallet. PurchaseGood asks the game server for a
 * transaction id for the item last picked in PurchaseManager. The response handler then prices
 * that item from the store tables and opens the wallet with the id and a JSON description.
 * InitializePurchase has to run first, because GetPriceAmount picks the VND or USD price column by
 * the currency code it sets. Server errors end in a system popup, while a null response or a price
 * under 1 is only logged.
 */
using System;
using System.Collections.Generic;
using creatures;
using Creatures;
using NorreNor;
using ErrorCode = creatures.ErrorCode;
using UnityEngine;

public class OblerexPurchase : IPurchase {

	/// <summary>
	/// Reports ready at once, since no store connection is made here.
	/// </summary>
	public override bool IsInitializedPurchase { get { return true; } }

	//-----------------------------------------------------
	public override void InitializePurchase () {
		// VNM and AUDIT price in VND and every other nation in USD; GetPriceAmount reads this code
		// back when pricing.
		switch (CreaturesConfig.serviceNation) {
		case ServiceNations.VNM:
		case ServiceNations.AUDIT:
			CreaturesConfig.marketCurrencyCode = "VND";
			break;
		default:
			CreaturesConfig.marketCurrencyCode = "USD";
			break;
		}
	}

	//-----------------------------------------------------
	public override void PurchaseGood (int storeTableId, int eventId) {
		// The storeTableId argument is not used: the item and popup come from the last values
		// recorded in PurchaseManager, so those must be set before this call.
		RequestPurchaseInfo (PurchaseManager.lastPurchaseItemNo, PurchaseManager.lastPopupSeq, eventId);
	}


    //-----------------------------------------------------
    private void RequestPurchaseInfo (int shop_data_id, int popup_seq, int eventId) {
        Request msg = new Request();
        msg.buy_item_info = new Request.BuyItemInfo();
        msg.buy_item_info.shop_data_id = shop_data_id;
        msg.buy_item_info.popup_seq = popup_seq;
		// Android sends GOOGLE as the store code; every other platform, the editor included, sends
		// IOS.
		if (Application.platform == RuntimePlatform.Android) {
			msg.buy_item_info.store_code = StoreCode.GOOGLE;
		} else {
			msg.buy_item_info.store_code = StoreCode.IOS;
		}

		//할인 행사 처리.
		if (eventId > 0) {
			msg.buy_item_info.event_id = eventId;
		}
        // The reply arrives later in ResponsePurchaseInfo, which starts the wallet.
        NetSingleton<GameNetHandler_Clone>.instance.Send(
            C2S_Command.GET_ZALO_PURCHASE_INFO, 
            msg, 
            ResponsePurchaseInfo,
            true, 
            EncryptionMode.kNone 
        );
    }

    //-----------------------------------------------------
    private void ResponsePurchaseInfo (Response msg) {
        if (msg == null) {
            ServiceModule.NativeLogError(" Err> ResponsePurchaseInfo () : msg is null");
            return;
        }

        ErrorCode result = (ErrorCode)msg.error_code;
        if (ErrorCode.kSuccessful == result) {
            //메시지 처리.
            string transRes = msg.zalo_purchase_txn_id.ToString();

            ServiceModule.NativeLog(" Log> ResponsePurchaseInfo () - trans id : " + transRes);

            // 결제 요청            
            string sNsID = AccountInfo.instance.mySnsID;
            // The item number gives a store table id, which gives both the product id and the
            // price tier, and the tier gives the amount.
            int storeTbleId = TableShop.GetStoreTableId(PurchaseManager.lastPurchaseItemNo);
            string strGoodsID = ServiceModule.GetProductID(storeTbleId);
            int priceTierId = TableStoreInfo.GetPriceTierNo(storeTbleId);
            int amount = GetPriceAmount (priceTierId);
            // A missing or zero price stops before the wallet opens, leaving only a log entry.
            if(amount < 1) {
                ServiceModule.NativeLogError(" Err> Oblerex PurchaseGood () : Amount less 1. storeTableId:" + storeTbleId);
                return;
            }

            Dictionary<string, string> payload = new Dictionary<string, string> ();
			// The description marks every connect target other than live as a test payment. It
			// also carries the shop item and popup numbers so the payment can be matched to the
			// purchase.
			if(CreaturesConfig._connectTarget == ConnectTarget.live) {
	            payload.Add ("test", "false");
			} else {
				payload.Add ("test", "true");
			}
            payload.Add ("shop_data_id", PurchaseManager.lastPurchaseItemNo.ToString());
            payload.Add ("popup_seq", PurchaseManager.lastPopupSeq.ToString ());
            string itemDescription = ANMiniJSON.Json.Serialize (payload);
            // Only the item equal to TableInitCost's SMS purchase item for 1 opens the direct SMS
            // wallet; all others open the regular wallet with the same arguments.
            if (PurchaseManager.lastPurchaseItemNo == TableInitCost.GetSmsPurchaseItemNo(1))
            {
                OblerexNativeProxy.ShowWalletDirectSMS(sNsID, amount, strGoodsID, transRes, itemDescription);
            }
            else
            {
                OblerexNativeProxy.ShowWallet(sNsID, amount, strGoodsID, transRes, itemDescription);
            }
            
           
        } else {
            ServiceModule.NativeLogError(" Err> ResponsePurchaseInfo () : " + result.ToString());

            string errorString;
            // Three known server error codes get a short text; any other code shows "Error :
            // Unknown".
            switch (result)
            {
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

            GlobalSystemPopup.OpenPopup(true);
            GlobalSystemPopup.SetPopup("!", errorString, false);
        }
    
    }
    
    //-----------------------------------------------------
    private int GetPriceAmount(int tierId)
    {
		float price;
        if (CreaturesConfig.marketCurrencyCode.Equals("VND"))
        {
            price = TableTierPrice.GetCurrencyVND(tierId); 
        } 
        else
        {
            price = TableTierPrice.GetCurrencyUSD(tierId); 
        }
        // Convert.ToInt32 rounds half to even, so a price of 2.5 gives 2 and 3.5 gives 4.
        return System.Convert.ToInt32(price);
    }

}
