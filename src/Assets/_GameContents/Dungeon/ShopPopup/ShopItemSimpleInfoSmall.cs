using System;

namespace Creatures
{
	/// <summary>
	/// 던전 안 상점(DungeonShopPopup)의 상품 한 줄 : 이름, 그림, 가격(현금 상품은 마켓 통화), 보너스, 품절, 첫 구매 표시.
	/// 부품 번호는 ShopItemSimpleInfo 와 같다.
	/// </summary>
	public class ShopItemSimpleInfoSmall : SimpleInfoBase
	{
		enum Parts
		{
			Background = 0,
			FirstTitle = 1,
			Price = 2,
			Currency = 3,
			ExchangeIcon = 4,
			ItemIcon = 5,
			Bonus = 10,
			SoldOut = 11,
			FirstIcon = 16,
		}

		UISprite _backgroundImg;
		UILabel _firstTitle;
		UILabel _price;
		UILabel _currency;
		UISprite _exchangeIcon;
		UISprite _itemIcon;
		UILabel _bonus;
		UISprite _soldout;
		UnityEngine.GameObject _firstIcon;

		int _firstPurchaseNumber = -1;

		protected override void OnInitialize()
		{
			_backgroundImg = GetPart<UISprite>(Parts.Background);
			_firstTitle = GetPart<UILabel>(Parts.FirstTitle);
			_price = GetPart<UILabel>(Parts.Price);
			_currency = GetPart<UILabel>(Parts.Currency);
			_exchangeIcon = GetPart<UISprite>(Parts.ExchangeIcon);
			_itemIcon = GetPart<UISprite>(Parts.ItemIcon);
			_bonus = GetPart<UILabel>(Parts.Bonus);
			_soldout = GetPart<UISprite>(Parts.SoldOut);
			_firstIcon = GetPart<UnityEngine.GameObject>(Parts.FirstIcon);
		}

		protected override void OnSetSimpleInfo(DataStructBase data)
		{
			ShopItemDataSmall shopItemData = (ShopItemDataSmall)data;
			TableShopData tableShopData = TableShop.GetData(shopItemData._tableNo);

			_backgroundImg.spriteName = tableShopData.productBackGround;
			_firstTitle.text = tableShopData.productName;
			_itemIcon.spriteName = tableShopData.productImage;

			_currency.text = string.Empty;
			if (tableShopData.buyCostType == ItemType.Cash)
			{
				_exchangeIcon.gameObject.SetActive(false);
				SetMarketPrice(tableShopData.buyCostAmount);
			}
			else
			{
				_exchangeIcon.gameObject.SetActive(true);
				_exchangeIcon.spriteName = Util.GameContents.GetItemTypeSpriteName(tableShopData.buyCostType, -1);
				_price.text = UI.AddThousandComma(tableShopData.buyCostAmount);
			}

			_bonus.gameObject.SetActive(" " != tableShopData.productBonusValue);
			_bonus.text = Util.Text.StringFormat(new string[] { "+", tableShopData.productBonusValue });

			_soldout.gameObject.SetActive(shopItemData._isSoldOut);

			RefreshFirstIcon(tableShopData);
		}

		// 현금 상품 : 가격대(TableStoreInfo)의 마켓 통화 가격
		void SetMarketPrice(int storeTableId)
		{
			string[] tier = TableStoreInfo.GetPriceTier(storeTableId).Split(new string[] { "Tier" }, StringSplitOptions.RemoveEmptyEntries);
			if (tier.Length == 0)
			{
				return;
			}

			float price = GSingleton<PurchaseManager>.instance.GetMarketCurrencyPrice(Convert.ToInt32(tier[0]));
			_price.text = price < 1 ? price.ToString() : GSingleton<PurchaseManager>.instance.GetNumberWithQ(price);
			_currency.text = GSingleton<PurchaseManager>.instance.GetMarketCurrencyText();
		}

		/// <summary>
		/// 목록에서 몇 번째 상품인지 : 서버가 준 첫 구매 목록(first_purchase_index)에 있으면 이미 첫 구매를 한 것이다
		/// </summary>
		public void SetFirstPurchaseNumber(int goodsNum)
		{
			_firstPurchaseNumber = goodsNum;

			ShopItemDataSmall shopItemData = (ShopItemDataSmall)infoData;
			RefreshFirstIcon(TableShop.GetData(shopItemData._tableNo));
		}

		void RefreshFirstIcon(TableShopData tableShopData)
		{
			bool isShow = tableShopData.productBadgeShow == ProductBadgeType.First
				&& !GSingleton<StorageUser>.instance.first_purchase_index.Contains(_firstPurchaseNumber);
			_firstIcon.SetActive(isShow);
		}
	}
}
