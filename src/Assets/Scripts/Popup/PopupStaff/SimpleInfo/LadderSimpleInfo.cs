/*
 * Turns a ladder player's record, built from either a duel snapshot entry or a user-info response,
 * into the labels and sprites of a simple-info popup. OnInitialize caches the popup's parts by
 * their Parts keys. OnSetSimpleInfo clears the labels, stores the record and fills every part from
 * it. Refresh clears the labels again and passes the stored record back to SetSimpleInfo.
 */
using UnityEngine;
using System.Text;


namespace Creatures
{
	public class LadderUserData : DataStructBase
	{
		public int _rank;				//랭킹
		public int _ranking;			//레이팅 랭킹
		public int _league;			//리그 종류
		public int _ladderPoint;
		
		public int _userId = -1;
		public int _leaderCreatureDataId = -1;
		public string _nickName = string.Empty;
		public string _guildName = string.Empty;
		public int _guildIcon = -1;		//! 길드 마크: 1 ~ 14
		
		/// <summary>
		/// The duel snapshot supplies no leader creature or rating ranking, so
		/// _leaderCreatureDataId stays -1 and _ranking stays 0 for records built here.
		/// </summary>
		public LadderUserData(creatures.Response.DuelSnapshot.DuelerInfo duelerInfo)
		{
			_userId = duelerInfo.user_id;
			_guildName = duelerInfo.guild_name;
			_guildIcon = duelerInfo.guild_mark;
			_ladderPoint = duelerInfo.ladder_score;
			_league = duelerInfo.league;
			_nickName = duelerInfo.nickname;
			_rank = duelerInfo.rank;
		}
			
		public LadderUserData(creatures.Response.UserInfo userinfo)
		{
			_userId = userinfo.user_id;
			_leaderCreatureDataId = userinfo.leader_creature_data_id;
			_guildName = userinfo.guild_name;
			_guildIcon = userinfo.guild_mark;
			_ladderPoint = userinfo.ladder_score;
			_league = userinfo.league;
			_nickName = userinfo.nickname;
			_rank = userinfo.rank;
			_ranking = userinfo.ranking;
		}
	}

	public class LadderSimpleInfo : SimpleInfoBase
	{
		public enum Parts
		{
			Backgroun,
			LeagueIcon,
			LadderRanking,
			UserNameLabel,
			RankLabel,
			GuildName,
			GuildIcon,
			LadderPoint,
		}
		
		/// <summary>
		/// The cast throws InvalidCastException if the shared instance is a different
		/// SimpleInfoBase subclass.
		/// </summary>
		public static LadderSimpleInfo current
		{
			get
			{
				return (LadderSimpleInfo)SimpleInfoBase._current;
			}
		}

		/// <summary>
		/// Reads through _currentData, so a record must have been set first.
		/// </summary>
		public int userId{ get{ return _currentData._userId; } }

		private UISprite _backgroundSprite = null;
		private UILabel _rankingLabel = null;	
		private UISprite _leagueIcon = null;
		private UILabel _rankLabel = null;
		private UILabel _userNameLabel = null;
		private UILabel _guildNameLabel = null;
		private UISprite _guildIcon = null;
		private UILabel _ladderPoint = null;
		
		public LadderUserData _currentData = null;
		
		protected override void OnInitialize()
		{
			// These cached parts are dereferenced by ResetSimpleInfo and OnSetSimpleInfo, so this
			// must run before either.
			_backgroundSprite		= GetPart<UISprite>	(Parts.Backgroun);
			_rankingLabel			= GetPart<UILabel>	(Parts.LadderRanking);	
			_leagueIcon				= GetPart<UISprite>	(Parts.LeagueIcon);		
			_rankLabel				= GetPart<UILabel>	(Parts.RankLabel);			
			_userNameLabel			= GetPart<UILabel>	(Parts.UserNameLabel);	
			_guildNameLabel			= GetPart<UILabel>	(Parts.GuildName);		
			_guildIcon				= GetPart<UISprite>	(Parts.GuildIcon);		
			_ladderPoint			= GetPart<UILabel>	(Parts.LadderPoint);	
		}

		public void Refresh()
		{
			ResetSimpleInfo();
			SetSimpleInfo(_currentData);
		}

		protected override void OnSetSimpleInfo(DataStructBase data)
		{
			ResetSimpleInfo();

			// The cast throws if data is another DataStructBase type; a null data passes the cast
			// and returns below.
			_currentData = (LadderUserData)data;

			if (_currentData == null)
				return;
			
			_userId = _currentData._userId;

			// The local player's own entry gets the highlighted background sprite.
			if (userId == GSingleton<StorageUser>.instance.userId)
				_backgroundSprite.spriteName = "img_simpleinfo_02_my";
			else
				_backgroundSprite.spriteName = "img_simpleinfo_02";

			//대표 레이팅 랭킹 갱신
			_rankingLabel.text = _currentData._ranking.ToString();
			//레이팅 아이콘 갱신
			_leagueIcon.spriteName = TableLeague.GetIconName(_currentData._league);

			// With rank 3 this produces the localized "Rank" text followed by ". 3".
			StringBuilder sb = new StringBuilder(Localization.Get("Rank"));
			sb.Append(". ");
			sb.Append(_currentData._rank);
			_rankLabel.text = sb.ToString();
			_userNameLabel.text = _currentData._nickName;
			_guildNameLabel.text = _currentData._guildName;
			string guildIconName = string.Empty;
			// Mark 7 gives "icon_guildicon_07"; a mark of 0 or -1 leaves the sprite name empty, so
			// no guild icon is shown.
			if (0 < _currentData._guildIcon) //! 길드 마크: 1 ~ 14
			{
				guildIconName = string.Format("icon_guildicon_{0:D2}", _currentData._guildIcon);
			}
			_guildIcon.spriteName = guildIconName;
			_ladderPoint.text = _currentData._ladderPoint.ToString();

		}
		
		/// <summary>
		/// Only these four labels are cleared; the rank label and sprites keep their previous
		/// values until the next record overwrites them.
		/// </summary>
		public void ResetSimpleInfo()
		{
			_userNameLabel.text = string.Empty;
			_rankingLabel.text = string.Empty;
			_guildNameLabel.text = string.Empty;
			_ladderPoint.text = string.Empty;
		}
	}
}
