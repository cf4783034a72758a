/*
 * Shows another user's creature formation deck and their ladder win and lose counts, with optional
 * buttons that change that user's guild member level. Initialization looks up the view's parts and
 * wires four buttons. SetDeckView then fills the deck and scores and stores the user. Each button
 * handler sends a CHANGE_MEMBER_LEVEL request for that stored user and records the requested
 * level, which the shared response handler uses to pick the next view. SetDeckView must run before
 * any button is pressed, because the handlers read the stored user.
 */
using UnityEngine;

namespace Creatures
{
	public class UserCreatureFormationView : CreatureFormationViewBase
	{
		public enum Parts
		{
			UserInfo,
			LadderWinScore,
			LadderLoseScore,
			GuildManageParent,
			CreatureInfoParent,
			TeamCost
		}
		
		private UserData _userData;
		private FormationDeck _creatureDeck;
		private Transform _creatureDeckParent;
		private Transform _guildManageParent;
		
		private UIButton _removerButton;
		private UIButton _entrust;
		private UIButton _promote;
		private UIButton _demote;
		
		private UILabel _winLabel;
		private UILabel _loseLabel;
		
		/// <summary>
		/// Level requested by the last button handler; ResponseChangeMemberLevel reads it to choose
		/// which view to open.
		/// </summary>
		private GuildMemberLevel _thisUserMemberLevel;
		
		
		
		public override void OnInitializeFormationView()
		{
			_creatureDeckParent = GetPart<Transform>(Parts.CreatureInfoParent);
			
			_guildManageParent = GetPart<Transform>(Parts.GuildManageParent);

			_winLabel = GetPart<UILabel>(Parts.LadderWinScore);
			_loseLabel = GetPart<UILabel>(Parts.LadderLoseScore);
			
			// Buttons are taken by position among the children. Index 0 is not wired, and indices
			// 1 to 4 map to remove, entrust, promote and demote, so reordering the children
			// changes which request each button sends.
			var buttons = UI.GetUIChildList<UIButton>(_guildManageParent.gameObject);
			_removerButton = buttons[1];
			_entrust = buttons[2];
			_promote = buttons[3];
			_demote = buttons[4];
			
			EventDelegate.Add(_removerButton.onClick, new EventDelegate.Callback(RequestRemoveMember));
			EventDelegate.Add(_entrust.onClick, new EventDelegate.Callback(RequestEntrustMember));
			EventDelegate.Add(_promote.onClick, new EventDelegate.Callback(RequestPromoteMember));
			EventDelegate.Add(_demote.onClick, new EventDelegate.Callback(RequestDemoteMember));
			
			_guildManageParent.gameObject.SetActive(true);
		}
		
		public void SetDeckView(UserData user, FormationDeck deck, bool isManageGuild = false)
		{
			// The management buttons are hidden when the shown user is the local player, whatever
			// the caller passed.
			if(user._userId == GSingleton<StorageUser>.instance.userId)
			{
				isManageGuild = false;
			}
			
			SetCreatureByFormationDeck(deck);
			_guildManageParent.gameObject.SetActive(isManageGuild);
			
			_userData = user;
			
			_loseLabel.text = user._lose.ToString();
			_winLabel.text = user._win.ToString();
		}
		
		public void RequestRemoveMember()
		{
			creatures.Request req = new creatures.Request();
			
			req.user_id = _userData._userId;
			req.changed_level = (int)GuildMemberLevel.Kickout;
			
			SendGameServer(creatures.C2S_Command.CHANGE_MEMBER_LEVEL, req, ResponseChangeMemberLevel);
			
			_thisUserMemberLevel = GuildMemberLevel.Kickout;
		}
		
		public void RequestPromoteMember()
		{
			creatures.Request req = new creatures.Request();
			
			req.user_id = _userData._userId;
			req.changed_level = (int)GuildMemberLevel.Officer;
			
			SendGameServer(creatures.C2S_Command.CHANGE_MEMBER_LEVEL, req, ResponseChangeMemberLevel);
			
			_thisUserMemberLevel = GuildMemberLevel.Officer;
		}
		
		public void RequestDemoteMember()
		{
			creatures.Request req = new creatures.Request();
			
			Debug.LogWarning("target User Id : " + _userData._userId);
			req.user_id = _userData._userId;
			req.changed_level = (int)GuildMemberLevel.Normal;
			
			SendGameServer(creatures.C2S_Command.CHANGE_MEMBER_LEVEL, req, ResponseChangeMemberLevel);
			
			_thisUserMemberLevel = GuildMemberLevel.Normal;
		}
		
		public void RequestEntrustMember()
		{
			creatures.Request req = new creatures.Request();
			
			Debug.LogWarning("target User Id : " + _userData._userId);
			req.user_id = _userData._userId;
			req.changed_level = (int)GuildMemberLevel.Master;
			
			SendGameServer(creatures.C2S_Command.CHANGE_MEMBER_LEVEL, req, ResponseChangeMemberLevel);
			
			_thisUserMemberLevel = GuildMemberLevel.Master;
		}
		
		public override void OpenView()
		{
			base.OpenView();
		}
		
		public override void CloseView()
		{
			base.CloseView();
		}
		
		/// <summary>
		/// Entrusting (Master) opens the guild main view; every other change closes this view and
		/// reopens the previous one. The response message itself is not inspected.
		/// </summary>
		private void ResponseChangeMemberLevel(creatures.Response msg)
		{
			if(_thisUserMemberLevel == GuildMemberLevel.Master)
			{
				ContentsViewBase view = ContentsViewBase.GetView(ViewNo.GuildMain);
				view.OpenView();
			}
			else
			{
				CloseView();
				ContentsViewBase.previousView.OpenView();
			}
		}
	}
}
