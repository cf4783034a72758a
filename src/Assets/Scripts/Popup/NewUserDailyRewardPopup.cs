/*
 * Shows the new-user welcome reward popup: one row per row of the welcome reward table, plus three
 * highlighted reward previews. OnInitialize attaches a DailyRewardUI to each child row and builds
 * the preview wrappers. OpenPopup fills both from the table, then a coroutine reveals the rows,
 * opening the current day's row last. A row's receive button sends a request; the reply fills a
 * small portrait popup, stores the rewards and server totals in StorageUser, then asks for fresh
 * welcome status. State is shared through StorageUser's welcome_reward_days and
 * welcome_reward_receiveFlagList, where flag index 0 means day 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using creatures;
using static Util;

namespace Creatures
{
	public class NewUserDailyRewardPopup : PopupBase
	{
		/// <summary>
		/// One row per table entry, in Parent1 child order; index i is paired with the i-th entry
		/// as the table dictionary enumerates in OpenPopup.
		/// </summary>
		private List<DailyRewardUI> _dailyRewardList = new List<DailyRewardUI>();
		/// <summary>
		/// Holds exactly three preview slots; OpenPopup fills them only from table rows whose
		/// popupView is 1.
		/// </summary>
		private List<ContinousRewardUI> _ContinousRewardUIList = new List<ContinousRewardUI>();

		public override void OnInitialize()
		{
			GameObject parentRewardListObj;

			parentRewardListObj = GetPart<GameObject>((int)PopupParts.Parent1);
			Dictionary<int, TableWelcomeRewardData> welcomeRewardDic = TableWelcomeReward.GetSheet();
			// Assumes Parent1 has at least as many UI children as the table has rows, otherwise
			// the indexer throws.
			for( int  i=0; i< welcomeRewardDic.Count;  ++i)
			{
				GameObject oneRewardObj;
				oneRewardObj = UI.GetUIChildList<GameObject>(parentRewardListObj)[i];

				DailyRewardUI dailyRewardUI;
				dailyRewardUI = oneRewardObj.AddComponent<DailyRewardUI>();
				// The component is added at runtime, so InitUI must run before any SetData or
				// OpenUI touches its fields.
				dailyRewardUI.InitUI(oneRewardObj);

				_dailyRewardList.Add(dailyRewardUI);
			}

			ContinousRewardUI continousRewardUI = null;
			GameObject continousRewardParent;
			continousRewardParent = GetPart<GameObject>((int)PopupParts.Parent2);
			// Children 1 to 3 of Parent2 become the preview slots; child 0 is not used.
			continousRewardUI = new ContinousRewardUI(UI.GetUIChildList<GameObject>(continousRewardParent)[1]);			
			_ContinousRewardUIList.Add(continousRewardUI);
			continousRewardUI = new ContinousRewardUI(UI.GetUIChildList<GameObject>(continousRewardParent)[2]);			
			_ContinousRewardUIList.Add(continousRewardUI);
			continousRewardUI = new ContinousRewardUI(UI.GetUIChildList<GameObject>(continousRewardParent)[3]);			
			_ContinousRewardUIList.Add(continousRewardUI);


			//서비스 네이션 글로벌버전은 타이틀 텍스트 자동 사이징 
			if(CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
			{
				GameObject popupObj = GetPart<GameObject>((int)PopupParts.Parent);
				UILabel titleLabel = popupObj.transform.FindChild("PopupTitleLabel").GetComponent<UILabel>();
				titleLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
				titleLabel.SetRect(0, 0, 240, 18);
				titleLabel.transform.localPosition = new Vector3(0f, 172.0f, 0f);
			}
		}
		
		public override void OpenPopup( bool isOvelapped )
		{
			base.OpenPopup( isOvelapped );

			Dictionary<int, TableWelcomeRewardData> welcomeRewardDic = TableWelcomeReward.GetSheet();
			// Rows and previews are filled in dictionary enumeration order, so the pairing with
			// _dailyRewardList depends on that order.
			Dictionary<int, TableWelcomeRewardData>.Enumerator tableEnumerator = welcomeRewardDic.GetEnumerator();
			int i = 0;
			int j = 0;
			while ( tableEnumerator.MoveNext() )
			{			
				// Stops once every row has data, so extra table entries are ignored.
				if( i == _dailyRewardList.Count ) break;

				TableWelcomeRewardData welcomeRewardData = tableEnumerator.Current.Value;

				// Caps previews at three: with four flagged rows the fourth appears only in its
				// daily row; with two, the third slot keeps whatever it showed before.
				if(welcomeRewardData.popupView == 1 && j < 3)
				{
					_ContinousRewardUIList[j].SetData(welcomeRewardData);
					j++;
				}
								
				_dailyRewardList[i].SetData( welcomeRewardData);

				i++;
				//table에서 정보읽은 데이터를 일일 체크 ui 에 세팅
			}

			// Started after SetData so every row already has its _dayNumber for the comparisons
			// below.
			StartCoroutine(OpenRewardListCoroutine());
		}

		private IEnumerator OpenRewardListCoroutine()
		{
			// First pass opens every row except the current day's, so the current day can be
			// revealed on its own after the delay.
			for( int  i=0; i< _dailyRewardList.Count;  ++i)
			{
				if( GSingleton<StorageUser>.instance.welcome_reward_days != _dailyRewardList[i]._dayNumber)
					_dailyRewardList[i].OpenUI (false);	
			}
			yield return new WaitForSeconds(0.25f);

			// welcome_reward_days is 1-based: day 3 opens _dailyRewardList[2]; a value of 0 or
			// past the row count opens nothing.
			if(GSingleton<StorageUser>.instance.welcome_reward_days -1 >= 0 && GSingleton<StorageUser>.instance.welcome_reward_days -1 < _dailyRewardList.Count)
			{
				_dailyRewardList[GSingleton<StorageUser>.instance.welcome_reward_days -1].OpenUI(false); 
				yield return new WaitForSeconds(0.15f);
			}
		}

		/// <summary>
		/// Parameterless overload so the popup can be handed over as an EventDelegate.Callback, as
		/// DisableReceiveButton does when reopening after a gacha direction.
		/// </summary>
		public void OpenPopup()
		{
			this.OpenPopup(true);
		}

		public override void ClosePopup()
		{
			GSingleton<DirectionFlags>.instance.isNewUserWelcomePopup = false;
			if( GSingleton<StorageUser>.instance.isTodayFirstLogin)
			{
				// The after-close callback depends on whether this is the day's first login:
				// tutorial restart versus the usual direction check.
				SetCloseAfterFunc( new EventDelegate.Callback(MonoSingleton<UIPopupDirectionHandler>.instance.TutorialReStart));
			}
			else
			{
				SetCloseAfterFunc( new EventDelegate.Callback(MonoSingleton<UIPopupDirectionHandler>.instance.CheckWithDirection));
			}

			// Hides each row's reward background before the base close runs.
			for( int  i=0; i< _dailyRewardList.Count;  ++i)
			{
				_dailyRewardList[i]._rewardBg.CloseUI(null);
			}

			base.ClosePopup();
		}

		/// <summary>
		/// Closes without setting an after-close callback or clearing isNewUserWelcomePopup; used
		/// while a gacha direction popup covers this one and later reopens it.
		/// </summary>
		public void ClosePopupByReceiveReward()
		{
			for( int  i=0; i< _dailyRewardList.Count;  ++i)
			{
				_dailyRewardList[i]._rewardBg.CloseUI(null);
			}

			base.ClosePopup();
		}
	}

	/// <summary>
	/// Plain wrapper, not a component, around one preview slot: four alternative visuals and a
	/// label, found by child index.
	/// </summary>
	class ContinousRewardUI
	{
		public UISprite _sprShopItemIcon;
		public UISprite _sprRewardItemIcon;
		public UISprite _sprRewardCreatureIllust;
		public UISprite _sprRewardItemIllust;
		public UILabel _dateLabel;

		public ContinousRewardUI( GameObject parentgobj )
		{
			// Expects sprite children at UISprite indices 0 to 3 and the label at UILabel index 4.
			_sprShopItemIcon = UI.GetUIChildList<UISprite>(parentgobj)[0];
			_sprRewardItemIcon = UI.GetUIChildList<UISprite>(parentgobj)[1];
			_sprRewardCreatureIllust =UI.GetUIChildList<UISprite>(parentgobj)[2];
			_sprRewardItemIllust = UI.GetUIChildList<UISprite>(parentgobj)[3];
			_dateLabel = UI.GetUIChildList<UILabel>(parentgobj)[4];
		}

		/// <summary>
		/// Hides all four visuals, then shows exactly one, chosen from the last reward type in the
		/// row. Example: types [Gold, Gem, Creature] take the Creature branch, using the last
		/// reward number as the creature id.
		/// </summary>
		public void SetData(TableWelcomeRewardData welcomerewardData)
		{
			
			_sprShopItemIcon.gameObject.SetActive(false);
			_sprRewardItemIcon.gameObject.SetActive(false);
			_sprRewardCreatureIllust.gameObject.SetActive(false);
			_sprRewardItemIllust.gameObject.SetActive(false);

			_dateLabel.text = welcomerewardData.welcomeRewardName;

			// Uses the last entry of each list; an empty list throws.
			int itemForData 	= welcomerewardData.welcomeRewardNoList[welcomerewardData.welcomeRewardNoList.Count - 1]; //creatureId CreatureItemId ShopItemId 등의 역할
			ItemType itemType	= welcomerewardData.welcomeItemTypeList[welcomerewardData.welcomeItemTypeList.Count - 1];


		   if(itemType == ItemType.Gem) 
			{
				_sprShopItemIcon.spriteName = "img_shop_item_gem_04";
				_sprShopItemIcon.gameObject.SetActive(true);
			}
			else if(itemType == ItemType.Ap) 
			{
				_sprShopItemIcon.spriteName = "img_shop_item_ap_03";
				_sprShopItemIcon.gameObject.SetActive(true);
			}
			else if(itemType == ItemType.Bp) 
			{
				_sprShopItemIcon.spriteName = "img_shop_item_bp_03";
				_sprShopItemIcon.gameObject.SetActive(true);
			}
			else if(itemType == ItemType.Gp) 
			{
				// Gp uses the small reward icon sprite rather than the shop item sprite used by
				// the other currencies.
				_sprRewardItemIcon.spriteName = "icon_gp";
				_sprRewardItemIcon.gameObject.SetActive(true);
			}			
			else if(itemType == ItemType.Gold) 
			{
				_sprShopItemIcon.spriteName = "img_shop_item_gold_06";
				_sprShopItemIcon.gameObject.SetActive(true);
			}
			else if(itemType == ItemType.SweepTicket ) 
			{
				_sprShopItemIcon.spriteName = "img_shop_item_sweepticket";
				_sprShopItemIcon.gameObject.SetActive(true);
			}
			else if(itemType == ItemType.SelectTicketCreature || 
					itemType == ItemType.SelectTicketItem ||
					itemType == ItemType.GachaTicket ||
					itemType == ItemType.ItemGachaTicket) 
			{
				// Ticket types look up their image through the shop table using the same last
				// reward number as itemForData.
				_sprRewardItemIcon.spriteName = TableShop.GetProductImage(welcomerewardData.welcomeRewardNoList[welcomerewardData.welcomeRewardNoList.Count - 1]);
				_sprRewardItemIcon.gameObject.SetActive(true);
			}
			else if(itemType == ItemType.Creature) 
			{
				ATLAS.ChangeAtlasWithSprite(_sprRewardCreatureIllust,
											TableCreature.GetIllustAtlasName(itemForData), 
											TableCreature.GetIllustName(itemForData));
				_sprRewardCreatureIllust.gameObject.SetActive(true);
			}
			else if(itemType == ItemType.CreatureItem) 
			{
				ATLAS.ChangeAtlasWithSprite(_sprRewardItemIllust,
											TableCreatureItem.GetItemIllustAtlasName(itemForData), 
											TableCreatureItem.GetItemIllustName(itemForData));
				_sprRewardItemIllust.gameObject.SetActive(true);
			}
			else
			{
				// Any other type gets its sprite name from the item type and reward number.
				_sprRewardItemIcon.spriteName = Util.GameContents.GetItemTypeSpriteName(itemType, itemForData);
				_sprRewardItemIcon.gameObject.SetActive(true); 
			}
		}
	}

	/// <summary>
	/// Component placed on each row's background child; InitUI starts it hidden with a 0.5 second
	/// open time.
	/// </summary>
	class RewardBg : UIBaseObject
	{
		public GameObject _rewardBackground;

		public void InitUI(GameObject parent)
		{
			// DailyRewardUI passes childObj, so this is the same child 1 the component was added
			// to.
			_rewardBackground = UI.GetUIChildList<GameObject>(parent)[1];
			if( _rewardBackground != null)
			{
				_rewardBackground.SetActive( false);
			}
			_openTime = .5f;
		}
	}

	class DailyRewardUI : UIBaseObject
	{
		public UILabel _labelDayNumber;
		public UIButton _btnReceiveReward;
		public RewardBg _rewardBg;

		public int _dayNumber;
		public PORTRAIT_RECEIVE_TYPE _receiveRewardType;
		public List<ParentPortraitUI> _rewardUIList = new List<ParentPortraitUI>();

		List<creatures.Response.Reward> _gachaDirectionList = new List<creatures.Response.Reward>();


		/// <summary>
		/// Row layout: child 0 holds the day label and background; children 1 to 4 are the four
		/// portrait slots; the button is UIButton index 5.
		/// </summary>
		public void InitUI(GameObject parent)
		{
			GameObject childObj = UI.GetUIChildList<GameObject>(parent)[0];

			_labelDayNumber = UI.GetUIChildList<UILabel>(childObj)[0];
			GameObject rewardBack = UI.GetUIChildList<GameObject>(childObj)[1];
			_rewardBg = rewardBack.AddComponent<RewardBg>();
			_rewardBg.InitUI( childObj);

			ParentPortraitUI parentPortraitUI = null;
			
			for( int  i=0; i< 4;  ++i)
			{
				parentPortraitUI = new ParentPortraitUI(UI.GetUIChildList<GameObject>(parent)[i+1]);
				_rewardUIList.Add( parentPortraitUI);
			}
			_btnReceiveReward = UI.GetUIChildList<UIButton>(parent)[5];
			// Each row's button requests its own day's reward.
			EventDelegate.Add(_btnReceiveReward.onClick, RequestGetReward);
		}

		private void RequestGetReward()
		{
			creatures.Request req = new creatures.Request();
			req.serial = 1;
			// The tier sent is the row's day number taken from the table in SetData.
			req.welcome_reward_tier = _dayNumber;

			NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.RECEIVE_WELCOME_REWARD, req, ReceiveGetReward);
		}

		/// <summary>
		/// Reply handler: marks the row received, fills the portrait popup, applies rewards and
		/// server totals, then requests updated welcome status.
		/// </summary>
		private void ReceiveGetReward(creatures.Response msg)
		{
			//데이터 캐싱

			_receiveRewardType = PORTRAIT_RECEIVE_TYPE.RECEIVED;
			_btnReceiveReward.isEnabled = false;
			PortraitPopup popup = (PortraitPopup)PortraitPopup.GetPopup( Creatures.PopupUINo.PortraitSmallPopup);
			popup.OpenPopup(true);
			popup.SetPopupLabel( Util.Localize.GetLocalizeText("Title_WelcomeRewardRecieve", _dayNumber),
			                    	Util.Localize.GetLocalizeText("Cont_WelcomeRewardDescription", _dayNumber),"",
			                    false);
			// Confirming the portrait popup calls DisableReceiveButton, which either plays the
			// gacha direction or shows check icons.
			popup.SetConfirmationFunc(DisableReceiveButton);

			ItemType itemType = ItemType.None;
			_gachaDirectionList.Clear();
			// The loop index is also the portrait slot index, so a skipped User_Exp reward leaves
			// its slot unused.
			for( int i =0; i < msg.rewards.Count; i++)
			{
				itemType = (ItemType)msg.rewards[ i].type;
				if( itemType == ItemType.User_Exp)
					continue;

				switch( itemType)
				{
				case ItemType.Creature:
					popup.SetPortraitFromTable( msg.rewards[ i].creature.creature_data_id, i);
					break;

				case ItemType.CreatureItem:
					popup.SetPortraitFromTableItem( msg.rewards[ i].item.item_data_id, i);
					break;
					
				case ItemType.GachaTicket:
					popup.SetSlotFromSprite( itemType,msg.rewards[ i].value, i);
					// A gacha ticket without creature data is logged and skipped; the continue
					// also skips AddReward for that entry.
					if( msg.rewards[ i].creature == null )
					{
						Debug.LogError("PushEventRewardSimpleInof.cs > Reward creature is null.");
						continue;
					}
					_gachaDirectionList.Add( msg.rewards[ i]);
					break;
				case ItemType.ItemGachaTicket:
					popup.SetSlotFromSprite( itemType,msg.rewards[ i].value, i);
					if( msg.rewards[ i].item == null )
					{
						Debug.LogError("PushEventRewardSimpleInof.cs > Reward creature is null.");
						continue;
					}
					_gachaDirectionList.Add( msg.rewards[ i]);
					break;

				default:
					popup.SetSlotFromSprite( itemType, msg.rewards[ i].value, i);
					break;
				}

				// Adds each shown reward to local storage; currency totals are then overwritten
				// with the server's values below.
				GSingleton<StorageUser>.instance.AddReward( msg.rewards[i]);
			}

			GSingleton<StorageUser>.instance.gold = msg.server_gold;
			GSingleton<StorageUser>.instance.gem = msg.server_gem;
			GSingleton<StorageUser>.instance.creaturePoint = msg.server_cp;
			GSingleton<StorageUser>.instance.actionPoint = msg.server_ap;
			GSingleton<StorageUser>.instance.battlePoint = msg.server_bp;
			GSingleton<StorageUser>.instance.sweep_ticket = msg.server_sweep_ticket;
			GSingleton<StorageUser>.instance.guildPoint = msg.server_guild_point;
            GSingleton<StorageUser>.instance.token = msg.server_token;
            GSingleton<StorageUser>.instance.guildRaidPoint = msg.server_raid_point;
			GSingleton<StorageUser>.instance.crystal = msg.server_crystal;
			GSingleton<StorageUser>.instance.adventPoint = msg.server_advent_point;

			ContentsViewBase._topUserInfo.RefreshData();

			MainUIView mainUIView = (MainUIView)ContentsViewBase.GetView( ViewNo.MainUIView);
			mainUIView.RefreshLeftButton();

			creatures.Request req = new creatures.Request();
			req.serial = 1;
			// Follow-up request refreshes the day counter and receive flags once the reward is
			// applied.
			NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.GET_WELCOME_REWARD_INFO, req, ReceiveGetWelcomeRewardInfo);
		}

		private void ReceiveGetWelcomeRewardInfo(creatures.Response msg)
		{
			// Replaces the cached day counter and receive flags with the server's values.
			GSingleton<StorageUser>.instance.welcome_reward_days = msg.welcome_reward_days;
			GSingleton<StorageUser>.instance.welcome_reward_receiveFlagList.Clear();
			GSingleton<StorageUser>.instance.welcome_reward_receiveFlagList.AddRange( msg.received_welcome_rewards);

			// True unless any flag is false, so an empty flag list also counts as all received.
			GSingleton<StorageUser>.instance.isReceivedAllRewards = true;
			for( int i= 0; i< GSingleton<StorageUser>.instance.welcome_reward_receiveFlagList.Count; ++i)
			{
				if( GSingleton<StorageUser>.instance.welcome_reward_receiveFlagList[i] == false )
				{
					GSingleton<StorageUser>.instance.isReceivedAllRewards = false;
				}
			}

			MainUIView mainUIView = (MainUIView)ContentsViewBase.GetView( ViewNo.MainUIView);
			mainUIView.RefreshNewUser7DayRewardIcon();
			mainUIView.RefreshSpecialBox();
		}

		/// <summary>
		/// With gacha rewards, opens the direction popup, sets it to reopen the parent through the
		/// parameterless OpenPopup when it closes, then hides the parent; otherwise shows this
		/// row's check icons.
		/// </summary>
		private void DisableReceiveButton()
		{
			NewUserDailyRewardPopup parentPopup = (NewUserDailyRewardPopup)PopupBase.GetPopup(PopupUINo.NewUserDailyRewardpopup);

			if( _gachaDirectionList.Count > 0)
			{
				GachaTicketDirectionPopup popup = (GachaTicketDirectionPopup)PopupBase.GetPopup(PopupUINo.GachaTicketDirectionPopup);
				popup.OpenDirection(_gachaDirectionList);
				popup.SetCloseAfterFunc(parentPopup.OpenPopup);
				parentPopup.ClosePopupByReceiveReward();
			}
			else
			{
				StartCoroutine(ShowCHeckIconCoroutine());
			}
		}

		/// <summary>
		/// Sets the day number and button state. Example with welcome_reward_days 3: day 5 is
		/// disabled as future; day 2 with flag[1] true is disabled as received; otherwise the
		/// button is left as it was.
		/// </summary>
		public void SetData(TableWelcomeRewardData welcomerewardData)
		{
			_dayNumber = welcomerewardData.userWelcomeTier;
			if( GSingleton<StorageUser>.instance.welcome_reward_days < _dayNumber)
			{
				_btnReceiveReward.isEnabled = false;
			}
			else if(  _dayNumber > 0 && _dayNumber <= GSingleton<StorageUser>.instance.welcome_reward_receiveFlagList.Count && GSingleton<StorageUser>.instance.welcome_reward_receiveFlagList[ _dayNumber -1] == true)
			{
				//welcome_reward_receiveFlagList[ 0]은 1일차 보상 수령 여부 라는 의미 이다. 
				_btnReceiveReward.isEnabled = false;
			}

			// Stays CANNOT_RECEIVE when the day has no flag in range; an unreceived day with a
			// flag is ENABLE_RECEIVE whether it is past or current.
			_receiveRewardType = PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE;
			int rewardIndex = _dayNumber - 1;
			if( rewardIndex >= 0 && rewardIndex < GSingleton<StorageUser>.instance.welcome_reward_receiveFlagList.Count)
			{
				if(  GSingleton<StorageUser>.instance.welcome_reward_receiveFlagList[ rewardIndex] == true)
				{
					//welcome_reward_receiveFlagList[ 0]은 1일차 보상 수령 여부 라는 의미 이다. 
					_receiveRewardType = PORTRAIT_RECEIVE_TYPE.RECEIVED;
				}
				else 
				{
					if( _dayNumber >= GSingleton<StorageUser>.instance.welcome_reward_days)
					{
						_receiveRewardType = PORTRAIT_RECEIVE_TYPE.ENABLE_RECEIVE;
					}
					else
					{
						//일자는 지나갔으나 보상을 받지 않은 상태
						_receiveRewardType = PORTRAIT_RECEIVE_TYPE.ENABLE_RECEIVE;
					}
				}
			}


			_labelDayNumber.text = welcomerewardData.welcomeRewardName;

			List<ItemType> itemTypeList = welcomerewardData.welcomeItemTypeList;
			// Each row shows four portraits, so all three table lists need at least four entries.
			for(int i=0; i< 4; ++i)
			{
				_rewardUIList[i].SetPortrait( welcomerewardData.welcomeItemTypeList[i], 
				                             		welcomerewardData.welcomeRewardNoList[i], 
				                             		welcomerewardData.welcomeRewardAmountList[i],
				                             _receiveRewardType, 
				                            		gameObject.layer);
			}	

		}
		
		/// <summary>
		/// Past days show their background immediately; current and future days hide it, and the
		/// current day's opens later, with its open style, in ShowCHeckIconCoroutine.
		/// </summary>
		public override void OpenUI( bool isApplyOpenStyle = true )
		{	
			base.OpenUI( isApplyOpenStyle);
			if( GSingleton<StorageUser>.instance.welcome_reward_days > _dayNumber)
			{
				_rewardBg.OpenUI(false);
			}
			else
			{
				_rewardBg.CloseUI(null);
			}

			StartCoroutine(ShowCHeckIconCoroutine());
		}

		public override void CloseUI(UIBaseObject nextSwitchingUIGroup = null)
		{
			// Hides the background before the base close so it does not stay visible on its own.
			_rewardBg.CloseUI(null);
			base.CloseUI(nextSwitchingUIGroup);
		}


		private IEnumerator ShowCHeckIconCoroutine()
		{
			//ui open anim 끝나면 다음 체크 아이콘 표시 해주기 
			yield return new WaitForSeconds(0.25f);
			// The current day gets its background animated, then check icons one by one at 0.1
			// second steps if received; other received days show all four at once.
			if( GSingleton<StorageUser>.instance.welcome_reward_days == _dayNumber)
			{
				_rewardBg.OpenUI(true);
				yield return new WaitForSeconds(0.2f);
				if( _receiveRewardType == PORTRAIT_RECEIVE_TYPE.RECEIVED)
				{
					for(int i=0; i<4; ++i)
					{
						_rewardUIList[i].ShowCheckIcon( true, true);
						yield return new WaitForSeconds(.1f);
					}
				}
			}
			else if( _receiveRewardType == PORTRAIT_RECEIVE_TYPE.RECEIVED)
			{
				
				for(int i=0; i<4; ++i)
				{
					_rewardUIList[i].ShowCheckIcon( true, true);
				}
			}
		}

	}
}
