using System.Collections.Generic;
using creatures;
using NorreNor;

namespace Creatures
{
	/// <summary>
	/// 상점 구매 창구.
	/// 게임 재화(보석, 골드, CP ...)로 사는 상품은 BUY_SHOP_ITEM 을 보내고 그 응답을 부른 쪽에 넘긴다.
	/// 현금 상품은 마켓의 결제 모듈(IPurchase)에 맡긴다. 결제가 끝나면 서버가 알림(NOTIFY_PURCHASE_ITEM)으로 상품을 주고,
	/// DefaultCallback 이 그 알림을 구매를 청한 쪽에 넘긴다.
	/// 재화가 모자라거나 결제 모듈이 없으면 false (부른 쪽이 상점을 연다).
	/// </summary>
	public class PurchaseManager : GSingleton<PurchaseManager>
	{
		public static int lastPurchaseItemNo = -1;     // 마지막으로 산 상품 (TableShop 번호)
		public static int lastPopupSeq = 0;            // 그 상품을 연 팝업 순번

		IPurchase _purchase;
		ResponseDelegate _purchaseCallBack;             // 현금 결제의 끝을 기다리는 쪽

		public PurchaseManager()
		{
			switch (CreaturesConfig.MarketPlatform)
			{
				case MarketPlatform.IOS:
					_purchase = new UMIosPurchase();
					UMIosPurchase.SetProductItems();
					break;
				case MarketPlatform.OBLEREX:
					_purchase = new OblerexPurchase();
					break;
				case MarketPlatform.MJ:
					_purchase = new MJPurchase();
					break;
				case MarketPlatform.None:
				case MarketPlatform.GOOGLE:
				case MarketPlatform.EDITOR:
					// 마켓이 정해지지 않은 때(에디터)도 안드로이드 빌드의 구글 마켓으로 산다
					_purchase = new UMGooglePurchase();
					break;
				default:
					// 이 마켓의 결제 모듈은 없다 : 현금 상품은 살 수 없다
					break;
			}
		}

		#region 구매
		public bool ProductBuy(int shopNo, ResponseDelegate callBack, int eventPrice = 0, int selectedShopItem = -1, int popupSeq = 0, int eventId = 0)
		{
			lastPurchaseItemNo = shopNo;
			lastPopupSeq = popupSeq;

			if (TableShop.GetBuyCostType(shopNo) == ItemType.Cash)
			{
				if (null == _purchase || !_purchase.IsInitializedPurchase)
				{
					return false;
				}

				_purchaseCallBack = callBack;
				_purchase.PurchaseGood(TableShop.GetStoreTableId(shopNo), eventId);
				return true;
			}

			if (!Util.GameContents.LackGoodsCheck(shopNo, eventPrice))
			{
				return false;
			}

			Request req = MakeBuyRequest(shopNo);
			req.buy_item_info.popup_seq = popupSeq;
			if (eventId > 0)
			{
				req.buy_item_info.event_id = eventId;
			}
			// VIP 상점 상품은 목록의 몇 번째 상품인지 함께 보낸다
			if (TableShop.GetShopEventGroup(shopNo) == ProductType.Vip && selectedShopItem >= 0)
			{
				req.buy_item_info.vip_order_id = selectedShopItem;
			}
			SendBuy(req, callBack);
			return true;
		}

		// 무료 뽑기 : 값을 치르지 않으므로 재화를 보지 않는다 (무료인지는 서버가 안다)
		public bool FreeProductBuy(int shopNo, ResponseDelegate callBack, int selectedShopItem)
		{
			lastPurchaseItemNo = shopNo;
			lastPopupSeq = 0;

			SendBuy(MakeBuyRequest(shopNo), callBack);
			return true;
		}

		// 합치기 : 두 크리처(장비)를 재료로 사는 상품
		public bool MixCreature(int shopNo, int baseId, int feedId, ResponseDelegate callBack)
		{
			if (!BuyableByGoods(shopNo))
			{
				return false;
			}

			Request req = MakeBuyRequest(shopNo);
			req.buy_item_info.base_creature_id = baseId;
			req.buy_item_info.feed_creature_id = feedId;
			SendBuy(req, callBack);
			return true;
		}

		// 다시 합치기 : 방금 합친 크리처를 다시 합친다
		public bool ReMixCreature(int shopNo, ResponseDelegate callBack, CreatureData data)
		{
			if (!BuyableByGoods(shopNo))
			{
				return false;
			}

			Request req = MakeBuyRequest(shopNo);
			req.buy_item_info.base_creature_id = data.creatureId;
			SendBuy(req, callBack);
			return true;
		}

		public bool ReMixItem(int shopNo, ResponseDelegate callBack, ItemData data)
		{
			if (!BuyableByGoods(shopNo))
			{
				return false;
			}

			Request req = MakeBuyRequest(shopNo);
			req.buy_item_info.base_creature_id = data.itemId;
			SendBuy(req, callBack);
			return true;
		}

		// 특수 조합 : 재료 크리처들로 조합법(mix recipe)의 크리처를 얻는다
		public bool SpecialMixCreature(int shopNo, List<int> mixInvenId, int mixRecipeNo, ResponseDelegate callBack)
		{
			if (!BuyableByGoods(shopNo))
			{
				return false;
			}

			Request req = MakeBuyRequest(shopNo);
			req.buy_item_info.creature_list = new List<int>(mixInvenId);
			req.buy_item_info.mix_recipe_id = mixRecipeNo;
			SendBuy(req, callBack);
			return true;
		}

		// 장비 해제권 : 크리처의 그 자리 장비를 벗긴다 (부른 쪽이 재화를 먼저 본다)
		public void ItemUnEquip(int shopNo, int creatureNo, ItemSlot slot, ResponseDelegate callBack)
		{
			if (!BuyableByGoods(shopNo))
			{
				return;
			}

			Request req = MakeBuyRequest(shopNo);
			req.buy_item_info.equip_creature_id = creatureNo;
			req.buy_item_info.equip_item_slot = slot;
			SendBuy(req, callBack);
		}

		// 길드 이름 변경권 (부른 쪽이 재화를 먼저 본다)
		public void ChangeGuildName(int shopNo, string guildName, ResponseDelegate callBack)
		{
			if (!BuyableByGoods(shopNo))
			{
				return;
			}

			Request req = MakeBuyRequest(shopNo);
			req.buy_item_info.change_name = guildName;
			SendBuy(req, callBack);
		}

		bool BuyableByGoods(int shopNo)
		{
			lastPurchaseItemNo = shopNo;
			lastPopupSeq = 0;

			return Util.GameContents.LackGoodsCheck(shopNo);
		}

		Request MakeBuyRequest(int shopNo)
		{
			Request req = new Request();
			req.buy_item_info = new Request.BuyItemInfo();
			req.buy_item_info.shop_data_id = shopNo;
			return req;
		}

		void SendBuy(Request req, ResponseDelegate callBack)
		{
			NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.BUY_SHOP_ITEM, req, callBack, true, EncryptionMode.kNone);
		}
		#endregion

		/// <summary>
		/// 현금 결제로 산 상품이 왔다는 서버 알림 (NOTIFY_PRE_PURCHASE, NOTIFY_PURCHASE_ITEM).
		/// 결제를 기다리던 쪽이 있으면 그쪽에, 없으면 보석과 VIP 만 고친다.
		/// </summary>
		public static void DefaultCallback(Response msg)
		{
			WaitCollider.Close(UMIosPurchase.IOS_WAIT_COLLIDER);
			WaitCollider.Close(MJPurchase.MJ_PAY_PROC_COLLIDER_KEY);
			UMIosPurchase._isIOSPurchase = false;

			if (msg.shop_data_id > 0)
			{
				lastPurchaseItemNo = msg.shop_data_id;
				lastPopupSeq = msg.popup_seq;
			}

			PurchaseManager manager = instance;
			ResponseDelegate callBack = manager._purchaseCallBack;
			manager._purchaseCallBack = null;
			if (null != callBack)
			{
				callBack(msg);
				return;
			}

			StorageUser.instance.gem = msg.server_gem;
			StorageUser.instance.vipPoint = msg.server_vip_point;
			StorageUser.instance.vipLevel = msg.server_vip_grade;
			if (SceneChanger.curScene == SceneList.Contents)
			{
				ContentsViewBase._topUserInfo.RefreshData();
			}
		}

		#region 마켓 통화 가격 (TableTierPrice)
		// 가격대(Tier) 의 이 마켓 통화 가격
		public float GetMarketCurrencyPrice(int tier)
		{
			switch (CreaturesConfig.marketCurrencyCode)
			{
				case "KRW": return TableTierPrice.GetCurrencyKRW(tier);
				case "USD_KORIOS": return TableTierPrice.GetCurrencyKORIOS(tier);
				case "THB": return TableTierPrice.GetCurrencyTHB(tier);
				case "VND": return TableTierPrice.GetCurrencyVND(tier);
				case "CNY": return TableTierPrice.GetCurrencyCNY(tier);
				case "HKD": return TableTierPrice.GetCurrencyHKD(tier);
				case "TWD": return TableTierPrice.GetCurrencyTWD(tier);
				case "MYR": return TableTierPrice.GetCurrencyMYR(tier);
				case "IDR": return TableTierPrice.GetCurrencyIDR(tier);
				default: return TableTierPrice.GetCurrencyUSD(tier);
			}
		}

		// 가격 앞에 붙는 통화 (한국 앱스토어는 달러로 판다)
		public string GetMarketCurrencyText()
		{
			if (CreaturesConfig.marketCurrencyCode == "USD_KORIOS")
			{
				return "USD";
			}
			return CreaturesConfig.marketCurrencyCode;
		}

		// 세 자리마다 쉼표, 소수는 둘째 자리까지
		public string GetNumberWithQ(float number)
		{
			return number.ToString("#,##0.##");
		}
		#endregion
	}
}
