#define ENABLE_LOG
using creatures;
using System;
using UnityEngine;

namespace Creatures
{
	public class FriendSimpleInfo : SimpleInfoBase
	{
		public enum Parts
		{
			Background,
			PortraitPos,
			UserNameLabel,
			RankValueLabel,
			BattleButton,
			OnLineState,
			FriendView = 7,
			OffLineState00,
			OffLineState01,
			GuildName,
			GuildMarkImage,
			Btn_List,
			Btn_Remove,
			Btn_Search,
			Btn_Resive,
			Btn_Send,
		}

		public enum SurvParts
		{
			BtnSingleGift = 0,
			TxtSingleGift = 0,
			BtnBattle = 1,
			BtnDelete = 0,
			BtnAddFriend = 0,
			BtnResiveOK = 1,
			BtnResiveCancle = 0,
			BtnSendCancle = 0,
		}

		#region 変数
		protected int		_leaderCreatureTableId;

		protected IconPortrait		_portrait;
		protected UILabel		_userNameLabel;
		protected UILabel		_rankValueLabel;
		protected UILabel		_ladderScoreLabel;

		private UILabel		_onlineLabel;
		private UIButton 	_battleButton;
		readonly Color		_onlineStateColor	= new Color32( 176, 246, 139, 255 );
		readonly Color		_offlineStateColor	= new Color32( 142, 119, 91, 255 );
		private UILabel 	_OffLineState00;
		private UILabel 	_OffLineState01;

		private UILabel 	_GuildName;
		private UISprite 	_GuildMarkImage;

		private GameObject	_BtnList;
		private UIButton 	_BtnSingleGift;
		private UIButton 	_BtnBattle;
		private UILabel 	_TxtSingleGift;

		public  delegate void	BattleFunction( int _id );
		private BattleFunction  _BattleFunction;

		private GameObject 	_BtnRemove;
		private UIButton 	_BtnDeleteFriend;

		private GameObject 	_BtnSearch;
		private UIButton 	_BtnAddFriend;
		private UISprite	_spAddFriend;

		private GameObject _BtnResive;
		private UIButton 	_BtnResiveOK;
		private UIButton 	_BtnResiveCancle;

		private GameObject 	_BtnSend;
		private UIButton 	_BtnSendCancle;

		public  delegate void		EndActionDelegate();
		private EndActionDelegate   _EndAction;

		//-個人情報のFriendListを参照
		private FriendSimpleData	user;

		#endregion

		//===============================================
		#region 更新系
		protected override void
		OnInitialize()
		{
			_portrait			= ResourceLoader.CreatePrefab( "UI/", "Portrait.prefab",	GetPart<GameObject>(Parts.PortraitPos).transform ).GetComponent<IconPortrait>();
			_userNameLabel		= GetPart<UILabel>(Parts.UserNameLabel);
			_rankValueLabel		= GetPart<UILabel>(Parts.RankValueLabel);
			_onlineLabel		= GetPart<UILabel>(Parts.OnLineState);
			#if !UNITY_EDITOR
			_onlineLabel.gameObject.SetActive(false);
			#endif
			_OffLineState00 = GetPart<UILabel>(Parts.OffLineState00);
			_OffLineState00.gameObject.SetActive(false);
			_OffLineState01 = GetPart<UILabel>(Parts.OffLineState01);
			_OffLineState01.gameObject.SetActive(false);


			_GuildName = GetPart<UILabel>(Parts.GuildName);
			_GuildMarkImage = GetPart<UISprite>(Parts.GuildMarkImage);

			_BtnList		= GetPart<GameObject>(Parts.Btn_List);
			_BtnRemove		= GetPart<GameObject>(Parts.Btn_Remove);
			_BtnSearch		= GetPart<GameObject>(Parts.Btn_Search);
			_BtnResive		= GetPart<GameObject>(Parts.Btn_Resive);
			_BtnSend		= GetPart<GameObject>(Parts.Btn_Send);

			//-最初は非表示
			_BtnList.SetActive(false);
			_BtnRemove.SetActive(false);
			_BtnSearch.SetActive(false);
			_BtnResive.SetActive(false);
			_BtnSend.SetActive(false);

			//-個別で制御
			_BtnSingleGift  = UI.GetUIChildList<UIButton>(_BtnList)[ (int)SurvParts.BtnSingleGift ];
			EventDelegate.Add( _BtnSingleGift.onClick,  new EventDelegate.Callback( this.SinglePresent ) );
			_TxtSingleGift 	= UI.GetUIChildList<UILabel>(_BtnSingleGift.gameObject)[0];
			_BtnBattle      = UI.GetUIChildList<UIButton>(_BtnList)[ (int)SurvParts.BtnBattle ];
			EventDelegate.Add( _BtnBattle.onClick,  new EventDelegate.Callback( this.Battle ) );

			_BtnDeleteFriend = UI.GetUIChildList<UIButton>(_BtnRemove)[ (int)SurvParts.BtnDelete ];
			EventDelegate.Add(_BtnDeleteFriend.onClick, new EventDelegate.Callback(this.RemoveFriend));

			_BtnAddFriend = UI.GetUIChildList<UIButton>(_BtnSearch)[ (int)SurvParts.BtnAddFriend ];
			EventDelegate.Add(_BtnAddFriend.onClick, new EventDelegate.Callback(this.AddFriend));

			_spAddFriend = UI.GetUIChildList<UISprite>(_BtnSearch)[0];

			_BtnResiveCancle = UI.GetUIChildList<UIButton>(_BtnResive)[(int)SurvParts.BtnResiveCancle];
			EventDelegate.Add(_BtnResiveCancle.onClick, new EventDelegate.Callback(this.ResiveCancle));
			_BtnResiveOK = UI.GetUIChildList<UIButton>(_BtnResive)[(int)SurvParts.BtnResiveOK];
			EventDelegate.Add(_BtnResiveOK.onClick, new EventDelegate.Callback(this.ResiveOK));

			_BtnSendCancle = UI.GetUIChildList<UIButton>(_BtnSend)[ (int)SurvParts.BtnSendCancle ];
			EventDelegate.Add(_BtnSendCancle.onClick, new EventDelegate.Callback(this.SendCancle));

		}
		#endregion

		//===============================================
		#region Getter/Setter
		public static FriendSimpleInfo	current	{ get{ return (FriendSimpleInfo)SimpleInfoBase._current; } }
		public void SetBattleCallFunc(EventDelegate.Callback func)
		{
		}
		public void SetEndAction( EndActionDelegate _action )
		{
			_EndAction = _action;
		}

		public void AddFriend()
		{
			this.SendAddFriend();
		}

		public void SendAddFriend()
		{
			Request request = new Request();
			request.user_id = user.userID;
			NetSingleton<GameNetHandler_Clone>.instance.Send (C2S_Command.REQUEST_FRIEND, request, new ResponseDelegate (ResponseAddFriend), true, NorreNor.EncryptionMode.kNone);
		}

		public void ResponseAddFriend( Response msg )
		{
            #if ENABLE_LOG
			Debug.Log("Code : "+msg.error_code );
			#endif
			_BtnAddFriend.isEnabled = false;
			user.isCheckSendValue = true;

		}

		public void ResiveOK()
		{
			this.SendResiveOK();
		}

		public void SendResiveOK()
		{
			Request request = new Request();
			request.user_id = user.userID;
			NetSingleton<GameNetHandler_Clone>.instance.Send (C2S_Command.RESPONSE_FRIEND_ACCEPT, request, new ResponseDelegate (ResponseResiveOK), true, NorreNor.EncryptionMode.kNone);
		}

		public void ResponseResiveOK( Response msg )
		{
        #if ENABLE_LOG
			Debug.Log("ResponseResiveOK Code : "+msg.error_code );
			#endif

			if( _EndAction != null )
			{
				_EndAction();
				_EndAction = null;
			}

		}

		public void ResiveCancle()
		{
			this.SendResiveCancle();
		}

		public void SendResiveCancle()
		{
			Request request = new Request();
			request.user_id = user.userID;
			NetSingleton<GameNetHandler_Clone>.instance.Send (C2S_Command.RESPONSE_FRIEND_REJECT, request, new ResponseDelegate (ResponseResiveCancle), true, NorreNor.EncryptionMode.kNone);
		}


		public void ResponseResiveCancle( Response msg )
		{
        #if ENABLE_LOG
			Debug.Log(" ResponseResiveCancle Code : "+msg.error_code );
			#endif

			if( _EndAction != null )
			{
				_EndAction();
				_EndAction = null;
			}

		}

		public void SendCancle()
		{
			this.SendSendCancle();
		}

		public void SendSendCancle()
		{
			Request request = new Request();
			request.user_id = user.userID;
			NetSingleton<GameNetHandler_Clone>.instance.Send (C2S_Command.DELETE_REQUEST_FRIEND, request, new ResponseDelegate (ResponseSendCancle), true, NorreNor.EncryptionMode.kNone);
		}

		public void ResponseSendCancle( Response msg )
		{
        #if ENABLE_LOG
			Debug.Log(" ResponseSendCancle Code : "+msg.error_code );
			#endif

			if( _EndAction != null )
			{
				_EndAction();
				_EndAction = null;
			}
		}
		public void Battle()
		{
			if( _BattleFunction != null )
			{	
				_BattleFunction( user.userID );
			}
		}
		public void SetBattle(BattleFunction _func)
		{
			_BattleFunction = _func;
		}

		public void SinglePresent()
		{
			this.SendSinglePresent();
		}

		public void SendSinglePresent()
		{
			Request request = new Request();
			request.user_id = user.userID;
			NetSingleton<GameNetHandler_Clone>.instance.Send (C2S_Command.PRESENT_FRIEND, request, new ResponseDelegate (ResponseSinglePresent), true, NorreNor.EncryptionMode.kNone);
		}

		public void ResponseSinglePresent( Response msg )
		{
			// 表示更新
			this._BtnSingleGift.isEnabled = false;
			user.presentTime = 1;
			RefreshPresentTime();

			GlobalSystemPopup.OpenPopup(true);
            GlobalSystemPopup.SetPopup("Title_SendPresent", "Cont_SendPresent");
		}

		public void RemoveFriend()
		{
			this.SendRemoveFriend();
		}

		public void SendRemoveFriend()
		{
			Request request = new Request();
			request.user_id = user.userID;
			NetSingleton<GameNetHandler_Clone>.instance.Send (C2S_Command.DELETE_FRIEND, request, new ResponseDelegate (ResponseRemoveFriend), true, NorreNor.EncryptionMode.kNone);
		}


		public void ResponseRemoveFriend( Response msg )
		{
        #if ENABLE_LOG
			Debug.Log(" ResponseRemoveFriend");
			#endif
			if( _EndAction != null )
			{
				_EndAction();
				_EndAction = null;
			}
		}

		public void SingleGift_Disable()
		{
			this._BtnSingleGift.isEnabled = false;
			RefreshPresentTime();
		}

		public void SetLeaderCreaturePortrait( int leaderCreatureTableNo )
		{
			_leaderCreatureTableId = leaderCreatureTableNo;
			_portrait.SetPortraitFromTableIndex (leaderCreatureTableNo);
		}

		protected override void
		OnSetSimpleInfo( DataStructBase data )
		{
			user = (FriendSimpleData)data;

			if (user == null)
			{
				_userId = -1;
				_rankValueLabel.text = string.Empty;
				_userNameLabel.text = string.Empty;
				_portrait.SetPortraitFromTableIndex( -1 );
				return;
			}

			_userId				= user.userID;
			if (0 < user.leaderCreatureTableID)
			{
				SetLeaderCreaturePortrait( user.leaderCreatureTableID );
			}
            System.Text.StringBuilder sb = new System.Text.StringBuilder(Localization.Get("Rank"));
			sb.Append(". ");
			sb.Append(user.userRank);
			_rankValueLabel.text = sb.ToString();
			_userNameLabel.text	= user.nickName;

			//-presentのDisable処理
			if (user.presentTime >= TableInitData.GetFriendPresentResetTime(1) || user.presentTime <= 0)
			{
				_BtnSingleGift.isEnabled = true;
				_TxtSingleGift.text = Localization.Get("Gift");
			}
			else
			{
				_BtnSingleGift.isEnabled = false;
				RefreshPresentTime();
			}

			//-ギルド情報
            if (user.guildName == string.Empty)
            {
                _GuildMarkImage.gameObject.SetActive(true);
                _GuildName.text = Util.Localize.GetLocalizeText("NotHaveGuild");
            }
            else
            {
                _GuildMarkImage.gameObject.SetActive(true);
				_GuildName.text = user.guildName;
                _GuildMarkImage.spriteName = string.Format("icon_guildicon_{0:D2}", user.guildImage);
            }

			if (user.isLogOn == true)
			{
				_onlineLabel.gameObject.SetActive(true);
				_onlineLabel.text	= Localization.Get("Online");
				_onlineLabel.color	= _onlineStateColor;
				_BtnBattle.isEnabled = true;

				_OffLineState00.gameObject.SetActive(false);
				_OffLineState01.gameObject.SetActive(false);
			}
			else
			{
				_onlineLabel.gameObject.SetActive(false);
				_OffLineState00.gameObject.SetActive( true );
				_OffLineState01.gameObject.SetActive( true );
				_BtnBattle.isEnabled = false;

				TimeSpan lastLogOutTime		= TimeSpan.FromSeconds(user.lastLogOutTime);
				string lastLogOutTimeString = string.Empty;
				if (1 <= lastLogOutTime.Days)
				{
					//未ログイン日数表示
					lastLogOutTimeString = Util.Localize.GetLocalizeText("DaysAgo", lastLogOutTime.Days);
				}
				else if (1 <= lastLogOutTime.Hours)
				{
					//未ログイン時間表示
					lastLogOutTimeString = Util.Localize.GetLocalizeText("HoursAgo", lastLogOutTime.Hours);
				}
				else
				{
					//未ログイン分表示
					lastLogOutTimeString = Util.Localize.GetLocalizeText("MinsAgo", lastLogOutTime.Minutes);
				}
				_OffLineState01.text = lastLogOutTimeString;
			}

			//-AddFriendButtonDisable処理
			if( user.isCheckSendValue == true )
			{
				_BtnAddFriend.isEnabled = false;
			}else
			{
				_BtnAddFriend.isEnabled = true;
			}

			//-リクエスト別の表示(画面下のボタン類)
			switch( user.cs_net_type )
			{
				case C2S_Command.GET_FRIENDS:
					_BtnList.SetActive(true);
					break;

				case C2S_Command.GET_RECOMMEND_FRIENDS:
					_BtnSearch.SetActive( true );
					break;

				case C2S_Command.GET_RESPONSE_FRIEND_LIST:
					_BtnResive.SetActive(true);
					break;

				case C2S_Command.GET_REQUEST_FRIEND_LIST:
					_BtnSend.SetActive( true );
					break;

				case C2S_Command.CHEAT:
					_BtnRemove.SetActive( true );
					break;

				default:
					break;
			}
		}

		void RefreshPresentTime()
		{
			// リセットタイム
			long lorgTime = TableInitData.GetFriendPresentResetTime(1);

			long lLeftTime = ( lorgTime - user.presentTime );

			TimeSpan lastLogOutTime		= TimeSpan.FromSeconds(lLeftTime);
			string lastLogOutTimeString = string.Empty;
			if (1 <= lastLogOutTime.Hours)
			{
				lastLogOutTimeString = Util.Localize.GetLocalizeText("HoursLeft", lastLogOutTime.Hours);
			}
			else
			{
				//残り時間表示
				lastLogOutTimeString = Util.Localize.GetLocalizeText("MinsLeft", lastLogOutTime.Minutes);
			}

			_TxtSingleGift.text = lastLogOutTimeString;

		}
		#endregion
	}
}
