/*
 * Fills a region list entry from a RegionSimpleData: background and banner sprites, title, event
 * marker, a state icon, and either a gem clear reward or a time-left label. OnInitialize must run
 * first, because OnSetSimpleInfo and RefreshReward index into the parts and child lookups it
 * caches. Claiming a reward runs as a chain. A system popup's confirm button calls
 * GetRewardClearRegion, which sends the region id held in _rewardRegionId. The server reply then
 * updates gems, refreshes the reward view and resets that id to -1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using creatures;

namespace Creatures
{
	public class RegionSimpleInfo	: SimpleInfoBase
	{
		#region Enum
		/// <summary>
		/// Part ids passed to GetPart. The explicit values, gaps included, select each part, so
		/// renumbering changes which object is fetched.
		/// </summary>
		private enum Parts
		{
			Background = 0,
			TitleNormal = 1,
			Banner = 2,

			State = 11,
			Lock = 12,

			RemainTime = 21,
			ClearReward = 22,
			RegionEvent = 23,
		}
		/// <summary>
		/// Keys into the child lookups of the remain-time part, the clear-reward part and its
		/// Enable child; the same ids are used for all three.
		/// </summary>
		private enum RewardAndTimeParts
		{
			Icon = 0,
			Label = 1,
			Desable = 2,
			Enable = 3,
		}
		#endregion

		public static new RegionSimpleInfo current {	get { return (RegionSimpleInfo)SimpleInfoBase._current; } }
		/// <summary>
		/// Folder for banner prefabs; OnSetSimpleInfo appends the region's bannerImg plus
		/// ".prefab".
		/// </summary>
		protected readonly string _bannerPath = "UI/Icon/DungeonBanner";

		private UISprite _backBoardImg;
		private UILabel _titleNormal;
		private Transform _bannerParent;

		private UISprite _stateImage;
		private GameObject _lockSprite;

		private GameObject _remainTime;
		private GameObject _clearReward;

		/// <summary>
		/// Child lookups keyed by RewardAndTimeParts values and filled in OnInitialize.
		/// </summary>
		private	Dictionary<int, GameObject> _clearRewardChild;
		private	Dictionary<int, GameObject> _enableChild;
		private	Dictionary<int, GameObject> _remainTimeChild;

		private GameObject _regionEvent;
		/// <summary>
		/// Region whose clear reward is being claimed; -1 when no claim is pending, and set back to
		/// -1 after the server reply.
		/// </summary>
		private int _rewardRegionId = -1;

		public RegionSimpleInfo	() : base	()	{}

		protected override	void	OnInitialize	()
		{
			_backBoardImg	= GetPart< UISprite >( Parts.Background );
			_titleNormal	= GetPart< UILabel >( Parts.TitleNormal );
			_bannerParent	= GetPart< Transform >( Parts.Banner );
			_stateImage		= GetPart< UISprite >( Parts.State );
			_lockSprite		= GetPart< GameObject >( Parts.Lock );

			_remainTime		= GetPart< GameObject >( Parts.RemainTime );
			_remainTimeChild				= UI.GetUIChildList< GameObject >( _remainTime );
			_clearReward	= GetPart< GameObject >( Parts.ClearReward );
			_clearRewardChild				= UI.GetUIChildList< GameObject >( _clearReward );

			_regionEvent	= GetPart< GameObject >( Parts.RegionEvent );
			// Must come after _clearRewardChild is filled, since it reads the Enable child from
			// that dictionary.
			_enableChild				= UI.GetUIChildList< GameObject >( _clearRewardChild[ (int)RewardAndTimeParts.Enable ] );
		}

		protected override	void	OnSetSimpleInfo	( DataStructBase pure )
		{
			RegionSimpleData regionData	= (RegionSimpleData)pure;
			_backBoardImg.spriteName		= regionData.regionData.bannerBoardName;
			// Hidden first so an earlier call's marker does not stay. It is shown when this region
			// has an active event or when region number 0 does.
			_regionEvent.gameObject.SetActive(false);

			if( GSingleton<StorageDungeon>.instance.IsActiveEventRegion( regionData.regionNo ) ||
				GSingleton<StorageDungeon>.instance.IsActiveEventRegion( 0 ) )
			{
				_regionEvent.gameObject.SetActive(true);
			}
			
			// Existing banner children are removed before the new prefab is created under the same
			// parent, so repeated calls leave a single banner.
			UI.RemoveAllChildObject( _bannerParent );
			UISprite bannerImage			=  ResourceLoader.CreatePrefab( _bannerPath, regionData.regionData.bannerImg + ".prefab", _bannerParent ).GetComponent<UISprite>();
			// Set to white here because the Lock case below greys it.
			bannerImage.color				= Color.white;

			_titleNormal.text				= regionData.regionData.regionName;

			_lockSprite.gameObject.SetActive( false );
			_stateImage.gameObject.SetActive( true );

			// Clear takes precedence: a Cleared region, or one the user has cleared as normal,
			// shows the clear icon even if its state is New or Lock.
			if( regionData.state == RegionState.Cleared ||
				GSingleton<StorageUser>.instance.IsClearNormalRegion( regionData.regionNo ) )
			{
				_stateImage.spriteName = "icon_clear";
			}
			else if( regionData.state == RegionState.New )
			{
				_stateImage.spriteName = "icon_new";
			}
			else if( regionData.state ==  RegionState.Lock )
			{
				_lockSprite.gameObject.SetActive( true );
				_stateImage.gameObject.SetActive( false );
				bannerImage.color = Color.grey;
			}
			else
			{
				// Any other state shows neither the state icon nor the lock.
				_stateImage.gameObject.SetActive( false );
			}

			RefreshReward( regionData.regionNo );
		}

		private	void	RefreshReward	( int regionNo )
		{
			// Normal regions show the gem reward for clearing. Other types hide it and take the
			// time left from the user's ruins or advent list.
			if( TableRegion.GetType( regionNo ) == RegionType.Normal )
			{
				_remainTime.SetActive( false );
				_clearReward.SetActive( true );

				// Both Enable and Desable children start hidden, but the gem text is still written
				// to the Label child and to the Label inside Enable.
				_clearRewardChild[ (int)RewardAndTimeParts.Enable ].SetActive(false);
				_clearRewardChild[ (int)RewardAndTimeParts.Desable ].SetActive(false);

				_clearRewardChild[ (int)RewardAndTimeParts.Label ].GetComponent<UILabel>().text = Util.Text.StringFormat( "[d7e1ff]x", TableRegion.GetClearRewardGem( regionNo ).ToString() );
				_enableChild[ (int)RewardAndTimeParts.Label ].GetComponent<UILabel>().text = Util.Text.StringFormat( "[d7e1ff]x", TableRegion.GetClearRewardGem( regionNo ).ToString() );
			}
			else
			{
				_clearReward.SetActive( false );
				if( TableRegion.GetType( regionNo ) == RegionType.Normal ||
					TableRegion.GetType( regionNo ) == RegionType.Advent )
				{
					_remainTime.SetActive( true );
				}

				RegionSimpleData findRegionInfo = new RegionSimpleData( regionNo );
				List<RegionSimpleData> infoList = null;

				if( TableRegion.GetType( regionNo ) == RegionType.Ruins )
				{
					infoList = GSingleton<StorageUser>.instance.ruinsRegionList;
				}
				else if( TableRegion.GetType( regionNo ) == RegionType.Advent )
				{
					infoList = GSingleton<StorageUser>.instance.adventRegionList;
				}

				// Linear search by regionNo. If several entries match, the last one's time is
				// shown; if none match, the label keeps its earlier text.
				for( int i = 0 ; i < infoList.Count ; ++i )
				{
					if( infoList[ i ].regionNo == regionNo )
					{
						// endTime is read as seconds, e.g. 5400 becomes 1 h 30 min.
						TimeSpan endTime = TimeSpan.FromSeconds( infoList[ i ].endTime );
						_remainTimeChild[ (int)RewardAndTimeParts.Label ].GetComponent<UILabel>().text = EndTimeString( endTime );
					}
				}

			}
		}

		/// <summary>
		/// Puts the reward count into the localized text; confirming the popup calls
		/// GetRewardClearRegion.
		/// </summary>
		private void RewardClearRegionPopup( int rewardCount )
		{
			GlobalSystemPopup.OpenPopup( true );
			GlobalSystemPopup.SetPopup( "Title_RegionReward", Util.Localize.GetLocalizeText( "Cont_RegionReward", rewardCount ), true );		
			GlobalSystemPopup.SetConfirmationFunc( GetRewardClearRegion );
		}

		private void GetRewardClearRegion()
		{
			creatures.Request request = new creatures.Request();
			request.region_id = _rewardRegionId;

			NetSingleton<GameNetHandler_Clone>.instance.Send( creatures.C2S_Command.RECEIVE_REGION_REWARD,
																request,
																ResponseRewardClearRegion,
																true,
																NorreNor.EncryptionMode.kNone );
		}

		private void ResponseRewardClearRegion( creatures.Response msg )
		{
			GlobalSystemPopup.OpenPopup( true );
			GlobalSystemPopup.SetPopup( "Title_GetReward", "Cont_GetReward", false );	

			// The gem total is taken from the server reply, not added locally. The top bar is then
			// redrawn and the region dropped from the pending clear rewards.
			GSingleton<StorageUser>.instance.gem = msg.server_gem;
			ContentsViewBase._topUserInfo.RefreshData();
			GSingleton<StorageUser>.instance.RemoveRewardClearRegion( _rewardRegionId );

			// Runs before the id is reset, because RefreshReward needs the claimed region number.
			RefreshReward( _rewardRegionId );
			_rewardRegionId = -1;
		}

		public override void SetCurrent ()
		{
			base.SetCurrent ();
			RegionSimpleData regionData = (RegionSimpleData)infoData;
			// Records the shown region as StorageDungeon's current region after the base work.
			GSingleton<StorageDungeon>.instance.currentRegionNo = regionData.regionNo;
		}

		/// <summary>
		/// Shows one unit only: whole days if at least one, else whole hours, else minutes. 90000 s
		/// gives 1 day, 5400 s gives 1 hour and 3000 s gives 50 minutes.
		/// </summary>
		private string EndTimeString( TimeSpan timeSpan )
		{
			string remainTime = string.Empty;

			if( timeSpan.Days >= 1 )
			{
				remainTime = Util.Text.StringFormat( "[ffde42]", Util.Localize.GetLocalizeText( "DaysLeft", timeSpan.Days ) );
			}
			else if( timeSpan.Hours >= 1 )
			{
				remainTime = Util.Text.StringFormat( "[ffde42]", Util.Localize.GetLocalizeText( "HoursLeft", timeSpan.Hours ) );
			}
			else
			{
				remainTime = Util.Text.StringFormat( "[ffde42]", Util.Localize.GetLocalizeText( "MinsLeft", timeSpan.Minutes ) );
			}

			return remainTime;
		}
	}
}
