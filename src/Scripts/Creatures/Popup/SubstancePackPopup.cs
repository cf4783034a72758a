/*
 * Shows a time-limited package offer. It fetches package info from the server, fills reward
 * portraits, a remaining-time label and a nation-specific price, and sends the player to the
 * package shop on purchase. OnInitialize must run first: it collects the UI parts and builds one
 * ParentPortraitUI per reward slot, which OpenPopup later clears and refills.
 * OpenSubstancePackPopup is the entry point; its response callback stores the reply in
 * _packageInfo and then calls OpenPopup, so the popup renders whatever that field last held.
 */
using System.Collections.Generic;
using System;

namespace Creatures
{
	public class SubstancePackPopup : PopupBase
	{
		public enum Parts
		{
			Background = 0,
			Time = 1,
			RewardList = 2,
			BuyButton = 3
		}

		public enum RewardParts
		{
			Portrait = 1,
		}

		private UISprite _background;
		private UILabel _timeLebel;
		private List<ParentPortraitUI> _parentPortraitUIs = new List<ParentPortraitUI>();
		private UIButton _buyButton;
		private UILabel _buyPrice;
		/// <summary>
		/// Replaced by each server response; OpenPopup reads its remain_time and rewards.
		/// </summary>
		private creatures.Response.SubstancePackageInfo _packageInfo = new creatures.Response.SubstancePackageInfo();

		public SubstancePackPopup() : base()
		{
		}

		public override void OnInitialize()
		{
			UnityEngine.GameObject background = GetPart<UnityEngine.GameObject>(Parts.Background);
			_background = UI.GetUIChildList<UISprite>(background)[0];
			Util.ATLAS.ChangeAtlasWithSprite(_background, Util.Path.GetEffectNGUIPath(), Util.Path.GetEffectNGUIPrefabName("Launched_FirstPurchaseAtlas", false), "substance_package_01");

			_timeLebel = GetPart<UILabel>(Parts.Time);

			UnityEngine.GameObject rewardListObj = GetPart<UnityEngine.GameObject>(Parts.RewardList);
			Dictionary<int, UnityEngine.GameObject> rewardList = UI.GetUIChildList<UnityEngine.GameObject>(rewardListObj);
			// Reads keys 0 through Count-1, so reward i is later drawn into the slot built from
			// the child with key i.
			for (int i = 0; i < rewardList.Count; i++)
				_parentPortraitUIs.Add(new ParentPortraitUI(rewardList[i]));

			_buyButton = GetPart<UIButton>(Parts.BuyButton);
			EventDelegate.Add(_buyButton.onClick, BuySubstancePackage);
			// The price label is the first UILabel child found under the buy button.
			_buyPrice = UI.GetUIChildList<UILabel>(_buyButton.gameObject)[0];
		}

		public void OpenSubstancePackPopup()
		{
			creatures.Request sendData = new creatures.Request () ;
			sendData.serial = 1 ;
			// ResponseSubstanceInfo runs when the reply arrives, so the popup opens only after
			// data is received.
			NetSingleton<GameNetHandler_Clone>.instance.Send (
				creatures.C2S_Command.GET_SUBSTANCE_PACKAGE_INFO,
				sendData,
				ResponseSubstanceInfo,
				true,
				NorreNor.EncryptionMode.kNone
			) ;
		}

		private void ResponseSubstanceInfo(creatures.Response msg)
		{
			_packageInfo = msg.substance_package_info;

			OpenPopup(true);
		}


		public override void OpenPopup(bool isOvelapped)
		{
			base.OpenPopup(isOvelapped);

			GSingleton<NewMarkInfo>.instance.SetActiveNewMark(NM_CATEGORY.EVENT_SUBSTANCE_PACKAGE, false);

			// Clears portraits left from any earlier opening before the current rewards are drawn.
			foreach (ParentPortraitUI parentPortraitUI in _parentPortraitUIs)
			    parentPortraitUI.RemovePortrait();
			
			// The difference is about remain_time seconds; for example 90061 seconds gives 1 day,
			// 1 hour and 1 minute as format arguments 0, 1 and 2.
			TimeSpan timeSpan = (DateTime.Now.AddSeconds(_packageInfo.remain_time) - DateTime.Now);
			_timeLebel.text = string.Format(Localization.Get("Cont_SubstancePack_RemainTime"), timeSpan.Days, timeSpan.Hours, timeSpan.Minutes);
			
			for (int i = 0; i < _packageInfo.rewards.Count; i++)
			{
				// These four types pass item_value as the second SetPortrait argument with -1 as
				// the third; every other type swaps the two.
				switch((ItemType)_packageInfo.rewards[i].item_type)
				{
				case ItemType.Creature:		
				case ItemType.GachaTicket:
				case ItemType.ItemGachaTicket:
				case ItemType.CreatureItem:
					_parentPortraitUIs[i].SetPortrait((ItemType)_packageInfo.rewards[i].item_type, _packageInfo.rewards[i].item_value, -1, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer, true);
					break ;
				default:
					_parentPortraitUIs[i].SetPortrait((ItemType)_packageInfo.rewards[i].item_type, -1, _packageInfo.rewards[i].item_value, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer, true);
					break ;
				}
				
			}
			

			// Each listed nation looks up its own package number, then that package's shop cost
			// amount and its price tier; other nations leave the tier empty.
			string priceTier = string.Empty;
			if(CreaturesConfig.serviceNation == ServiceNations.PG)
			{
				priceTier = TableStoreInfo.GetPriceTier(TableShop.GetBuyCostAmount(TableInitCost.GetPgSubstancePackageNo(1)));
			}
			else if(CreaturesConfig.serviceNation == ServiceNations.MJ)
			{
				priceTier = TableStoreInfo.GetPriceTier(TableShop.GetBuyCostAmount(TableInitCost.GetMjSubstancePackageNo(1)));
			}
			else if(CreaturesConfig.serviceNation == ServiceNations.KOR)
			{
				priceTier = TableStoreInfo.GetPriceTier(TableShop.GetBuyCostAmount(TableInitCost.GetKorGoogleSubstancePackageNo(1)));
			}
            else if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                priceTier = TableStoreInfo.GetPriceTier(TableShop.GetBuyCostAmount(TableInitCost.GetGlSubstancePackageNo(1)));
            }
			// For a tier like "Tier5" the split yields "5", giving price 5; an empty tier yields
			// no entries, and the price label keeps its previous text.
			string [] splitData = priceTier.Split(new string[] {"Tier"}, StringSplitOptions.RemoveEmptyEntries );
			if (splitData.Length > 0)
			{
				int price = System.Convert.ToInt32(splitData[0]);
				float number = GSingleton<PurchaseManager>.instance.GetMarketCurrencyPrice(price);
				// Values below 1 print as the raw float; larger ones go through GetNumberWithQ.
				if(number < 1f)
				{
					_buyPrice.text = Util.Text.StringFormat(new string[]{GSingleton<PurchaseManager>.instance.GetMarketCurrencyText(), " ", number.ToString()});
				}
				else
				{
					_buyPrice.text = Util.Text.StringFormat(new string[]{GSingleton<PurchaseManager>.instance.GetMarketCurrencyText(), " ", GSingleton<PurchaseManager>.instance.GetNumberWithQ(number)});
				}
			}

			// Once purchased, the button is disabled and the price text is overwritten.
			if (!GSingleton<StorageUser>.instance.isPurchasedSubstancePackage)
				_buyButton.isEnabled = true;
		    else 
            {
                _buyButton.isEnabled = false;
                _buyPrice.text = Localization.Get("BuyOut");	//스페팩을 구매한 경우 구매 불가능하도록 표시하기 위해
            }

		}

		public override void ClosePopup()
		{
			base.ClosePopup();

			// Clears a different mark category than the one OpenPopup clears on open.
			GSingleton<NewMarkInfo>.instance.SetActiveNewMark(NM_CATEGORY.UNPURCHASED_SPECIALBOX, false);

			MainUIView view = (MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView);
			view.RefreshSpecialBox();
            view.RefreshDailyGemButton();
		}

        private void BuySubstancePackage()
        {
            // Closes this popup first so its close-time refresh runs before the shop opens.
            ClosePopup();

            ShopPopup shopPopup = (ShopPopup)GetPopup(PopupUINo.ShopPopup);
            shopPopup.OpenPopup(ShopCategory.PackageShop, false);

            // Uses the same per-nation package number as the price lookup; nations outside the
            // switch keep -1.
            int divisionValue = -1;
            switch (CreaturesConfig.serviceNation)
            {
                 case ServiceNations.KOR:
                     divisionValue = TableInitCost.GetKorGoogleSubstancePackageNo(1);
                     break;
                 case ServiceNations.PG:
                     divisionValue = TableInitCost.GetPgSubstancePackageNo(1);
                     break;
                 case ServiceNations.MJ:
                     divisionValue = TableInitCost.GetMjSubstancePackageNo(1);
                     break;
                 case ServiceNations.GODLIKE:
                     divisionValue = TableInitCost.GetGlSubstancePackageNo(1);
                     break;
            }
            shopPopup.scrollMoveIndex = divisionValue;
        }
	}
}
