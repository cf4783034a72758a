/*
 * Draws one ranking row from a RankingData. OnSetSimpleInfo first hides every optional group. It
 * then fills the parts common to all kinds: name, rank label, background, and medal or ranking
 * number. Finally it turns on and fills the groups for the data's _rankingType: guild info and
 * portrait for user rank, guild info and league/ladder for league top, arena stats and portrait
 * for arena, and guild info, portrait and book points for book-point ranking. OnInitialize must
 * run first, because it caches the parts and the child widgets found by list position under each
 * group.
 */
using UnityEngine;
using System.Text;

namespace Creatures
{
	public class RankingSimpleInfo : SimpleInfoBase
	{
		private UISprite _backgroundSprite;
		private UILabel _rankingLabel;
		private UISprite _medalIcon;
		private UILabel _userName;
		private GameObject _userInfoButton;
		private UILabel _rankLabel;
		private GameObject _bookPoint;
		private UILabel _bookPointLabel;
		

		private ParentPortraitUI _portraitParent;

		private GameObject _guildInfoParent;
		private UILabel _guildName;
		private UISprite _guildIcon;

		private GameObject _leagueTopParent;
		private UILabel _ladderScore;
		private UISprite _leagueIcon;
		private UISprite _leagueTierIcon;

		private GameObject _arenaParent;
		private UILabel _arenaScore;
		private UILabel _arenaWave;
		private UILabel _arenaKill;

		/// <summary>
		/// Returns null when the base class's current instance is not a RankingSimpleInfo.
		/// </summary>
		public static RankingSimpleInfo current{ get{ return SimpleInfoBase._current as RankingSimpleInfo; } }

		protected override void OnInitialize()
		{
			_backgroundSprite = GetPart<UISprite>(Parts.BackGround);
			_rankingLabel = GetPart<UILabel>(Parts.RankingLabel);
			_medalIcon = GetPart<UISprite>(Parts.MedalIconSprite);
			_userName = GetPart<UILabel>(Parts.UserNameLabel);
			_userInfoButton = GetPart<GameObject>(Parts.UserInfoButton);
			_rankLabel = GetPart<UILabel>(Parts.RankLabel);
			_bookPoint = GetPart<GameObject>(Parts.BookPoint);
			// Child widgets are picked by index from UI.GetUIChildList, so reordering the children
			// under a group changes which label or sprite gets written.
			_bookPointLabel = UI.GetUIChildList<UILabel>(_bookPoint)[0];

			_portraitParent = new ParentPortraitUI(GetPart<GameObject>(Parts.Portrait));
			
			_guildInfoParent = GetPart<GameObject>(Parts.GuildInfo);
			_guildName = UI.GetUIChildList<UILabel>(_guildInfoParent)[0];
			_guildIcon = UI.GetUIChildList<UISprite>(_guildInfoParent)[1];
			
			_leagueTopParent = GetPart<GameObject>(Parts.LeagueTop);
			_ladderScore  = UI.GetUIChildList<UILabel>(_leagueTopParent)[0];
			_leagueIcon = UI.GetUIChildList<UISprite>(_leagueTopParent)[1];
			_leagueTierIcon = UI.GetUIChildList<UISprite>(_leagueTopParent)[2];

			_arenaParent = GetPart<GameObject>(Parts.Arena);
			_arenaScore = UI.GetUIChildList<UILabel>(_arenaParent)[0];
			// Label index 1 under the arena group is skipped; score, wave and kill take indices 0,
			// 2 and 3.
			_arenaWave = UI.GetUIChildList<UILabel>(_arenaParent)[2];
			_arenaKill = UI.GetUIChildList<UILabel>(_arenaParent)[3];
		}

        protected override void OnSetSimpleInfo(DataStructBase pure)
        {
            var info = pure as RankingData;

            // Data of another type leaves the row exactly as the previous call left it.
            if (info == null)
            {
                return;
            }

            _userId = info.userId;

            // Hiding every group first matters because the row can be drawn again with a different
            // kind; without it, a group turned on for an earlier kind would stay visible.
            _portraitParent._parent.SetActive(false);
            _guildInfoParent.SetActive(false);
            _leagueTopParent.SetActive(false);
            _arenaParent.SetActive(false);
            _bookPoint.SetActive(false);

            _userName.text = info._nickName;

            // Builds the localized Rank text followed by ". " and the user rank, e.g. a user rank
            // of 12 gives that text followed by ". 12".
            var strB = new System.Text.StringBuilder(Localization.Get("Rank"));
            strB.Append(". ");
            strB.Append(info._userRank);
            _rankLabel.text = strB.ToString();

            // The player's own row gets the _my background variant; rows are matched by comparing
            // the user id with StorageUser's.
            if (info.userId == GSingleton<StorageUser>.instance.userId)
            {
                _backgroundSprite.spriteName = "img_simpleinfo_02_my";
            }
            else
            {
                _backgroundSprite.spriteName = "img_simpleinfo_02";
            }

            // Ranking 0 shows "-". Any nonzero value up to 3 shows a medal sprite named from the
            // ranking, and larger values show the number, e.g. 2 picks a medal while 15 shows
            // "15". In the medal case the ranking label text is not rewritten.
            if (info._ranking == 0)
            {
                _medalIcon.gameObject.SetActive(false);
                _rankingLabel.text = "-";
            }
            else if (3 >= info._ranking)
            {
                _medalIcon.gameObject.SetActive(true);
                _medalIcon.spriteName = Util.Text.StringFormat("img_SimpleInfo_Rank_0", info._ranking.ToString());
            }
            else
            {
                _medalIcon.gameObject.SetActive(false);
                _rankingLabel.text = info._ranking.ToString();
            }

            if (info._rankingType == RankingData.RankingType.UserRankRanking)
            {
                _guildName.text = info._guildName;

                // An empty guild name is replaced by the localized kNotHaveGuild text.
                if (string.Equals(info._guildName, string.Empty))
                {
                    _guildName.text = Localization.Get("kNotHaveGuild");
                }

                // A guild icon of 0 or below falls back to icon_guildicon_00; otherwise D2 pads
                // it, e.g. 5 gives icon_guildicon_05 and 12 gives icon_guildicon_12.
                string spriteName = "icon_guildicon_00";
                if (0 < info._guildIcon)
                {
                    spriteName = string.Format("icon_guildicon_{0:D2}", info._guildIcon);
                }
                _guildIcon.spriteName = spriteName;

                _guildInfoParent.SetActive(true);
                _portraitParent._parent.SetActive(true);
                // Shows the leader's creature portrait with -1 as the count, on this row's layer,
                // marked as not receivable.
                _portraitParent.SetPortrait(ItemType.Creature,
                    info._leaderCreatureDataId, -1, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, this.gameObject.layer, false);
            }
            else if( info._rankingType == RankingData.RankingType.LeagueTopRanking )
            {
                _guildName.text = info._guildName;

                if (string.Equals(info._guildName, string.Empty))
                {
                    _guildName.text = Localization.Get("kNotHaveGuild");
                }               

                string spriteName = "icon_guildicon_00";
                if (0 < info._guildIcon)
                {
                    spriteName = string.Format("icon_guildicon_{0:D2}", info._guildIcon);
                }
                _guildIcon.spriteName = spriteName;

                // League-top rows show the league icons and ladder score instead of a portrait.
                _leagueIcon.spriteName = TableLeague.GetIconName(info._league);
                _leagueTierIcon.spriteName = TableLeague.GetIconTierName(info._league);
                _ladderScore.text = info._ladderPoint.ToString();
                
                _guildInfoParent.SetActive(true);
                _leagueTopParent.SetActive(true);
            }
            else if( info._rankingType == RankingData.RankingType.ArenaRanking )
            {
                // Repeats the medal-or-number choice made above with the same ranking, so it gives
                // the same result.
                if (info._ranking == 0)
                {
                    _medalIcon.gameObject.SetActive(false);
                    _rankingLabel.text = "-";
                }
                else if (3 >= info._ranking)
                {
                    _medalIcon.gameObject.SetActive(true);
                    _medalIcon.spriteName = Util.Text.StringFormat("img_SimpleInfo_Rank_0", info._ranking.ToString());
                }
                else
                {
                    _medalIcon.gameObject.SetActive(false);
                    _rankingLabel.text = info._ranking.ToString();
                }

                // Arena rows show no guild group, since RankingData leaves the guild fields unset
                // for this kind.
                _arenaKill.text = info._arenaKill.ToString();
                _arenaWave.text = info._arenaWave.ToString();
                _arenaScore.text = info._arenaScore.ToString();
                _arenaParent.SetActive(true);
                _portraitParent._parent.SetActive(true);
                _portraitParent.SetPortrait(ItemType.Creature,
                            info._leaderCreatureDataId, -1, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, this.gameObject.layer, false);
            }
            else if( info._rankingType == RankingData.RankingType.BookPointRanking )
            {
                _guildName.text = info._guildName;

                if (string.Equals(info._guildName, string.Empty))
                {
                    _guildName.text = Localization.Get("kNotHaveGuild");
                }

                string spriteName = "icon_guildicon_00";
                if (0 < info._guildIcon)
                {
                    spriteName = string.Format("icon_guildicon_{0:D2}", info._guildIcon);
                }
                _guildIcon.spriteName = spriteName;

                _guildInfoParent.SetActive(true);
                _portraitParent._parent.SetActive(true);
                _portraitParent.SetPortrait(ItemType.Creature,
                    info._leaderCreatureDataId, -1, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, this.gameObject.layer, false);

                // Book-point rows reuse the guild and portrait layout and add the book-point
                // group.
                _bookPoint.SetActive(true);
                _bookPointLabel.text = info._bookPoint.ToString();
            }
        } // void OnSetSimpleInfo(DataStructBase )

		/// <summary>
		/// Values are part indices for GetPart; the groups sit at 10, 20, 30 and 40.
		/// </summary>
		private enum Parts
		{
			BackGround = 0,
			RankingLabel = 1,
			MedalIconSprite = 2,
			UserNameLabel = 3,
			UserInfoButton = 4,
			RankLabel = 5,
			BookPoint = 6,
			Portrait = 10,
			GuildInfo = 20,
			LeagueTop = 30,
			Arena = 40,
		}
	}
}
