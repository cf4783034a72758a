using System;
using System.Collections.Generic;

namespace Creatures
{
	/// <summary>
	/// 패키지 상점(ShopPopup)의 상품 한 줄 : 이름, 설명, 그림, 가격(현금 상품은 마켓 통화), 품절, 남은 판매 기간.
	/// 부품 번호는 ShopItemSimpleInfo 와 같다 (설명만 더한다). 물음표 버튼은 패키지 정보(PackageInfoPopup)를 연다.
	/// </summary>
	public class ShopPackageSimpleInfo : SimpleInfoBase
	{
		enum Parts
		{
			Background = 0,
			FirstTitle = 1,
			Price = 2,
			Currency = 3,
			ExchangeIcon = 4,
			ItemIcon = 5,
			ToolTip = 6,
			SoldOut = 11,
			LeftTime = 12,
			QuestionButton = 13,
		}

		UISprite _backgroundImg;
		UILabel _firstTitle;
		UILabel _price;
		UILabel _currency;
		UISprite _exchangeIcon;
		UISprite _itemIcon;
		UILabel _toolTip;
		UISprite _soldout;
		UILabel _leftTime;
		UIButton _questionButton;

		protected override void OnInitialize()
		{
			_backgroundImg = GetPart<UISprite>(Parts.Background);
			_firstTitle = GetPart<UILabel>(Parts.FirstTitle);
			_price = GetPart<UILabel>(Parts.Price);
			_currency = GetPart<UILabel>(Parts.Currency);
			_exchangeIcon = GetPart<UISprite>(Parts.ExchangeIcon);
			_itemIcon = GetPart<UISprite>(Parts.ItemIcon);
			_toolTip = GetPart<UILabel>(Parts.ToolTip);
			_soldout = GetPart<UISprite>(Parts.SoldOut);
			_leftTime = GetPart<UILabel>(Parts.LeftTime);
			_questionButton = GetPart<UIButton>(Parts.QuestionButton);
			EventDelegate.Add(_questionButton.onClick, OpenPackageInfo);
		}

		protected override void OnSetSimpleInfo(DataStructBase data)
		{
			ShopItemData shopItemData = (ShopItemData)data;
			TableShopData tableShopData = TableShop.GetData(shopItemData._tableNo);

			_backgroundImg.spriteName = tableShopData.productBackGround;
			_firstTitle.text = tableShopData.productName;
			_toolTip.text = tableShopData.productToolTip;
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
				int price = shopItemData._eventPrice > 0 ? shopItemData._eventPrice : tableShopData.buyCostAmount;
				_price.text = UI.AddThousandComma(price);
			}

			_soldout.gameObject.SetActive(shopItemData._isSoldOut);

			_leftTime.gameObject.SetActive(shopItemData._isTimeLimitItem);
			if (shopItemData._isTimeLimitItem)
			{
				TimeSpan span = shopItemData._time - DateTime.Now;
				if (span.Days >= 1)
				{
					_leftTime.text = Util.Localize.GetLocalizeText("DaysLeft", new object[] { span.Days });
				}
				else if (span.Hours >= 1)
				{
					_leftTime.text = Util.Localize.GetLocalizeText("HoursLeft", new object[] { span.Hours });
				}
				else
				{
					_leftTime.text = Util.Localize.GetLocalizeText("MinsLeft", new object[] { span.Minutes });
				}
			}
		}

		// 패키지 정보 : 이름(서버가 준 이름이 있으면 그것), 설명, 그림, 든 것, 이 줄의 가격; 사기 버튼은 이 줄을 누른 것과 같다.
		// 든 것은 서버의 reward_list; 표의 패키지(서버가 보내지 않은 줄)는 시트가 말하는 것 (ItemContents)
		void OpenPackageInfo()
		{
			ShopItemData shopItemData = (ShopItemData)infoData;
			PackageInfoPopup popup = (PackageInfoPopup)PopupBase.GetPopup(PopupUINo.PackageInfoPopup);
			popup.OpenPopup(true);
			popup.SetPopup(shopItemData._tableNo, string.IsNullOrEmpty(shopItemData._eventName) ? _firstTitle.text : shopItemData._eventName);
			popup.SetCost(_price.text, _currency.text);
			popup.SetTexture(null);
			popup.SetConfirmationFunc(_infoFuncButton.onClick);
			TableShopData tableShopData = TableShop.GetData(shopItemData._tableNo);
			if (shopItemData._rewardList.Count == 0 && tableShopData.item == ItemType.SubstancePackageItem)
			{
				// 업무 케이스 패키지 : 서버의 업무 케이스 보상 (SubstancePackPopup 이 보이는 것)
				creatures.Request request = new creatures.Request();
				request.serial = 1;
				NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.GET_SUBSTANCE_PACKAGE_INFO, request,
					msg => SetContents(popup, msg.substance_package_info.rewards), true, NorreNor.EncryptionMode.kNone);
				return;
			}
			SetContents(popup, shopItemData._rewardList.Count > 0 ? shopItemData._rewardList : ItemContents(tableShopData));
		}

		static void SetContents(PackageInfoPopup popup, List<creatures.Response.EventReward> contents)
		{
			for (int i = 0; i < contents.Count; i++)
			{
				creatures.Response.EventReward reward = contents[i];
				switch ((ItemType)reward.item_type)
				{
					case ItemType.Creature:
						popup.SetPortraitFromTable(reward.item_value, i);
						break;

					case ItemType.CreatureItem:
						popup.SetPortraitFromTableItem(reward.item_value, i);
						break;

					default:
						popup.SetSlotFromSprite((ItemType)reward.item_type, reward.item_value, i);
						break;
				}
			}
		}

		// 시트가 말하는 든 것 : 성장/모험 패키지(AchievePackageItem, itemIndex 가 그 종류)는 그 종류의 526_AchievePackage 단계
		// 보상 모두 (AttainmentPackagePopup 이 보이는 것), 그 밖은 521_Shop 의 상품 (영웅, 장비는 그 번호, 그 밖은 양)
		static List<creatures.Response.EventReward> ItemContents(TableShopData tableShopData)
		{
			List<creatures.Response.EventReward> contents = new List<creatures.Response.EventReward>();
			if (tableShopData.item != ItemType.AchievePackageItem)
			{
				contents.Add(Content(tableShopData.item, tableShopData.itemIndex, tableShopData.itemValue));
				return contents;
			}
			foreach (TableAchievePackageData step in TableAchievePackage.GetSheet().Values)
			{
				for (int i = 0; (int)step.packageType == tableShopData.itemIndex && i < step.packageItemTypeList.Count; i++)
				{
					contents.Add(Content(step.packageItemTypeList[i], step.packageItemIndexList[i], step.packageItemValueList[i]));
				}
			}
			return contents;
		}

		static creatures.Response.EventReward Content(ItemType type, int index, int value)
		{
			creatures.Response.EventReward content = new creatures.Response.EventReward();
			content.item_type = (int)type;
			content.item_value = (type == ItemType.Creature || type == ItemType.CreatureItem) ? index : value;
			return content;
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
	}
}
