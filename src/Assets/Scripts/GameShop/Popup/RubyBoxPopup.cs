/*
 * Shows a purchase popup for a ruby box whose buy button closes it and opens the shop's package
 * category, pointed at a monthly ticket item. OnInitialize picks that item number from the service
 * nation once, and OpenPopup fills the info label from it. Closing this popup always refreshes the
 * main view's special box and daily gem button. A response handler applies a purchase result to
 * the stored user data and shows a purchased-item popup.
 */
using UnityEngine;

namespace Creatures
{
	//============================================================
	// 
	//	Ruby 상자 구매 팝업
	//
	//============================================================
	public class RubyBoxPopup : PopupBase 
	{
		/// <summary>
		/// Part numbers passed to GetPart; BuyButton starts at 1, so PopupBg is 2 and Info is 3.
		/// </summary>
		enum Parts
		{
			BuyButton	= 1,
			PopupBg,
			Info,
		}
		
		/// <summary>
		/// Indexes into the UISprite child list of the PopupBg part, not part numbers for GetPart.
		/// </summary>
		enum ChildParts
		{
			ProductImage	= 1,
			TitleBar_Bg	= 2,
		}
		
		//--------------------------------------------------------------
		private UILabel _info;

		// 상품 index
		int _monthlyTicketIndex;
		
		//--------------------------------------------------------------
		public override void OnInitialize()
		{
			EventDelegate.Add( GetPart< UIButton >( Parts.BuyButton ).onClick, BuyRubyBoxItem );
		
			Transform popup_bg_part = GetPart<Transform>( Parts.PopupBg );
			
			var list_background = UI.GetUIChildList< UISprite >( popup_bg_part.gameObject );
			
			// Swaps the sprite at list index 1 (ProductImage) to rubybox_01 from the
			// first-purchase effect atlas, so the list needs at least two UISprite children.
			Util.ATLAS.ChangeAtlasWithSprite(list_background[(int)ChildParts.ProductImage], Util.Path.GetEffectNGUIPath(), Util.Path.GetEffectNGUIPrefabName("Launched_FirstPurchaseAtlas", false), "rubybox_01");

			_info = GetPart<UILabel>( Parts.Info );

			// Nations without a case here leave _monthlyTicketIndex at its default of 0.
			switch (CreaturesConfig.serviceNation)
			{
			case ServiceNations.KOR:
				_monthlyTicketIndex = TableInitCost.GetKorGoogleMonthlyTicketItemNo(1);
				break;
			case ServiceNations.PG:
				_monthlyTicketIndex = TableInitCost.GetPGMonthlyTicketItemNo(1);
				break;
			case ServiceNations.GODLIKE:
				_monthlyTicketIndex = TableInitCost.GetGlMonthlyTicketItemNo(1);
				break;
			case ServiceNations.MJ:
				_monthlyTicketIndex = TableInitCost.GetMjMonthlyTicketItemNo(1);
				break;
			}
		}

		//--------------------------------------------------------------
		public override void OpenPopup( bool isOvelapped )
		{
			base.OpenPopup( isOvelapped );

			// newMark off
			GSingleton<NewMarkInfo>.instance.SetActiveNewMark(NM_CATEGORY.MONTHLY_PACKAGE, false);
			
			// The tooltip is reloaded on every open from the index chosen in OnInitialize.
			_info.text = TableShop.GetProductToolTip( _monthlyTicketIndex );
		}
			
		//--------------------------------------------------------------
		// 팝업 닫기
		//--------------------------------------------------------------
		public override void ClosePopup()
		{
			base.ClosePopup();
			
			// The cast assumes GetView returns a MainUIView for this view number.
			MainUIView _mainView	= (MainUIView)GetView( ViewNo.MainUIView );
			_mainView.RefreshSpecialBox();
			_mainView.RefreshDailyGemButton();
		}
		
			
		//--------------------------------------------------------------
		//
		// Ruby Box 구매 액션
		//
		//--------------------------------------------------------------
		private void BuyRubyBoxItem()
		{
			// Closing first runs the main-view refresh in ClosePopup before the shop opens.
			ClosePopup();

			ShopPopup popup = (ShopPopup)GetPopup( PopupUINo.ShopPopup );

			// 상점 패키지 팝업 open
			popup.OpenPopup( ShopCategory.PackageShop, false );

			// Set after OpenPopup, handing the shop the monthly ticket item number.
			popup.scrollMoveIndex = _monthlyTicketIndex;
		}
	
		//--------------------------------------------------------------
		private void ResponseBuyRubyBoxItem( creatures.Response msg )
		{
			// Takes the gem count from the server reply rather than adding locally, then sets
			// remaining monthly days from the retention table for monthly reward 1.
			GSingleton<StorageUser>.instance.gem = msg.server_gem;
			GSingleton<StorageUser>.instance.remainMonthlyItemDays = TableRetentionItem.GetRetentionDay(TableInitData.GetMonthlyRewardNo(1));
			ContentsViewBase._topUserInfo.RefreshData();
			
			MainUIView _mainView	= (MainUIView)GetView( ViewNo.MainUIView );
			_mainView.RefreshDailyGemButton();

			ClosePopup();

			// Stays -1 when the nation matches none of the branches below; this chain also has a
			// Global branch.
			int monthlyIndex = -1;

			if (CreaturesConfig.serviceNation == ServiceNations.KOR)
			{
				monthlyIndex = TableInitCost.GetKorGoogleMonthlyTicketItemNo(1);
			}
			else if (CreaturesConfig.serviceNation == ServiceNations.Global)
			{
				monthlyIndex = TableInitCost.GetGlobalMonthlyTicketItemNo(1);
			}
			else if (CreaturesConfig.serviceNation == ServiceNations.PG)
			{
				monthlyIndex = TableInitCost.GetPGMonthlyTicketItemNo(1);
			}
			else if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
			{
				monthlyIndex = TableInitCost.GetGlMonthlyTicketItemNo(1);
			}
			else if (CreaturesConfig.serviceNation == ServiceNations.MJ)
			{
				monthlyIndex = TableInitCost.GetMjMonthlyTicketItemNo(1);
			}

			PortraitPopup portraitSmallPopup = (PortraitPopup)GetPopup( PopupUINo.PortraitSmallPopup );

			portraitSmallPopup.OpenPopup( false );
			
			portraitSmallPopup.SetPopupLabel( "Title_PurchasedItem", "Cont_PurchasedItem", string.Empty, false );
			
			// The slot shows a gem icon with the amount TableShop lists for the ticket item.
			portraitSmallPopup.SetSlotFromSprite( ItemType.Gem, TableShop.GetItemValue( monthlyIndex ), 0, false  );
		}
	}
}
