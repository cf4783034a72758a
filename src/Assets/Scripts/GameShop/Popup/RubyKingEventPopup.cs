/*
 * Shows a ruby-purchase ranking event in three tabs: a top-three view, a full ranking list and a
 * reward list. OnInitialize wires each tab button to OnClick_TabButton with its own TABTYPE,
 * collects the tab sprites in TABTYPE order, and attaches and hides the three sub-UIs. OpenPopup
 * either hides the tabs for an unchecked past result or fills the event period from stored times,
 * then forces the TOP3 tab. TOP3 and RANKING ask the game server for data and render it in
 * Response, which branches on the current _tabType. REWARD builds its list locally from stored
 * reward data.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
    public class RubyKingEventPopup : ListPopupBase
    {
		/// <summary>
		/// Values are part indices passed to GetPart; NODATA is pinned to 9, so index 8 is not used
		/// by this enum.
		/// </summary>
		private enum Parts
		{
			BG				= 0,
			TAB_TOP3		,
			TAB_RANKING		,
			TAB_REWARD		,
			PARENT_TOP3		,
			BG_RANKING		,
			BG_REWARD		,
			EVENT_PERIOD	,
			NODATA			= 9,
		}

		/// <summary>
		/// Values double as indices into _tabSprList for Util.NGUI.SetTabSpriteState; NONE means no
		/// tab has been shown yet.
		/// </summary>
		private enum TABTYPE
		{
			TOP3		= 0,
			RANKING		= 1,
			REWARD		= 2,
			NONE		= 3,
		}

		private UILabel					_label_EventPeriod;

		// tab
		private TABTYPE					_tabType							= TABTYPE.TOP3;
		private List<GameObject>		_tabButtonGObjectList				= new List<GameObject>();
		private List<UISprite>			_tabSprList							= new List<UISprite>();

		// unchecked rubyking rankinguilist 확인 여부
		private bool					_isUnCheckedRubyKingRank;
	
		// Parent UI
		private RubyKingTop3UI			_rubyKingTop3UI;
		private RubyKingRankingUI		_rubyKingRankingUI;
		private RubyKingRewardUI		_rubyKingRewardUI;
		private GameObject				_noDataGObject;

		/// <summary>
		/// OnClick_TabButton ignores a click on this tab, and ClosePopup resets it to NONE so that
		/// reopening the popup reloads TOP3.
		/// </summary>
		private TABTYPE					_tabTypePrev						= TABTYPE.NONE;
			
		// SimpleDataList
		private List< RubyKingRankingSimpleData >		_rubyKingEventSimpleDataList	=	new List< RubyKingRankingSimpleData >();
		private List< RubyKingRewardSimpleData >		_rubyKingRewardSimpleDataList	=	new List< RubyKingRewardSimpleData >();

		/// <summary>
		/// NGUI clip regions as center x, center y, width and height; the ranking list gets a
		/// shorter region (476 tall, centered at -194) than the reward list (560 tall, centered at
		/// -236).
		/// </summary>
		private Vector4 _rankingScrollViewClipSize		= new Vector4( 0f, -194f, 406, 476 );
		private Vector4 _rewardScrollViewClipSize		= new Vector4( 0f, -236f, 406, 560 );

		public override void OnInitialize()
		{
			base.OnInitialize();
		
			_tabButtonGObjectList.Clear();

			var uiButton						= GetPart< UIButton>( (int)Parts.TAB_TOP3 );
			// The delegate binds by method name, and parameters[0] carries the tab, so each button
			// passes its own TABTYPE to the shared handler.
			var eventOnClick					= new EventDelegate( this, "OnClick_TabButton" );
			eventOnClick.parameters[0].value	= TABTYPE.TOP3;
			EventDelegate.Add( uiButton.onClick, eventOnClick );
			_tabButtonGObjectList.Add( uiButton.gameObject );
			
			// The first UISprite child is the one whose state SetTabSpriteState switches.
			var tabSprite						= UI.GetUIChildList<UISprite>( uiButton.gameObject )[0];
			_tabSprList.Add( tabSprite );
			
			uiButton							= GetPart<UIButton> ( (int)Parts.TAB_RANKING );
			eventOnClick						= new EventDelegate( this, "OnClick_TabButton" );
			eventOnClick.parameters[0].value	= TABTYPE.RANKING;
			EventDelegate.Add( uiButton.onClick, eventOnClick );
			_tabButtonGObjectList.Add( uiButton.gameObject );
			
			tabSprite							= UI.GetUIChildList<UISprite>( uiButton.gameObject )[0];
			_tabSprList.Add( tabSprite );
			
			uiButton							= GetPart<UIButton> ( (int)Parts.TAB_REWARD );
			eventOnClick						= new EventDelegate( this, "OnClick_TabButton" );
			eventOnClick.parameters[0].value	= TABTYPE.REWARD;
			EventDelegate.Add( uiButton.onClick, eventOnClick );
			_tabButtonGObjectList.Add( uiButton.gameObject );
			
			tabSprite							= UI.GetUIChildList<UISprite>( uiButton.gameObject )[0];
			_tabSprList.Add( tabSprite );
			
			// Each sub-UI is added as a component at runtime, initialized, then hidden until its
			// tab is chosen.
			_rubyKingTop3UI						= GetPart< GameObject >( (int)Parts.PARENT_TOP3 ).AddComponent<RubyKingTop3UI>();
			_rubyKingTop3UI.OnInit();
			_rubyKingTop3UI.CloseUI( (UIBaseObject)null );
			
			_rubyKingRankingUI					= GetPart< GameObject >( (int)Parts.BG_RANKING ).AddComponent<RubyKingRankingUI>();
			_rubyKingRankingUI.OnInit();
			_rubyKingRankingUI.CloseUI( null );
			
			_rubyKingRewardUI					= GetPart< GameObject >( (int)Parts.BG_REWARD ).AddComponent<RubyKingRewardUI>();
			_rubyKingRewardUI.OnInit();
			_rubyKingRewardUI.CloseUI( null );
			
			_label_EventPeriod					= GetPart< UILabel >( (int)Parts.EVENT_PERIOD );

			_noDataGObject						= GetPart<GameObject>( (int)Parts.NODATA );

			SetSimpleInfoGap(80, 1);
		}

		public override void OpenPopup( bool isUnCheckedRubyKingRank )
		{
			// The base call always gets true, whatever the argument.
			base.OpenPopup ( true );
			
			_isUnCheckedRubyKingRank			= isUnCheckedRubyKingRank;
			// When true, the popup shows a recent unchecked result: all tab buttons are hidden so
			// only TOP3 is reachable, and the period label is filled later in Response from server
			// times.
			if( isUnCheckedRubyKingRank == true )
			{
				for( int i = 0 ; i < _tabButtonGObjectList.Count ; i++ )
				{
					_tabButtonGObjectList[i].SetActive( false );
				}
			}
			else
			{
				for( int i = 0 ; i < _tabButtonGObjectList.Count ; i++ )
				{
					_tabButtonGObjectList[i].SetActive( true );
				}
				// Stored UNIX times become local dates, printed as year, month and day without
				// zero padding, so single-digit months and days show one digit.
				var startTime					= Util.TimeChange.GetLocalDateTimeUNIX(GSingleton<StorageUser>.instance.rubyKingEvent_StartTime);
				var endTime						= Util.TimeChange.GetLocalDateTimeUNIX(GSingleton<StorageUser>.instance.rubyKingEvent_EndTime);
				_label_EventPeriod.text			= string.Format( "{0}. {1}. {2} ~ {3}. {4}. {5}", startTime.Year, startTime.Month, startTime.Day, endTime.Year, endTime.Month, endTime.Day );
			}
			
			// OnClick_TabButton is not skipped here because _tabTypePrev is NONE on first open and
			// after ClosePopup.
			_tabType							= TABTYPE.TOP3;
			Util.NGUI.SetTabSpriteState( ref _tabSprList, (int)_tabType );
			OnClick_TabButton( _tabType );

			// Clears the event's new mark and refreshes the main view's special box when that view
			// is available.
			GSingleton<NewMarkInfo>.instance.SetActiveNewMark(NM_CATEGORY.EVENT_RUBYKING, false);

			MainUIView _mainView = (MainUIView)GetView( ViewNo.MainUIView );
			if( _mainView != null )
			{
				_mainView.RefreshSpecialBox();
			}
		}
		
		public override void ClosePopup ()
		{
			base.ClosePopup();
			_tabTypePrev							= TABTYPE.NONE;
		}
		
		void OnClick_TabButton( TABTYPE tabtype )
		{
			// A repeated click on the active tab sends no request and rebuilds nothing.
			if( _tabTypePrev == tabtype ) return;
			
			_tabType								= tabtype;
			_tabTypePrev							= _tabType;
			Util.NGUI.SetTabSpriteState( ref _tabSprList, (int)_tabType );
			_noDataGObject.SetActive( false );
			
			// One request with serial 1 serves whichever ranking command the tab sends.
			creatures.Request req					= new creatures.Request();
			req.serial								= 1;
			switch( _tabType )
			{
				case TABTYPE.TOP3:
					// TOP3 draws into its own UI, not the scroll list, so the list parent is
					// hidden.
					_simpleViewParent.SetActive( false );
					
					_rubyKingRankingUI.CloseUI( null );
					_rubyKingRewardUI.CloseUI( null );

					// The unchecked case asks for the most recent event's top three instead of the
					// current one.
					if( _isUnCheckedRubyKingRank == true )
					{
						SendGameServer( creatures.C2S_Command.GET_RECENT_TOP3_RUBY_KING_EVENT_RANKING, req, Response, false );
					}
					else
					{
						SendGameServer( creatures.C2S_Command.GET_TOP3_RUBY_KING_EVENT_RANKING, req, Response, false );
					}
					break;
				
				case TABTYPE.RANKING:
					_simpleViewParent.SetActive( true );
					
					_rubyKingTop3UI.CloseUI( (UIBaseObject)null );
					_rubyKingRewardUI.CloseUI( null );
					
					SendGameServer( creatures.C2S_Command.GET_RUBY_KING_EVENT_RANKING, req, Response, false );
					break;

				case TABTYPE.REWARD:
					_simpleViewParent.SetActive( true );

					_rubyKingTop3UI.CloseUI( (UIBaseObject)null );
					_rubyKingRankingUI.CloseUI( null );
					
					// The reward tab needs no server call; its rows come from StorageUser.
					_rubyKingRewardUI.OpenUI( true );
				
					// simple data 반환
					_rubyKingRewardSimpleDataList.Clear();
				
					// Rebuilt on every visit to the tab, since the list was cleared above.
					for( int i = 0 ; i < GSingleton<StorageUser>.instance.rubyKingRewardDataList.Count ; i++ )
					{
						var rewardSimpleData		= new RubyKingRewardSimpleData( GSingleton<StorageUser>.instance.rubyKingRewardDataList[i] );
						_rubyKingRewardSimpleDataList.Add( rewardSimpleData );
					}
				
					// Clip region, list parent y (186) and a zeroed clip offset are set before the
					// refresh so the list starts at its top; the ranking tab uses 104 with its
					// smaller region.
					scrollPanel.baseClipRegion		= _rewardScrollViewClipSize;
					var simpleViewPos				= _simpleInfoParentTransform.localPosition;
					simpleViewPos.y					= 186f;
					_simpleInfoParentTransform.localPosition	= simpleViewPos;
					scrollPanel.clipOffset			= new Vector2(0f, 0f);
					SetDataListWithRefresh( ListPopupType.RubyKingRewardSimpleInfo, _rubyKingRewardSimpleDataList );
					break;
			}
		}
		
		/// <summary>
		/// Branches on _tabType as it stands when the response arrives.
		/// </summary>
		void Response( creatures.Response msg )
		{
			switch( _tabType )
			{
				case TABTYPE.TOP3:
					// For an unchecked result the period shown is the one the server returns, not
					// the stored one.
					if( _isUnCheckedRubyKingRank == true )
					{
						var startTime				= Util.TimeChange.GetLocalDateTimeUNIX(msg.ruby_king_event_start_time);
						var endTime					= Util.TimeChange.GetLocalDateTimeUNIX(msg.ruby_king_event_end_time);
						_label_EventPeriod.text		= string.Format( "{0}. {1}. {2} ~ {3}. {4}. {5}", startTime.Year, startTime.Month, startTime.Day, endTime.Year, endTime.Month, endTime.Day );
					}
					
					_rubyKingTop3UI.SetData( msg.ruby_king_rank_list, _isUnCheckedRubyKingRank );
					_rubyKingTop3UI.OpenUI( true );
					break;
				
				case TABTYPE.RANKING:
					// The header shows the user's own rank and purchased ruby amount, even when
					// the list below is empty.
					_rubyKingRankingUI.SetData( msg.my_ranking, msg.my_purchased_ruby_amount );
					_rubyKingRankingUI.OpenUI( true );
					
					// simple data 반환
					_rubyKingEventSimpleDataList.Clear();

					// An empty ranking clears the list and shows the no-data object that
					// OnClick_TabButton hid.
					if( msg.ruby_king_rank_list.Count == 0 )
					{
						ClearAllDataList();
						_noDataGObject.SetActive( true );
					}
					else
					{
						for( int i = 0 ; i < msg.ruby_king_rank_list.Count ; i++ )
						{
							var simpleData				= new RubyKingRankingSimpleData( msg.ruby_king_rank_list[i] );
							_rubyKingEventSimpleDataList.Add( simpleData );
						}
					
						scrollPanel.baseClipRegion		= _rankingScrollViewClipSize;
						var simpleViewPos				= _simpleInfoParentTransform.localPosition;
						simpleViewPos.y					= 104f;
						_simpleInfoParentTransform.localPosition	= simpleViewPos;
						scrollPanel.clipOffset			= new Vector2(0f, 0f);
						SetDataListWithRefresh( ListPopupType.RubyKingRankingSimpleInfo, _rubyKingEventSimpleDataList );
					}
					break;
				
				// REWARD is fully built in OnClick_TabButton, so no response is handled here.
				case TABTYPE.REWARD:
					break;
			}
		}
	}
}
