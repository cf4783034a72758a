/*
 * Shows the challenge arena ranking list and fills a summary row with the player's own ranking,
 * rank, name, kills, waves and best score from StorageUser. SetPopup is called separately from
 * opening; it rebinds the list and rewrites every label.
 */
using UnityEngine;
using System.Text;

namespace Creatures
{
	public class ChallengeArenaRankingPopup : ListPopupBase
	{			
		/// <summary>
		/// Values are part indices: MyRankingInfo is 2, and index 3 isn't listed.
		/// </summary>
		private enum Parts
		{
			DoneButton = 1,
			
			MyRankingInfo,
			
			NoData = 4,
		}
		
		/// <summary>
		/// Positions in the summary row's child label list; Score skips index 5.
		/// </summary>
		private enum MyRankingInfo
		{
			Ranking,
			Rank,
			Name,
			Kill,
			Wave,
			Score = 6,
		}
		
		private UIButton _doneButton;
		private GameObject _myInfo;
		private UILabel _ranking;
		private UILabel _rank;
		private UILabel _name;
		private UILabel _kill;
		private UILabel _wave;
		private UILabel _score;
		private GameObject _noData;
		
		public override void OnInitialize()
		{
			base.OnInitialize();

			SetSimpleInfoGap( 75, 1 );
			
			_doneButton = GetPart<UIButton>(Parts.DoneButton);		
			EventDelegate.Add(_doneButton.onClick, ClosePopup);
			
			_noData = GetPart<GameObject>(Parts.NoData);
			_myInfo = GetPart<GameObject>(Parts.MyRankingInfo);
			// Each label is taken by position from the summary row's child labels, so the prefab's
			// child order must match MyRankingInfo.
			_ranking = UI.GetUIChildList<UILabel>(_myInfo)[(int)MyRankingInfo.Ranking];
			_rank = UI.GetUIChildList<UILabel>(_myInfo)[(int)MyRankingInfo.Rank];
			_name = UI.GetUIChildList<UILabel>(_myInfo)[(int)MyRankingInfo.Name];
			_kill = UI.GetUIChildList<UILabel>(_myInfo)[(int)MyRankingInfo.Kill];
			_wave = UI.GetUIChildList<UILabel>(_myInfo)[(int)MyRankingInfo.Wave];
			_score = UI.GetUIChildList<UILabel>(_myInfo)[(int)MyRankingInfo.Score];
		}
		
		public override void OpenPopup(bool isIndependent)
		{
			base.OpenPopup(isIndependent);
		}
		
		public void SetPopup()
		{
			SetDataListWithRefresh<ArenaRankingData>(ListPopupType.ChallengeArenaRankingSimpleInfo, GSingleton<StorageUser>.instance.arenaRankingList);

			SetSimpleInfoFunc( RequestUserInfo );

			// The empty-list marker shows only when there are no ranking rows.
			if( 0 >= GSingleton<StorageUser>.instance.arenaRankingList.Count )
			{
				_noData.SetActive(true);
			}
			else
			{
				_noData.SetActive(false);
			}
			
			// A ranking of zero or below is shown as "-".
			if( GSingleton<StorageUser>.instance.arenaMyRanking <= 0 )
			{
				_ranking.text = "-";
			}
			else
			{
				_ranking.text = GSingleton<StorageUser>.instance.arenaMyRanking.ToString();
			}
			_rank.text = GSingleton<StorageUser>.instance.rank.ToString();
			_name.text = GSingleton<StorageUser>.instance.nickName;
			_kill.text = GSingleton<StorageUser>.instance.arenaKillCount.ToString();
			
			// 기본 클리어 웨이브 이상을 넘어 갔을 경우 표시
			if (GSingleton<StorageUser>.instance.arenaWaveCount > TableInitData.GetChallengeArenaMaxWaveCount( 1 ))
			{
				// Waves above the base maximum for argument 1 are shown as the maximum plus the
				// extra; e.g. a maximum of 30 with 34 waves gives "30(+4)". At or below the
				// maximum, the raw count is shown.
				int extraWave = GSingleton<StorageUser>.instance.arenaWaveCount - TableInitData.GetChallengeArenaMaxWaveCount( 1 );
				StringBuilder sb = new StringBuilder( );
				sb.Append( TableInitData.GetChallengeArenaMaxWaveCount( 1 ) );
				sb.Append( "(+" );
				sb.Append( extraWave );
				sb.Append( ")" );
				_wave.text = sb.ToString();
			}
			else
			{
				_wave.text = GSingleton<StorageUser>.instance.arenaWaveCount.ToString();
			}
			_score.text = GSingleton<StorageUser>.instance.arenaMaxScore.ToString();
		}

	}
}
