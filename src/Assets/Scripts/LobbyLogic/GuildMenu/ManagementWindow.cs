/*
 * Shows another player's profile over the lobby and lets the viewer act on it. OnInitialize binds
 * the numbered UI parts and wires every button once. SetVisitView then fills the view from a
 * UserData and FormationDeck and decides which guild-management, friend and battle buttons appear.
 * The guild actions send CHANGE_MEMBER_LEVEL, directly or after a confirmation popup, and store
 * the intended level in _thisUserMemberLevel so ResponseChangeMemberLevel can choose where to
 * navigate. SetVisitView must run before any button handler, because every handler reads
 * _userData.
 */
using UnityEngine;



using NorreNor;
using creatures;

namespace Creatures
{
	public class VisitUIView : ContentsViewBase
	{
		/// <summary>
		/// Values are the part IDs passed to GetPart; explicit numbers start new blocks and
		/// following members count on from them, so GuildName is 31 and BattleButton is 46.
		/// </summary>
		public enum Parts
		{
			Rank = 1,
			NickName,
			BackButton,
			GuildIcon,
			LeaderPortrait,
			PVPIcon,
			GuildManage = 21,
			GuildMark = 30,
			GuildName,
			GuildMemberCount,
			LeagueIcon = 40,
			TierIcon,
			LeagueName,
			LadderPoint,
			WinRate,
			FriendRequest,
			BattleButton
		}

		#region privates

		private UserData _userData;
		private UnityEngine.Transform _guildManageParent;

		private UIButton _removerButton;
		private UIButton _entrust;
		private UIButton _promote;
		private UIButton _demote;

		private UILabel _rank;
		private UILabel _nickName;
		private UIButton _back;
		private UISprite _leaderIcon;
		private UISprite _pvpIcon;

		private UISprite _guildIcon;
		private UILabel _guildName;
		private UILabel _guildCount;
		private UISprite _guildMark;

		private UISprite _leagueIcon;
		private UISprite _leagueTierIcon;
		private UILabel _leagueName;
		private UILabel _ladderPoint;
		private UILabel _winRate;

		/// <summary>
		/// Level requested by the last management action, stored right after sending and read by
		/// ResponseChangeMemberLevel to choose the follow-up screen.
		/// </summary>
		private GuildMemberLevel _thisUserMemberLevel;
		/// <summary>
		/// One-shot callback: CloseView runs it and clears it, so it fires at most once per
		/// SetCloseAfterFunc.
		/// </summary>
		private EventDelegate.Callback _closeAfterFunc = null;

		private UIButton _friendRequest;
		private UIButton _battleButton;
		#endregion

		public override void OnInitialize()
		{
			_rank = GetPart<UILabel>(Parts.Rank);
			_nickName = GetPart<UILabel>(Parts.NickName);
			_back = GetPart<UIButton>(Parts.BackButton);
			_leaderIcon = GetPart<UISprite>(Parts.LeaderPortrait);
			_pvpIcon = GetPart<UISprite>(Parts.PVPIcon);

			_guildManageParent = GetPart<Transform>(Parts.GuildManage);

			_guildIcon = GetPart<UISprite>(Parts.GuildIcon);
			_guildName = GetPart<UILabel>(Parts.GuildName);
			_guildCount = GetPart<UILabel>(Parts.GuildMemberCount);
			_guildMark = GetPart<UISprite>(Parts.GuildMark);

			_leagueIcon = GetPart<UISprite>(Parts.LeagueIcon);
			_leagueTierIcon = GetPart<UISprite>(Parts.TierIcon);
			_leagueName = GetPart<UILabel>(Parts.LeagueName);
			_ladderPoint = GetPart<UILabel>(Parts.LadderPoint);

			_winRate = GetPart<UILabel>(Parts.WinRate);

			_friendRequest = GetPart<UIButton>(Parts.FriendRequest);
			EventDelegate.Add(_friendRequest.onClick, new EventDelegate.Callback(RequestFriend));
			_friendRequest.gameObject.SetActive(false);

			_battleButton = GetPart<UIButton>(Parts.BattleButton);
			EventDelegate.Add(_battleButton.onClick, new EventDelegate.Callback(SendFriendBattle));
			_battleButton.gameObject.SetActive(false);

			EventDelegate.Add(_back.onClick, new EventDelegate.Callback(OnBackButton));

			// The four management buttons are looked up under keys 1 to 4 among the GuildManage
			// children, so that child layout must supply exactly those keys.
			var dic = UI.GetUIChildList<UIButton>(_guildManageParent.gameObject);
			_removerButton = dic[1];
			_entrust = dic[2];
			_promote = dic[3];
			_demote = dic[4];

			EventDelegate.Add(_removerButton.onClick, new EventDelegate.Callback(RemoveMember));
			EventDelegate.Add(_entrust.onClick, new EventDelegate.Callback(RequestEntrustMember));
			EventDelegate.Add(_promote.onClick, new EventDelegate.Callback(RequestPromoteMember));
			EventDelegate.Add(_demote.onClick, new EventDelegate.Callback(RequestDemoteMember));

			if (null != _guildManageParent)
				_guildManageParent.gameObject.SetActive(true);
		}

		protected void OnBackButton()
		{
			_backController.OnBackButton();
		}

		/// <summary>
		/// The incoming isManageGuild is only overridden for guild views, and the checks run in
		/// order, so the last matching one wins: a master viewing a staff member still manages, and
		/// no one manages their own profile.
		/// </summary>
		public virtual void SetVisitView(UserData user, FormationDeck deck, int guildIcon = 0, bool isGuildView = false, bool isManageGuild = false, bool isStaff = false)
		{
			// 로비에서 캐릭창 열때만 길드 관리 활성화 
			if (isGuildView)
			{
				// 스탭이면 관리기능 비활성 
				if (isStaff)
					isManageGuild = false;

				// 마스터면 관리기능 활성
				if (GSingleton<StorageUser>.instance.guildData.memberType == GuildMemberLevel.Master)
					isManageGuild = true;

				// 본인이면 관리기능 비활성
				if (user._userId == GSingleton<StorageUser>.instance.userId)
					isManageGuild = false;
			}

			_creatureFormationView.SetCreatureFormationView(deck);

			if (null != _guildManageParent)
				_guildManageParent.gameObject.SetActive(isManageGuild);

			_guildIcon.spriteName = string.Format("icon_guildicon_{0:D2}", guildIcon);

			// A guild icon of 0 means no guild; other values are padded to two digits, so 7 gives
			// the sprite "icon_guildicon_07".
			if (0 == guildIcon)
			{
				_guildName.text = Util.Localize.GetLocalizeText("NotHaveGuild");
				_guildCount.gameObject.SetActive(false);
				_guildMark.spriteName = string.Format("icon_guildicon_{0:D2}", guildIcon);
			}
			else
			{
				_guildName.text = user._guildName;
				_guildCount.gameObject.SetActive(true);

				// Shows "members/max", with the maximum looked up from the guild level table by
				// the user's guild level.
				_guildCount.text = Util.Text.StringFormat(user._guildMemberCount.ToString(), "/", TableGuildLevel.GetMemberMaxCount(user._guildLevel).ToString());
				_guildMark.spriteName = string.Format("icon_guildicon_{0:D2}", guildIcon);
			}

			_leagueName.text = Localization.Get(TableLeague.GetID(user._leagueTableNo).ToString());
			_leagueIcon.spriteName = TableLeague.GetIconName(user._leagueTableNo);
			_leagueTierIcon.spriteName = TableLeague.GetIconTierName(user._leagueTableNo);
			_ladderPoint.text = user._ladderPoint.ToString();
			
			// 승률계산
			float winFloat = (float)user._win;
			float loseFloat = (float)user._lose;
			float winRate = 0f;

			// With no wins the rate stays 0, which also avoids dividing by zero when both counts
			// are 0. For 3 wins and 1 loss, 3/4*100 gives 75%. For 2 wins and 1 loss, 66.67 is
			// truncated to 66%.
			if(winFloat > 0f)
				winRate = (winFloat / (winFloat + loseFloat) * 100);

			_winRate.text = ((int)winRate).ToString() + "%";

			// All four are shown again on each call, so buttons hidden for a previous user come
			// back. The next block then leaves an officer who is not staff with only the remove
			// button.
			_removerButton.gameObject.SetActive(true);
			_entrust.gameObject.SetActive(true);
			_promote.gameObject.SetActive(true);
			_demote.gameObject.SetActive(true);

			// 길드 멤버가 길드 매니저인 경우는 위임을 안보인다.
			if (isManageGuild && !isStaff && GSingleton<StorageUser>.instance.guildData.memberType == GuildMemberLevel.Officer)
			{
				_entrust.gameObject.SetActive(false);
				_promote.gameObject.SetActive(false);
				_demote.gameObject.SetActive(false);
			}

			_userData = user;
			_nickName.text = user._nickName;
			_rank.text = string.Format(Localization.Get("Main_UserRank"), user._rank);

			// 친구 요청 / 변경 창 합쳐서 사용 
			_creatureFormationView.SetActiveFormationDeck(true);

			// A friend gets the battle button, usable only while online. Anyone else gets the
			// friend-request button, except when viewing yourself.
			if(user._isFriend)
			{
				// 이미 친구
				_friendRequest.gameObject.SetActive(false);
				_battleButton.gameObject.SetActive(true);

				if (user._isOnline)
				{
					_battleButton.isEnabled = true;
				}
				else
				{
					_battleButton.isEnabled = false;
				}
			}
			else
			{
				// 친구 아님
				_battleButton.gameObject.SetActive(false);

				if (user._userId == GSingleton<StorageUser>.instance.userId)
				{
					_friendRequest.gameObject.SetActive(false);
				}
				else
				{
					_friendRequest.gameObject.SetActive(true);
					_friendRequest.isEnabled = true;
				}
			}

			// The leader portrait comes from the deck's leader creature, and the atlas is swapped
			// along with the sprite.
			int leaderIndex = deck.GetCreatureData(Formation.Leader).tableIndex;
			Util.ATLAS.ChangeAtlasWithSprite(_leaderIcon, TableCreature.GetIngamePotraitAtlasName(leaderIndex), TableCreature.GetInGamePortraitName(leaderIndex));
			_pvpIcon.spriteName = TableLeague.GetIconName(user._leagueTableNo);
		}
		
		/// <summary>
		/// Only opens a confirmation popup; the kick request is sent by RequestRemoveMember if the
		/// user confirms.
		/// </summary>
		void RemoveMember()
		{
			GlobalSystemPopup.OpenPopup(true);
			GlobalSystemPopup.SetPopup("Title_MemberExile", "Cont_MemberExile", true);
			GlobalSystemPopup.SetConfirmationFunc(RequestRemoveMember);
		}

		public void RequestRemoveMember()
		{
			var request = new Request();

			request.user_id = _userData._userId;
			// Each sender pairs a numeric level with the enum stored after sending: 4 with Kickout
			// here, 2 with Officer, 3 with Normal and 1 with Master.
			request.changed_level = 4;

			SendGameServer(C2S_Command.CHANGE_MEMBER_LEVEL, request, ResponseChangeMemberLevel, false);
			_thisUserMemberLevel = GuildMemberLevel.Kickout;
		}

		public void RequestPromoteMember()
		{
			var request = new Request();

			request.user_id = _userData._userId;
			request.changed_level = 2;

			SendGameServer(C2S_Command.CHANGE_MEMBER_LEVEL, request, ResponseChangeMemberLevel, false);
			_thisUserMemberLevel = GuildMemberLevel.Officer;
		}

		public void RequestDemoteMember()
		{
			var request = new Request();
			Debug.LogWarning("target User Id : " + _userData._userId);
			request.user_id = _userData._userId;
			request.changed_level = 3;

			SendGameServer(C2S_Command.CHANGE_MEMBER_LEVEL, request, ResponseChangeMemberLevel, false);
			_thisUserMemberLevel = GuildMemberLevel.Normal;
		}

		/// <summary>
		/// Entrusting also goes through a confirmation popup first; EntrustMember sends the
		/// request.
		/// </summary>
		public void RequestEntrustMember()
		{
			GlobalSystemPopup.OpenPopup(true);
			GlobalSystemPopup.SetPopup("Title_GuildEntrust", "Cont_GuildEntrust", true);
			GlobalSystemPopup.SetConfirmationFunc(EntrustMember);
		}

		public void RequestFriend()
		{
			SendAddFriend();
		}

		void EntrustMember()
		{
			var request = new Request();
			Debug.LogWarning("target User Id : " + _userData._userId);
			request.user_id = _userData._userId;
			request.changed_level = 1;

			SendGameServer(C2S_Command.CHANGE_MEMBER_LEVEL, request, ResponseChangeMemberLevel, false);
			_thisUserMemberLevel = GuildMemberLevel.Master;
		}

		/// <summary>
		/// Hides the tab view and back button and closes the contents frame, so the profile and
		/// deck are shown alone until CloseView restores them.
		/// </summary>
		public override void OpenView()
		{
			base.OpenView();
			_tabView.gameObject.SetActive(false);
			_backController.SetBackButtonActive(false);
			_creatureFormationView.SetActiveFormationDeck(true);
			_contentsFrame.CloseFrame();
		}

		/// <summary>
		/// The close callback runs before base.CloseView and is cleared afterwards.
		/// </summary>
		public override void CloseView()
		{
			_creatureFormationView.SetActiveFormationDeck(false);
			_topUserInfo.gameObject.SetActive(true);
			_tabView.gameObject.SetActive(true);
			_backController.gameObject.SetActive(true);

			if (_closeAfterFunc != null)
			{
				_closeAfterFunc();
				_closeAfterFunc = null;
			}

			base.CloseView();
		}

		#region response
		/// <summary>
		/// The response content is not read; the branch depends only on the level stored when the
		/// request was sent.
		/// </summary>
		void ResponseChangeMemberLevel(Response msg)
		{
			// 강퇴일 경우 길드 메인으로 이동
			if (_thisUserMemberLevel == GuildMemberLevel.Kickout)
			{
				GuildMainView view = GetView<GuildMainView>(ViewNo.GuildMain);
				ChatData.LoadChatData();

				var request = new Request();
				request.chat_id = ChatData.guildChatLastOrder;
				// After a kick, guild info is fetched again from the last guild chat order, and
				// GuildMainView handles the reply.
				SendGameServer(C2S_Command.GET_MY_GUILD_INFO, request, view.ResponseGetMyGuildInfo, false);
			}
			else if(_thisUserMemberLevel == GuildMemberLevel.Master)
			{
				// After entrusting, the local user's stored rank is lowered to officer before the
				// guild main view opens.
				GSingleton<StorageUser>.instance.guildData.memberType = GuildMemberLevel.Officer;
				GetView(ViewNo.GuildMain).OpenView();
			}
			else
			{
				// 뒤로가기
				CloseView();
				// Promote and demote return to the view that was open before this one.
				previousView.OpenView();
			}
		}
		#endregion

		public void SetCloseAfterFunc(EventDelegate.Callback func)
		{
			_closeAfterFunc = func;
		}

		#region 친구추가
		public void SendAddFriend()
		{
			var request = new Request();

			request.user_id = _userData._userId;
			// Sent through GameNetHandler_Clone directly with EncryptionMode.kNone, not through
			// SendGameServer.
			NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.REQUEST_FRIEND, request, ResponseAddFriend, true, EncryptionMode.kNone);
		}

		public void ResponseAddFriend(Response msg)
		{
			Debug.Log("Code : " + msg.error_code);

			// The button is disabled whatever the error code, which is only logged, and it stays
			// disabled until SetVisitView enables it again.
			_friendRequest.isEnabled = false;
		}

		// 친선전 
		void SendFriendBattle()
		{

			var request = new Request();

			request.user_id = _userData._userId;
			// Requests a friendly match, not a tutorial one, against the viewed user.
			request.friendly_match = true;
			request.tutorial_match = false;

			SendGameServer(C2S_Command.REQUEST_MATCH, request, ResponseFriendBattle, false);
		}

		void ResponseFriendBattle(Response msg)
		{
			// On reply, the search popup opens with the friend-match check and waits for the
			// friend to respond.
			SearchPopup popup = PopupBase.GetPopup(PopupUINo.SearchPopup).GetComponent<SearchPopup>();
			popup.OpenPopupWithFriendMatchCheck();
			popup.SetSearchPopup("Title_WiatFriendBattle", "Cont_WiatFriendBattle01");
		}
		#endregion
	}
}
