/*
 * Shows one arena or guild-attendance reward row: a label describing the rank, and four reward
 * slots. OnInitialize binds the label and four portrait holders from parts 1 to 5. OnSetSimpleInfo
 * then casts the data to ArenaRewardData, picks the label text from its RakingType and simple-info
 * kind, and refills every slot.
 */
namespace Creatures
{
	using UnityEngine;
	using System.Collections.Generic;

	public class ChallengeArenaRewardSimpleInfo : SimpleInfoBase
	{
		#region SimpleInfoBase Property / Method
		public static ChallengeArenaRewardSimpleInfo current { get { return (ChallengeArenaRewardSimpleInfo)SimpleInfoBase._current; } }
		
		
		private enum Parts
		{
			Ranking				= 1,
			RewardItem_1		= 2,
			RewardItem_2		= 3,
			RewardItem_3		= 4,
			RewardItem_4		= 5,
		}
		

		private UILabel				_ranking;

		private List<ParentPortraitUI>	_rewardUIList = new List<ParentPortraitUI>();
		
		protected override void OnInitialize ()
		{
			this._ranking				= base.GetPart<UILabel>(Parts.Ranking);

			// RewardItem_1 to RewardItem_4 are consecutive values 2 to 5, so adding i to the first
			// reaches each slot in order.
			for(int i = 0; i < 4; i++)
			{
				this._rewardUIList.Add(new ParentPortraitUI(base.GetPart<GameObject>((int)Parts.RewardItem_1 + i)));
			}
		}
		

		protected override void OnSetSimpleInfo (DataStructBase pure)
		{
			ArenaRewardData arenaReward = (ArenaRewardData)pure;
			if(arenaReward.type == RakingType.Rank)
			{
				// Ranks up to 3 show only the localized rank text. Rank 5 gives that text followed
				// by a space and "Over".
				if(arenaReward.rank <= 3)
				{
					this._ranking.text = Util.Localize.GetLocalizeText( "RankNumber", arenaReward.rank );
				}
				else
				{
					this._ranking.text = Util.Text.StringFormat( new string[] { Util.Localize.GetLocalizeText( "RankNumber", arenaReward.rank ), " ", "Over" } );
				}
			}
			else if(arenaReward.type == RakingType.Cumulate)
			{
				// Cumulate rows store a percentage scaled by 100, so a rank of 1500 is passed to
				// RankPercentage as 15.
				this._ranking.text = Util.Localize.GetLocalizeText( "RankPercentage", arenaReward.rank * 0.01f );
			}
			else if(arenaReward.simpleInfoType == ArenaRewardData.SimpleInfoRewardType.GuildAttendeanceReward)
			{
				// This kind is checked only when the type is neither Rank nor Cumulate. The row
				// whose rank equals the attendance count looked up with the table count gets the
				// RecommendCount text.
				if(TableGuildAttendance.GetAttendanceCount(TableGuildAttendance.GetTableCount()) == arenaReward.rank)
				{
					this._ranking.text = Util.Localize.GetLocalizeText( "RecommendCount", arenaReward.rank );
				}
				else
				{
					this._ranking.text = Util.Localize.GetLocalizeText( "GuildAttendancePeople", arenaReward.rank );
				}
			}
			else
			{ 
				this._ranking.text = arenaReward.rank.ToString();
			}
			
			
			for(int i = 0; i < 4; i++)
			{
				// Each slot is cleared first so that a slot whose type is None does not keep a
				// portrait from earlier data.
				this._rewardUIList[i].RemovePortrait();

				// 보상이 없을 경우.
				if(arenaReward.rewardType[i] == ItemType.None)
				{
					continue;
				}
				
				this._rewardUIList[i].SetPortrait(arenaReward.rewardType[i], arenaReward.rewardNoList[i], arenaReward.rewardAmount[i], PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, this.gameObject.layer, true);
			}
		}
		#endregion
	}
}
