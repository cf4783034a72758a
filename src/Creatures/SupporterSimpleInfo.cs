/*
 * Shows one candidate in the supporter list: leader portrait, name, rank and the cost of bringing
 * them along. OnSetSimpleInfo fills the row from a FriendSimpleData and marks it checked when it
 * matches the list view's selected friend. For a real player still in cooldown, it starts the
 * FriendCoolTime coroutine, which counts seconds up to the cooldown and then shows the row as
 * free. Clicking runs SelectFriend: during cooldown it offers a gem-paid reset through
 * ResetCoolTime and ResponseBuyShopItem, and otherwise it selects the friend. UpdateHireLeftTime
 * separately ticks the button label and _hireCost toward _endTime.
 */
using System.Text;
using System.Collections;
using UnityEngine;
using creatures;

namespace Creatures
{
	public class SupporterSimpleInfo : SimpleInfoBase
	{
		/// <summary>
		/// Indexes passed to GetPart for this row's widgets.
		/// </summary>
		public enum Parts
		{
			Background = 0,
			PortraitPos,
			UserNameLabel,
			RankValueLabel,
			ButtonBackground,
			ButtonLabel,
			CostLabel,
			CostIcon,
			CheckMark,
		}

		private int _leaderCreatureTableId;
		private IconPortrait _portrait;
		private UILabel _userNameLabel;
		private UILabel _rankValueLabel;
		private UILabel _costLabel;
		private UISprite _costIcon;
		private UIButton _checkButton;
		private UILabel _buttonLabel;
		private GameObject _checkMark;

		public int _hireCost;
		private System.DateTime _endTime;
		public int _hireCostTableNo;

		private bool _isCoolTime;
		/// <summary>
		/// Seconds of cooldown already elapsed, written by FriendCoolTime each second; -1 until
		/// that coroutine runs.
		/// </summary>
		private int _coolTime = -1;

		private FriendSimpleData user;
		
		/// <summary>
		/// The base class's shared _current instance cast to this type; the cast throws if it holds
		/// another kind of info.
		/// </summary>
		public static SupporterSimpleInfo current
		{
			get
			{
				return (SupporterSimpleInfo)_current;
			}
		}
		protected override void OnInitialize ()
		{
			_portrait = ResourceLoader.CreatePrefab("UI/", "Portrait.prefab", GetPart<GameObject>(Parts.PortraitPos).transform).GetComponent<IconPortrait>();
			_userNameLabel = GetPart<UILabel>(Parts.UserNameLabel);
			_rankValueLabel = GetPart<UILabel>(Parts.RankValueLabel);
			_costLabel = GetPart<UILabel>(Parts.CostLabel);
			_costLabel.text = "Free";
			_costIcon = GetPart<UISprite>(Parts.CostIcon);
			_checkButton = GetPart<UIButton>(Parts.ButtonBackground);
			EventDelegate.Add(_checkButton.onClick, SelectFriend);
			_buttonLabel = GetPart<UILabel>(Parts.ButtonLabel);
			_buttonLabel.text = Localization.Get("Ready");

			_checkMark = GetPart<GameObject>(Parts.CheckMark);
		}

		private void SelectFriend()
		{
			//lock Time 체크해서 진행 불가능하면 popup만 보여주고, 가능하면 onClick! Execute!

			if(_isCoolTime == true)	//쿨타임이 있는 경우
			{
				//팝업보여주기
				string cutTime = string.Empty;
				// Adding the remaining seconds to a midnight DateTime splits them into hour and
				// minute parts: a 7200 s cooldown with 1800 s elapsed leaves 5400 s, shown as 1
				// hour, and 1500 s left would show 25 minutes.
				System.DateTime dateTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
				int remainTime = TableInitData.GetFriendAccompanyCooldown(1) - _coolTime;
				if(remainTime >= 3600)
				{
					cutTime = Util.Localize.GetLocalizeText("HoursLeft", dateTime.AddSeconds(remainTime).Hour);
				}
				else
				{
					cutTime = Util.Localize.GetLocalizeText("MinsLeft", dateTime.AddSeconds(remainTime).Minute);
				}
				string strPopup = Util.Text.StringFormat("Cont_ImmediatelyWithFriends", "\n" , cutTime);

				GlobalSystemPopup.OpenPopup();
				GlobalSystemPopup.SetPopup("Title_ImmediatelyWithFriends", strPopup);
				// Confirming the popup attempts to pay for a cooldown reset.
				GlobalSystemPopup.SetConfirmationFunc(ResetCoolTime);
			}
			else
			{
				// Off cooldown, the base info button's click handlers run first, then the current
				// list view records the hire selection; the current view must be a
				// SupporterSelectListViewer.
				EventDelegate.Execute(_infoFuncButton.onClick);
				((SupporterSelectListViewer)ContentsViewBase.currentView).SelectHireFriend();
			}
		}

		/// <summary>
		/// Compares the reset's gem price with the user's gems: if there are too few, it offers the
		/// charge shop instead, and otherwise it buys the reset shop item tagged with this row's
		/// user id.
		/// </summary>
		private void ResetCoolTime()
		{
			if(TableShop.GetBuyCostAmount(TableInitCost.GetFriendJoinCoolTimeReset(1)) > GSingleton<StorageUser>.instance.gem)
			{
				//보석이 부족하다고 팝업띄우기
				GlobalSystemPopup.OpenPopup();
				GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughGem");
				GlobalSystemPopup.SetConfirmationFunc(OpenChargeShop);
				return;
			}

			Request req = new Request();
			req.buy_item_info = new Request.BuyItemInfo();
			req.buy_item_info.shop_data_id = TableInitCost.GetFriendJoinCoolTimeReset(1);
			req.buy_item_info.user_id = _userId;
			NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.BUY_SHOP_ITEM, req, ResponseBuyShopItem, true);
		}

		/// <summary>
		/// A successful reset stops the countdown, shows the row as free and sets the friend's
		/// rentalTime to the full cooldown, so a refill of this row also shows it as free.
		/// </summary>
		private void ResponseBuyShopItem(creatures.Response msg)
		{
			StopCoroutine("FriendCoolTime");
			_isCoolTime = false;
			_costIcon.spriteName = "icon_gold";
			_costLabel.text = "Free";
			user.rentalTime = TableInitData.GetFriendAccompanyCooldown(1);

			GSingleton<StorageUser>.instance.gem = msg.server_gem;
			ContentsViewBase._topUserInfo.RefreshData();
		}



		public void SetLeaderCreaturePortrait(int leaderCreatureTableNo)
		{
			_leaderCreatureTableId = leaderCreatureTableNo;
			_portrait.SetPortraitFromTableIndex(leaderCreatureTableNo);
		}

		protected override void OnSetSimpleInfo(DataStructBase data)
		{
			// The row can be refilled for another friend, so any countdown for the previous one
			// stops first; stopping by name works because the coroutine is only ever started by
			// name.
			StopCoroutine("FriendCoolTime");
			FriendSimpleData selectUser = ((SupporterSelectListViewer)ContentsViewBase.currentView).GetSelectFriend();
			user = (FriendSimpleData)data;
			if(selectUser == null)
			{
				SelectedSimpleInfo(false);
			}
			else
			{
				if(user != null && user.userID == selectUser.userID)
				{
					SelectedSimpleInfo(true);
				}
				else
				{
					SelectedSimpleInfo(false);
				}
			}

			// A null entry blanks the row and sets both ids to -1.
			if(user == null)
			{
				_userId = -1;
				_leaderCreatureTableId = -1;
				_rankValueLabel.text = string.Empty;
				_portrait.SetPortraitFromTableIndex(-1);
				_userNameLabel.text = string.Empty;
			}
			else
			{
				_userId = user.userID;
				// Only a positive leader id changes the portrait; otherwise the previous portrait
				// stays.
				if(0 < user.leaderCreatureTableID)
				{
					SetLeaderCreaturePortrait(user.leaderCreatureTableID);
				}
				StringBuilder rankString = new StringBuilder(Localization.Get("Rank"));
				rankString.Append(". ");
				rankString.Append(user.userRank);
				_rankValueLabel.text = rankString.ToString();
				_userNameLabel.text = user.nickName;

				if(user.isBotPlayer == true)
				{
					_isCoolTime = false;
					_costIcon.spriteName = "icon_gold";
					// Bot friends cost gold scaled by the user's rank: a base of 100 at rank 25
					// gives 100 × 2.5 = 250.
					_costLabel.text = (TableInitCost.GetDummyFriendJoinGold(1) * (GSingleton<StorageUser>.instance.rank * 0.1)).ToString();
				}
				else
				{
					// A real friend whose rentalTime has reached the cooldown is free; below it,
					// the countdown starts from rentalTime and the cost shows the gem price of a
					// reset.
					if(user.rentalTime >= TableInitData.GetFriendAccompanyCooldown(1))
					{
						_isCoolTime = false;
						_costIcon.spriteName = "icon_gold";
						_costLabel.text = Localization.Get("Free");
					}
					else
					{
						_isCoolTime = true;
						
						StartCoroutine("FriendCoolTime", user.rentalTime);
						_costIcon.spriteName = "icon_gem";
						_costLabel.text = TableShop.GetBuyCostAmount(TableInitCost.GetFriendJoinCoolTimeReset(1)).ToString();
					}
				}
			}
		}

		/// <summary>
		/// Counts coolTime up by one each second, recording it in _coolTime, until it reaches the
		/// cooldown, then marks the row as free.
		/// </summary>
		private IEnumerator FriendCoolTime(int coolTime)
		{
			WaitForSeconds wfs = new WaitForSeconds(1);
			
			while (coolTime < TableInitData.GetFriendAccompanyCooldown(1))
			{
				_coolTime = coolTime;
				System.TimeSpan ts = System.TimeSpan.FromSeconds(coolTime);
				yield return wfs;
				coolTime++;
			}
			_isCoolTime = false;
			_costIcon.spriteName = "icon_gold";
			_costLabel.text = Localization.Get("Free");
		}

		/// <summary>
		/// Every half second, shows the time left until _endTime on the button and recomputes
		/// _hireCost; it ends once that time has passed, leaving the label on Ready.
		/// </summary>
		public IEnumerator UpdateHireLeftTime()
		{
			int hoursAgo = 0;

			int hireCostPerTime = TableShop.GetNo(521100007);
			int decreaseCostTime = TableInitCost.GetCooldownBaseTime(1);	//TableInitCost GetCooldownBaseTime

			WaitForSeconds ws = new WaitForSeconds(0.5f);
			while(true)
			{
				System.TimeSpan ts = _endTime.Subtract(System.DateTime.Now);
				if(ts.TotalSeconds <= 0)
				{
					_buttonLabel.text = Localization.Get("Ready");
					break;
				}
				
				hoursAgo = 0;
				// Whole days count as 24 hours each and the leftover hours are dropped, so 1 day 5
				// hours shows 24; under a day the hour part is used, and under an hour the label
				// falls back to minutes.
				if(ts.Days > 0)
				{
					hoursAgo += (ts.Days * 24);
				}
				else
				{
					if(ts.Hours > 0)
					{
						hoursAgo += ts.Hours;
					}
					else
					{
						if(hoursAgo > 999)
						{
							hoursAgo = 999;
						}
					}
				}
				
				if(hoursAgo > 0)
				{
					_buttonLabel.text = Util.Localize.GetLocalizeText("HoursAgo", hoursAgo);
				}
				else
				{
					_buttonLabel.text = Util.Localize.GetLocalizeText("MinsAgo", ts.Minutes);
				}
				
				// Cost grows by one base step for each full decreaseCostTime seconds remaining:
				// base 10, a 600 s step and 1500 s left give 10 + 10 × 2 = 30.
				_hireCost = hireCostPerTime + hireCostPerTime * (int)(ts.TotalSeconds / decreaseCostTime);
				yield return ws;
			}
		}

		/// <summary>
		/// A selected row swaps its button label for the check mark.
		/// </summary>
		public void SelectedSimpleInfo(bool isSelect)
		{
			if(isSelect == true)
			{
				_buttonLabel.gameObject.SetActive(false);
				_checkMark.gameObject.SetActive(true);
			}
			else
			{
				_buttonLabel.gameObject.SetActive(true);
				_checkMark.gameObject.SetActive(false);
			}
		}

		private void OpenChargeShop()
		{
			ShopPopup popup = (ShopPopup)PopupBase.GetPopup(PopupUINo.ShopPopup);
			popup.OpenPopup(ShopCategory.Charge);
		}

		public UIButton GetSelectButton()
		{
			return _checkButton;
		}
	}
}
