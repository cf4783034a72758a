/*
 * Shows one guild request row built from chat data. RequestData copies the needed ChatData fields,
 * and RequestSimpleInfo displays writer, message, donation progress and time since posting.
 * OnInitialize creates the portrait and wires two buttons. Both handlers read _currentData, so
 * they rely on OnSetSimpleInfo having run. The user-info button sends GET_USER_INFO and opens the
 * visit view from the reply; the request button opens the level-up support popup with the row's
 * data.
 */
using System;
using UnityEngine;
using creatures;

namespace Creatures
{
	/// <summary>
	/// Snapshot of one chat entry; the constructor overwrites every -1 and empty default.
	/// </summary>
	public class RequestData : DataStructBase
	{
		public long _chatId = -1;

		private int _userId = -1;
		public int userId
		{
			get{ return _userId; }
			set{ _userId = value; }
		}

		public GuildMemberLevel _guildMemberLevel;

		public int _creatureId = -1;
		public string _userName = string.Empty;

		public string _requestMessage = string.Empty;
		public int _requestCount = -1;


		public long _writeTime = -1;

		public RequestData( ChatData data )
		{
			_chatId 			= data.chatId;
			_guildMemberLevel 	= data.guildMemberLevel;
			_userId 			= data.writerId;
			_userName 			= data.writerName;
			_creatureId 		= data.upgradingCreatureTableNo;

			_requestMessage 	= data.contents;
			_requestCount 		= data.receivedCount;
			_writeTime 			= data.writeTime;
		}
	}

	public class RequestSimpleInfo : SimpleInfoBase
	{
		#region Enum
		private enum Parts
		{
			SimpleInfoBackground,
			PortraitPosition,
			GuildClassIcon,
			UserName,
			UserInfoButton,
			Message,
			DonationGage,
			DonationCount,
			WriteTime,
			RequestButton
		}
		#endregion

		public static new RequestSimpleInfo current { get { return (RequestSimpleInfo)SimpleInfoBase._current; } }

		private UISprite 	_simpleInfoBackground;
		private UISprite 	_guildClassIcon;
		private UILabel 	_userName;
		private UIButton	_userInfoButton;
		private UILabel 	_message;
		private UISlider 	_donationGage;
		private UILabel 	_donationCount;
		private UILabel 	_writeTime;
		private UIButton	_requestButton;

		/// <summary>
		/// Row set by the last OnSetSimpleInfo call and read by both button handlers.
		/// </summary>
		private RequestData _currentData;

		protected IconPortrait _portrait;

		/// <summary>
		/// The button's own sprite names, captured in OnInitialize so each row can switch between
		/// them.
		/// </summary>
		string _normalButtonSprite = string.Empty;
		string _disableButtonSprite = string.Empty;

		public RequestSimpleInfo() : base() {}

		protected override void OnInitialize()
		{

			_portrait = ResourceLoader.CreatePrefab("UI/", "Portrait.prefab", GetPart<GameObject>( Parts.PortraitPosition ).transform).GetComponent<IconPortrait>();
			_simpleInfoBackground = 	GetPart<UISprite>( Parts.SimpleInfoBackground );
			_guildClassIcon = 			GetPart<UISprite>( Parts.GuildClassIcon );

			_userName = 				GetPart<UILabel>( Parts.UserName );
			_userInfoButton = 			GetPart<UIButton>( Parts.UserInfoButton );
			EventDelegate.Add( _userInfoButton.onClick, OpenUserInfo );

			_message = 					GetPart<UILabel>( Parts.Message );
			_donationGage = 			GetPart<UISlider>( Parts.DonationGage );
			_donationCount = 			GetPart<UILabel>( Parts.DonationCount );
			_writeTime = 				GetPart<UILabel>( Parts.WriteTime );
			_requestButton = 			GetPart<UIButton>( Parts.RequestButton );
			EventDelegate.Add( _requestButton.onClick, OpenSupportPopup );

			_normalButtonSprite = _requestButton.normalSprite;
			_disableButtonSprite = _requestButton.disabledSprite;
		}

		protected override	void	OnSetSimpleInfo	( DataStructBase data )
		{
			_currentData = (RequestData)data;

			// The user's own request gets the "my" background and a disabled request button. The
			// sprite is set directly next to enabled so the look follows the state.
			if( _currentData.userId == GSingleton<StorageUser>.instance.userId )
			{
				_simpleInfoBackground.spriteName = "img_simpleinfo_02_my";

				_requestButton.enabled = false;
				_requestButton.GetComponent<UISprite>().spriteName = _disableButtonSprite;
			}
			else
			{
				_simpleInfoBackground.spriteName = "img_simpleinfo_02";

				_requestButton.enabled = true;
				_requestButton.GetComponent<UISprite>().spriteName = _normalButtonSprite;
			}

			_portrait.SetPortraitFromTableIndex(_currentData._creatureId);
			_userName.text = _currentData._userName;

			_message.text = _currentData._requestMessage;

			// Progress against the max count for argument 1: 3 of 5 shows "3/5" and a gauge value
			// of 0.6.
			int maxRequestCount =  TableInitData.GetGuildEnforceRequestMaxCount( 1 );
			_donationCount.text = string.Format("{0}/{1}", _currentData._requestCount, maxRequestCount);
			_donationGage.value = (float)_currentData._requestCount / (float)maxRequestCount;

			TimeSpan passTime;
			DateTime d1 = DateTime.Now;
			// Gives _writeTime seconds as a span, less the tiny gap between the two clock reads,
			// so _writeTime is read as seconds elapsed.
			passTime = d1.Subtract(DateTime.Now.AddSeconds( -_currentData._writeTime ));

			// Only the largest unit is shown: 9000 s is 2 h 30 min, giving HoursAgo with 2, and
			// 200000 s gives DaysAgo with 2.
			if(passTime.Days > 0)
			{
				_writeTime.text = Util.Localize.GetLocalizeText( "DaysAgo", passTime.Days );
			}else if(passTime.Hours > 0)
			{
				_writeTime.text = Util.Localize.GetLocalizeText( "HoursAgo", passTime.Hours );
			}else
			{
				_writeTime.text = Util.Localize.GetLocalizeText( "MinsAgo", passTime.Minutes );
			}
		}

		private void OpenUserInfo()
		{
			creatures.Request request = new creatures.Request();
			request.user_id = _currentData.userId;
			NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.GET_USER_INFO ,request ,ResponseGetUserInfo ,true, NorreNor.EncryptionMode.kNone);
		}

		public void ResponseGetUserInfo( creatures.Response msg )
		{
			UserData userData = new UserData(msg.user_info);
			// The id comes from the row being shown, not from the reply.
			userData._userId = _currentData.userId;
			
			FormationDeck deck = new FormationDeck( msg.user_info.creature_list );

			VisitUIView visitView = (VisitUIView)ContentsViewBase.GetView( ViewNo.VisitUIView );
			visitView.OpenView();
			visitView.SetVisitView( userData, deck, msg.user_info.guild_mark);
		}

		private void OpenSupportPopup()
		{
			LevelUpSupportPopup popup = (LevelUpSupportPopup)PopupBase.GetPopup( PopupUINo.LevelUpSupportPopup );
			popup.OpenPopup(false);
			popup.SetPopup( _currentData );
		}
		
	}

}
