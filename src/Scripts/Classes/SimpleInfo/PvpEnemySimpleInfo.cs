/*
 * Shows an opponent's ladder entry from LadderUserData. OnSetSimpleInfo clears the labels, keeps
 * the data in _currentLadderData and writes name, rank, guild, ladder points, league icon and
 * guild emblem. Refresh redraws from the kept data. EnablePvPEnemySimpleInfo rewrites the same
 * fields and toggles three labels, so both it and Refresh need SetSimpleInfo to have stored
 * non-null data first.
 */
using UnityEngine;

namespace Creatures
{
	public class PvpEnemySimpleInfo : SimpleInfoBase
	{
		private UILabel _rankingValueLabel;
		private UILabel _userNameLabel;
		private UILabel _guildNameLabel;
		private UILabel _ladderValueLabel;
		private UISprite _rankIcon;
		private UISprite _guildEmblem;

		/// <summary>
		/// Public and kept between calls; it becomes null after a call whose data is not
		/// LadderUserData.
		/// </summary>
		public LadderUserData _currentLadderData;

		public enum Parts
		{
			UserName = 4,
			RankingValueLabel = 5,
			GuildNameLabel = 6,
			LadderValueLabel = 7,
			RankIcon = 8,
			GuildEmblem = 9
		}

		#region class Member Function

		protected override void OnInitialize ()
		{
			_userNameLabel = GetPart<UILabel>(Parts.UserName);
			_rankingValueLabel = GetPart<UILabel>(Parts.RankingValueLabel);
			_guildNameLabel = GetPart<UILabel>(Parts.GuildNameLabel);
			_ladderValueLabel = GetPart<UILabel>(Parts.LadderValueLabel);
			_rankIcon = GetPart<UISprite>(Parts.RankIcon);
			_guildEmblem = GetPart<UISprite>(Parts.GuildEmblem);
		}

		public void Refresh()
		{
			ResetSimpleInfo();
			SetSimpleInfo(_currentLadderData);
		}

		protected override void OnSetSimpleInfo(DataStructBase pure)
		{
			ResetSimpleInfo();

			_currentLadderData = pure as LadderUserData;

			// Returning here leaves the row blank, because ResetSimpleInfo has already run.
			if (_currentLadderData == null ) {
				return;
			}

			_userNameLabel.text = _currentLadderData._nickName;
			_rankingValueLabel.text = _currentLadderData._rank.ToString ();
			_guildNameLabel.text = _currentLadderData._guildName;
			_ladderValueLabel.text = _currentLadderData._ladderPoint.ToString ();
			_rankIcon.spriteName = TableLeague.GetIconName (_currentLadderData._league);
			// D2 pads the icon number to two digits, e.g. 7 gives icon_guildicon_07.
			_guildEmblem.spriteName = string.Format("icon_guildicon_{0:D2}", _currentLadderData._guildIcon);
		}

		public void EnablePvPEnemySimpleInfo(bool flag)
		{
			_userNameLabel.text = _currentLadderData._nickName;
			_rankingValueLabel.text = _currentLadderData._rank.ToString ();
			_guildNameLabel.text = _currentLadderData._guildName;
			_ladderValueLabel.text = _currentLadderData._ladderPoint.ToString ();
			_rankIcon.spriteName = TableLeague.GetIconName (_currentLadderData._league);
			_guildEmblem.spriteName = string.Format("icon_guildicon_{0:D2}", _currentLadderData._guildIcon);

			// Only the name, rank and ladder labels are toggled; the guild name label stays
			// enabled.
			_userNameLabel.enabled = flag;
			_rankingValueLabel.enabled = flag;
			_ladderValueLabel.enabled = flag;
		}

		public void ResetSimpleInfo()
		{
			// The guild emblem sprite is not cleared here.
			_userNameLabel.text = string.Empty;
			_rankingValueLabel.text = string.Empty;
			_guildNameLabel.text = string.Empty;
			_ladderValueLabel.text = string.Empty;
			_rankIcon.spriteName = string.Empty;
		}

		#endregion // class Member Function
	}
}
