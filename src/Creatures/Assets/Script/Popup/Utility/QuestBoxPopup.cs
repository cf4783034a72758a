/*
 * Quest box with daily, guild and event tabs. Selecting a tab closes the other two group panels,
 * sets the scroll clip region, and asks the server for that tab's progress. The response builds
 * the list with reward-ready quests first, in-progress quests next and already-claimed ones last,
 * then updates the new-mark state, wires each row's reward button and opens the tab's group panel.
 * Claiming a reward sends a request; its response re-requests the list, shows a reward popup and
 * writes rewards and server currency totals to StorageUser. _curTabType is shared by requests and
 * responses, so a response is read according to the tab that is current when it arrives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using creatures;

namespace Creatures
{
	public class QuestBoxPopup : ListPopupBase
	{
		/// <summary>
		/// Indexes into the child lists of the popup root: 1 to 3 pick tab buttons and 4 to 6 pick
		/// the group objects.
		/// </summary>
		private enum HierachyNo
		{
			TAB_DAILYQUEST		= 1,
			TAB_GUILDQUEST		= 2,
			TAB_EVENTQUEST		= 3,

			DAILYQUEST_UIGROUP	= 4,
			GUILDQUEST_UIGROUP	= 5,
			EVENTQUEST_UIGROUP	= 6,
		}

		/// <summary>
		/// NONE means closed; ClosePopup resets it, so a plain reopen starts on the daily tab.
		/// </summary>
		private TABTYPE_QUESTBOX			_curTabType = TABTYPE_QUESTBOX.NONE;

		/// <summary>
		/// Holds the daily, guild and event tab sprites in that order; SetTabSpriteState matches it
		/// against (int)_curTabType.
		/// </summary>
		private List< UISprite >			_sprEnableBtnList = new List< UISprite >();
		private UIButton					_tabDailyQuestOpen;
		private UIButton					_tabGuildQuestOpen;
		private UIButton					_tabEventQuestOpen;

		private DailyQuestGroupUI			_groupuiDailyQuest;
		private GuildQuestGroupUI			_groupuiGuildQuest;
		private EventQuestGroupUI			_groupuiEventQuest;

		/// <summary>
		/// Counts both reward-ready and already-claimed daily quests from the last daily response
		/// and is passed to the daily group panel.
		/// </summary>
		private int							_completeCountDailyQuest;
		public  int							completeCountDailyQuest { get { return _completeCountDailyQuest; } }

		/// <summary>
		/// Gacha ticket rewards from the latest claim, kept until the reward popup is confirmed.
		/// </summary>
		private List< Response.Reward >		_gachaDirectionList = new List< Response.Reward >();

		#region Override
		public override void OnInitialize()
		{
			base.OnInitialize();

			#region Tab Quest Button
			_tabDailyQuestOpen = UI.GetUIChildList< UIButton >( gameObject )[(int)HierachyNo.TAB_DAILYQUEST];
			// Binds by method name string with parameter 0 set to the tab, so renaming
			// OnClick_TabButton breaks all three tabs.
			EventDelegate onclick_dailyquestopen = new EventDelegate( this, "OnClick_TabButton" );
			onclick_dailyquestopen.parameters[ 0 ].value = TABTYPE_QUESTBOX.DAILY_QUEST;
			EventDelegate.Add( _tabDailyQuestOpen.onClick, onclick_dailyquestopen );
			_sprEnableBtnList.Add( UI.GetUIChildList< UISprite >( _tabDailyQuestOpen.gameObject )[ 0 ] );

			_tabGuildQuestOpen = UI.GetUIChildList< UIButton >( gameObject )[(int)HierachyNo.TAB_GUILDQUEST];
			EventDelegate onclick_guildquestopen = new EventDelegate( this, "OnClick_TabButton" );
			onclick_guildquestopen.parameters[ 0 ].value = TABTYPE_QUESTBOX.GUILD_QUEST;
			EventDelegate.Add( _tabGuildQuestOpen.onClick, onclick_guildquestopen );
			_sprEnableBtnList.Add( UI.GetUIChildList< UISprite >( _tabGuildQuestOpen.gameObject )[ 0 ] );

			_tabEventQuestOpen = UI.GetUIChildList< UIButton >( gameObject )[ (int)HierachyNo.TAB_EVENTQUEST ];
			EventDelegate onclick_EventQuestopen = new EventDelegate( this, "OnClick_TabButton" );
			onclick_EventQuestopen.parameters[ 0 ].value = TABTYPE_QUESTBOX.EVENT_QUEST;
			EventDelegate.Add( _tabEventQuestOpen.onClick, onclick_EventQuestopen );
			_sprEnableBtnList.Add( UI.GetUIChildList< UISprite >( _tabEventQuestOpen.gameObject )[ 0 ] );

			#endregion

			#region UI Group
			GameObject tmpGroupObj;
			tmpGroupObj = UI.GetUIChildList< GameObject >( gameObject )[(int)HierachyNo.DAILYQUEST_UIGROUP];
			// The group components are added at run time, so OnInitialize must run only once; a
			// second run would add another component to each group.
			_groupuiDailyQuest = tmpGroupObj.AddComponent< DailyQuestGroupUI >();
			_groupuiDailyQuest.OnInit();

			tmpGroupObj = UI.GetUIChildList< GameObject >( gameObject )[(int)HierachyNo.GUILDQUEST_UIGROUP];
			_groupuiGuildQuest = tmpGroupObj.AddComponent< GuildQuestGroupUI >();
			_groupuiGuildQuest.OnInit();

			tmpGroupObj = UI.GetUIChildList< GameObject >( gameObject )[ (int)HierachyNo.EVENTQUEST_UIGROUP ];
			_groupuiEventQuest = tmpGroupObj.AddComponent< EventQuestGroupUI >();
			_groupuiEventQuest.OnInit();
			#endregion
		}

		public void OpenPopup()
		{
			OpenPopup( false );
		}
		/// <summary>
		/// Opens straight onto the given tab, replacing any remembered tab.
		/// </summary>
		public void OpenQuestBox( TABTYPE_QUESTBOX tabtype )
		{
			base.OpenPopup( true );
			OnClick_TabButton( tabtype );
		}
		public override void OpenPopup( bool isIndependent )
		{
			// The base popup always gets true, whatever isIndependent holds.
			base.OpenPopup( true );

			if( _curTabType == TABTYPE_QUESTBOX.NONE )
				_curTabType = TABTYPE_QUESTBOX.DAILY_QUEST;

			OnClick_TabButton( _curTabType );
		}
		public override void ClosePopup()
		{
			base.ClosePopup();
			_curTabType = TABTYPE_QUESTBOX.NONE;
		}
		#endregion

		#region OnClick Func
		private void OnClick_TabButton( TABTYPE_QUESTBOX tabtype )
		{
			_curTabType = tabtype;

			// Each case closes the other two panels; the selected panel opens only when the server
			// response comes back. The clip region is NGUI's center x, center y, width, height:
			// 370 high at -133 for daily, 472 high at -184 for guild and event.
			switch( _curTabType )
			{
			case TABTYPE_QUESTBOX.DAILY_QUEST:
				_groupuiGuildQuest.CloseUI( null );
				_groupuiEventQuest.CloseUI( null );

				this.scrollPanel.baseClipRegion = new Vector4( 0f, -133f, 408f, 370f );
				break;
			case TABTYPE_QUESTBOX.GUILD_QUEST:
				_groupuiDailyQuest.CloseUI( null );
				_groupuiEventQuest.CloseUI( null );

				this.scrollPanel.baseClipRegion = new Vector4( 0f, -184f, 408f, 472f );
				break;
			case TABTYPE_QUESTBOX.EVENT_QUEST:
				_groupuiDailyQuest.CloseUI( null );
				_groupuiGuildQuest.CloseUI( null );

				this.scrollPanel.baseClipRegion = new Vector4( 0f, -184f, 408f, 472f );
				break;
			default:
				break;
			}

			Util.NGUI.SetTabSpriteState( ref _sprEnableBtnList, (int)_curTabType );

			if( scrollView != null ) scrollView.ResetPosition();

			// Every tab click, including a click on the tab already shown, sends a fresh request.
			RequestQuestList();
		}
		#endregion

		#region Request Game Server
		private void RequestQuestList()
		{
			Request request = new Request();
			request.serial  = 1;
			switch( _curTabType )
			{
				case TABTYPE_QUESTBOX.DAILY_QUEST:
					SendGameServer( C2S_Command.GET_QUEST_PROGRESS , request , ResponseAndSetSimpleInfo , false );
				break;
				case TABTYPE_QUESTBOX.GUILD_QUEST:
					// Without a guild (id 0 or less) no request is sent: the guild panel opens and
					// the list rows are removed directly.
					if( GSingleton<StorageUser>.instance.guildId <= 0 )
					{
						_groupuiGuildQuest.OpenUI();
						UI.RemoveAllChildObject( _simpleViewParent );
					}else
						SendGameServer( C2S_Command.GET_GUILD_QUEST_PROGRESS , request , ResponseAndSetSimpleInfo , false );
				break;
				case TABTYPE_QUESTBOX.EVENT_QUEST:
					SendGameServer( C2S_Command.GET_EVENT_QUEST_PROGRESS, request, ResponseAndSetSimpleInfo, false );
					break;
			}
		}
		#endregion

		#region Response Function
		private void ResponseAndSetSimpleInfo( Response msg )
		{
			// The row gap is set again before each refill of the list.
			SetSimpleInfoGap( 94, 1 );
			
			switch( _curTabType )
			{
				case TABTYPE_QUESTBOX.DAILY_QUEST:
					List< QuestData > processDailyQuestList = new List< QuestData >();
					List< QuestData > alreadyCompleteQuestList = new List< QuestData >(); //업적완료한 것

					// The new mark is cleared first and turned back on only if this response has a
					// reward-ready quest, so it reflects only the latest data.
					GSingleton< NewMarkInfo >.instance.SetActiveNewMark( NM_CATEGORY.DAILY_QUEST_REWARD , false );

					_completeCountDailyQuest = 0;
					for( int indexQuest = 0; indexQuest < msg.quest_progress.Count; indexQuest++ )
					{
						// Entries with tier 0 or below are skipped and not counted.
						if( msg.quest_progress[ indexQuest ].tier <= 0 ) continue;

						QuestData data = new QuestData( msg.quest_progress[ indexQuest ] );
						// A value of -1 marks a claimed quest; these are collected apart and
						// appended after all others.
						if( data.value == -1 ){
							alreadyCompleteQuestList.Add( data );
							_completeCountDailyQuest++;
						}
						else
						{
							int targetCount = TableDailyQuest.GetFunctionValue( data.tableNo );
							// Ready when progress reaches the target. With a target of 5, a value
							// of 5 goes to the front and a value of 3 to the back. Inserting at 0
							// reverses the server order among ready quests.
							if( targetCount <= data.value )
							{
								processDailyQuestList.Insert( 0 , data );

								GSingleton< NewMarkInfo >.instance.SetActiveNewMark( NM_CATEGORY.DAILY_QUEST_REWARD , true );
								_completeCountDailyQuest++;
							}
							else
								processDailyQuestList.Add( data );
						}
					}

					if( 0 < alreadyCompleteQuestList.Count )
					{
						for( int i = 0; i < alreadyCompleteQuestList.Count; i++ )
						{
							processDailyQuestList.Add( alreadyCompleteQuestList[i] );
						}
					}
					alreadyCompleteQuestList.Clear();

					SetDataListWithRefresh< QuestData >( ListPopupType.QuestSimpleInfo , processDailyQuestList );
					// Every row is cast to QuestSimpleInfo. Its reward button calls
					// RequestQuestReward, which finds the tapped row through
					// QuestSimpleInfo.current.
					for( int i = 0; i < _simpleInfoList.Count; i++ )
					{
						QuestSimpleInfo simpleInfo = ( QuestSimpleInfo )_simpleInfoList[ i ];
						simpleInfo.SetRewardButtonFunc( new EventDelegate( RequestQuestReward ) );
					}

					// Gets the server's already-received achievement rewards and the count of
					// ready plus claimed quests.
					_groupuiDailyQuest.SetRewardList( msg.received_quest_achievement_rewards , _completeCountDailyQuest );
					_groupuiDailyQuest.OpenUI();
				break;
				case TABTYPE_QUESTBOX.GUILD_QUEST:
					List< GuildQuestData > processQuestList = new List< GuildQuestData >();
					List< GuildQuestData > alreadyCompleteGuildQuestList = new List< GuildQuestData >(); //업적완료한 것

					GSingleton< NewMarkInfo >.instance.SetActiveNewMark( NM_CATEGORY.GUILD_QUEST_REWARD , false );
					for( int indexQuest = 0; indexQuest < msg.guild_quest_progress.Count; indexQuest++ )
					{
						Response.Achievement info = msg.guild_quest_progress[ indexQuest ];
						if( info.tier <= 0 ) continue;

						GuildQuestData data = new GuildQuestData( info );
						if( data.value == -1 )
							alreadyCompleteGuildQuestList.Add( data );
						else
						{
							int targetCount = TableGuildQuest.GetFunctionValue( data.tableNo );
							if( targetCount <= data.value )
							{
								processQuestList.Insert( 0 , data );
								GSingleton< NewMarkInfo >.instance.SetActiveNewMark( NM_CATEGORY.GUILD_QUEST_REWARD , true );
							}
							else
								processQuestList.Add( data );
						}
					}

					if( 0 < alreadyCompleteGuildQuestList.Count )
					{
						for( int i = 0; i < alreadyCompleteGuildQuestList.Count; i++ )
						{
							processQuestList.Add( alreadyCompleteGuildQuestList[ i ] );
						}
					}
					alreadyCompleteGuildQuestList.Clear();

					SetDataListWithRefresh< GuildQuestData >( ListPopupType.GuildQuestSimpleInfo , processQuestList );
					foreach( GuildQuestSimpleInfo simpleInfo in _simpleInfoList )
					{
						simpleInfo.SetRewardButtonFunc( new EventDelegate( RequestQuestReward ) );
					}
					_groupuiGuildQuest.OpenUI();
				break;
				case TABTYPE_QUESTBOX.EVENT_QUEST:
					List<EventQuestData> processEventQuestList = new List<EventQuestData>();
					List<EventQuestData> alreadyCompleteEventQuestList = new List<EventQuestData>(); //업적완료한 것

					GSingleton<NewMarkInfo>.instance.SetActiveNewMark(NM_CATEGORY.EVENT_QUEST_REWARD, false);
					for (int indexQuest = 0; indexQuest < msg.event_quest_progress.Count; indexQuest++)
					{
						Response.EventQuest info = msg.event_quest_progress[indexQuest];
						if (info.tier <= 0) continue;

						EventQuestData data = new EventQuestData(info);
						if (data.value == -1)
							alreadyCompleteEventQuestList.Add(data);
						else
						{
							// Event quest targets are looked up by tier, not by table number.
							int targetCount = TableEventQuest.GetFunctionValue(data.tier);
							if (targetCount <= data.value)
							{
								processEventQuestList.Insert(0, data);
								GSingleton<NewMarkInfo>.instance.SetActiveNewMark(NM_CATEGORY.EVENT_QUEST_REWARD, true);
							}
							else
								processEventQuestList.Add(data);
						}
					}

					if (0 < alreadyCompleteEventQuestList.Count)
					{
						for (int i = 0; i < alreadyCompleteEventQuestList.Count; i++)
						{
							processEventQuestList.Add(alreadyCompleteEventQuestList[i]);
						}
					}
					alreadyCompleteEventQuestList.Clear();

					SetDataListWithRefresh<EventQuestData>(ListPopupType.EventQuestSimpleInfo, processEventQuestList);
					foreach (EventQuestSimpleInfo simpleInfo in _simpleInfoList)
					{
						simpleInfo.SetRewardButtonFunc(new EventDelegate(RequestQuestReward));
					}
					// Passes the full count of event entries, including those skipped for tier 0
					// or below.
					_groupuiEventQuest.SetData(msg.event_quest_progress.Count);
					_groupuiEventQuest.OpenUI();
				break;
			}

			// The main view may not exist; the quest icon is refreshed only when it does.
			MainUIView mainUIT = ( MainUIView )ContentsViewBase.GetView( ViewNo.MainUIView );
			if( mainUIT != null )
				mainUIT.RefreshQuestIcon();
		}

		public void RequestQuestReward()
		{
			Request request = new Request();

			switch( _curTabType )
			{
				case TABTYPE_QUESTBOX.DAILY_QUEST:
					QuestData alreadyRewardQuest = ((QuestData)QuestSimpleInfo.current.infoData);
					int targetCount = TableDailyQuest.GetFunctionValue( alreadyRewardQuest.tableNo );
					// Returns without a request while progress is below the target; a claimed
					// quest (value -1) also returns here whenever the target is above -1.
					if( targetCount > alreadyRewardQuest.value ) return;

					QuestData data = ((QuestData)QuestSimpleInfo.current.infoData);
					request.quest_func = (int)data.funcNo;
					SendGameServer( C2S_Command.RECEIVE_QUEST_REWARD , request , ResponseRecieveQuestReward , false );
				break;
				case TABTYPE_QUESTBOX.GUILD_QUEST:
					GuildQuestData alreadyRewardGuildQuest = (GuildQuestData)GuildQuestSimpleInfo.current.infoData;
					int targetGuildQuestCount = TableGuildQuest.GetFunctionValue( alreadyRewardGuildQuest.tableNo );
					if( targetGuildQuestCount > alreadyRewardGuildQuest.value ) return;

					GuildQuestData guildQuestData = (GuildQuestData)GuildQuestSimpleInfo.current.infoData;
					request.quest_func = (int)guildQuestData.funcNo;
					SendGameServer( C2S_Command.RECEIVE_GUILD_QUEST_REWARD , request , ResponseRecieveQuestReward , false );
				break;
				case TABTYPE_QUESTBOX.EVENT_QUEST:
					// Event claims skip the target check and identify the quest by its event
					// sequence.
					EventQuestData eventQuest = (EventQuestData)EventQuestSimpleInfo.current.infoData;
					request.event_seq = eventQuest.eventSeq;
					SendGameServer(C2S_Command.RECEIVE_EVENT_QUEST_REWARD, request, ResponseRecieveQuestReward, false);
					break;
			}
		}

		public void ResponseRecieveQuestReward( Response msg )
		{
			// The list request goes out first; its response rebuilds the list later, independently
			// of this popup.
			RequestQuestList();

			PortraitPopup popup = ( PortraitPopup )GetPopup( PopupUINo.PortraitSmallPopup );
			popup.OpenPopup( true );
			popup.SetPopupLabel( Localization.Get( "Title_DailyQuestReward" ) , Localization.Get( "Cont_DailyQuestReward" ) );
			// Confirming the popup runs DisableReceiveButton, which plays any gacha tickets
			// collected below.
			popup.SetConfirmationFunc( DisableReceiveButton );

			ItemType type = ItemType.None;
			// Cleared for each claim, so only this claim's tickets are played.
			_gachaDirectionList.Clear();
			for( int i = 0; i < msg.rewards.Count; i++ )
			{
				type = (ItemType)msg.rewards[ i ].type;
				// User experience rewards get no slot, and because of the continue they are also
				// not passed to AddReward.
				if( type == ItemType.User_Exp ) continue;

				switch( type )
				{
					case ItemType.Creature:
						popup.SetPortraitFromTable( msg.rewards[ i ].creature.creature_data_id , i );
						break;
					case ItemType.CreatureItem:
						popup.SetPortraitFromTableItem( msg.rewards[ i ].item.item_data_id , i );
						break;
					case ItemType.GachaTicket:
						popup.SetSlotFromSprite( type , msg.rewards[ i ].value , i );

						if( msg.rewards[ i ].creature == null )
						{
							Debug.LogError( "PushEventRewardSimpleInof.cs > Reward creature is null." );
							// This continue skips AddReward as well, so a ticket without its
							// creature payload is shown but not stored.
							continue;
						}

						_gachaDirectionList.Add( msg.rewards[i] );
						break;
					case ItemType.ItemGachaTicket:
						popup.SetSlotFromSprite( type, msg.rewards[ i ].value, i );

						if( msg.rewards[ i ].item == null )
						{
							Debug.LogError( "PushEventRewardSimpleInof.cs > Reward creature is null." );
							continue;
						}

						_gachaDirectionList.Add( msg.rewards[ i ] );
						break;
					case ItemType.InventoryExpansion:
					case ItemType.WeaponInventoryExpansion:
					case ItemType.ProtectionInventoryExpansion:
					case ItemType.AccessoryInventoryExpansion:
					case ItemType.RuneInventoryExpansion:
						// A slot is shown, and the popup text replaced, only when gems are
						// returned; AddReward runs either way.
						if( 0 < msg.rewards[ i ].expansion_return_gem ) {
							string returnMsg = Util.Localize.GetLocalizeText("Cont_GetExpansionItemReturnRuby", msg.rewards[ i ].expansion_return_gem );
							popup.SetPopupLabel(Localization.Get("Title_DailyQuestReward"), returnMsg);
							popup.SetSlotFromSprite( type, msg.rewards[ i ].value, i );
						}
						break;
					default:
						popup.SetSlotFromSprite(type, msg.rewards[i].value, i);
						break;
				}
				GSingleton<StorageUser>.instance.AddReward( msg.rewards[ i ] );
			}
			// After the per-reward adds, currency totals are overwritten with the server's values.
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
		}

		void DisableReceiveButton() {
			QuestBoxPopup popup = ( QuestBoxPopup )GetPopup( PopupUINo.QuestBoxPopup );
			if( popup == null ) return;

			// Without tickets, confirming does nothing more. With tickets, the quest box closes,
			// which resets its tab to NONE. The direction popup plays the tickets and then calls
			// the parameterless OpenPopup, so the box reopens on the daily tab.
			if( 0 < _gachaDirectionList.Count ) {
				GachaTicketDirectionPopup directionPopup = (GachaTicketDirectionPopup)GetPopup(PopupUINo.GachaTicketDirectionPopup);
				directionPopup.OpenDirection( _gachaDirectionList );
				directionPopup.SetCloseAfterFunc( new EventDelegate.Callback( popup.OpenPopup ) );
				popup.ClosePopup();
			}
		}
		#endregion
	}
}
