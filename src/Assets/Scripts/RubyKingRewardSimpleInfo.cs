/*
 * Displays one ruby king reward tier. RubyKingRewardSimpleData copies the rank limit, ruby return
 * rate and reward list from the server info, and RubyKingRewardSimpleInfo shows them. OnInitialize
 * adds a RubyKingReward component to each of two reward parts, and OnSetSimpleInfo fills them in
 * list order.
 */
using System;
using System.Collections.Generic;
using creatures;
using UnityEngine;

namespace Creatures
{
	public class RubyKingRewardSimpleData : DataStructBase
	{
		public int _rank = 0;
		public List<creatures.Response.EventReward> _rewardList = new List<creatures.Response.EventReward>();
		public int _rubyReturnRate = 0;
		
		public RubyKingRewardSimpleData( creatures.Response.RubyKingRewardInfo rewardinfo )
		{
			_rank						= rewardinfo.rank_limit;
			_rubyReturnRate				= rewardinfo.ruby_return_rate;
			
			_rewardList.AddRange( rewardinfo.reward_list );
		}
	}
	
	public class RubyKingRewardSimpleInfo : SimpleInfoBase
	{
		/// <summary>
		/// Part ids start at 1, and the later members count up from there.
		/// </summary>
		private	enum Parts
		{
			RANKING_ICON = 1,
			RANKING_LABEL,
			REWARD_PARENT_01,
			REWARD_PARENT_02,
			RUBY_RETURN_RATE,
		}
		
		private UISprite _spr_RankingIcon;
		private UILabel _label_Ranking;
		private UILabel _label_RubyReturnRate;
		private List<RubyKingReward> _uibase_RewardList = new List<RubyKingReward>();
		
		public RubyKingRewardSimpleInfo()
			: base()
		{
		}
		
		protected override void OnInitialize()
		{
			_spr_RankingIcon 		= GetPart<UISprite>((int)Parts.RANKING_ICON);
			_label_Ranking			= GetPart<UILabel>((int)Parts.RANKING_LABEL);
			
			RubyKingReward tempreward = null;
			tempreward	= GetPart<GameObject>((int)Parts.REWARD_PARENT_01).AddComponent<RubyKingReward>();
			tempreward.OnInit();
			_uibase_RewardList.Add( tempreward );
			
			tempreward = GetPart<GameObject>((int)Parts.REWARD_PARENT_02).AddComponent<RubyKingReward>();
			tempreward.OnInit();
			_uibase_RewardList.Add( tempreward );
			
			_label_RubyReturnRate	= GetPart<UILabel>((int)Parts.RUBY_RETURN_RATE);
		}
		
		protected override void OnSetSimpleInfo(DataStructBase data)
		{
			RubyKingRewardSimpleData rankData = (RubyKingRewardSimpleData)data;
			
			// Ranks 1 to 3 get a medal sprite with the label off. Any other rank, including 0 or
			// negative, hides the sprite and shows the localized RankNumber text.
			switch( rankData._rank )
			{
			case 1:
				_spr_RankingIcon.enabled = true;
				_label_Ranking.enabled = false;
				_spr_RankingIcon.spriteName = "img_SimpleInfo_Rank_01";
				break;
			case 2:
				_spr_RankingIcon.enabled = true;
				_label_Ranking.enabled = false;
				_spr_RankingIcon.spriteName = "img_SimpleInfo_Rank_02";
				break;
			case 3:
				_spr_RankingIcon.enabled = true;
				_label_Ranking.enabled = false;
				_spr_RankingIcon.spriteName = "img_SimpleInfo_Rank_03";
				break;
			default:
				_spr_RankingIcon.enabled = false;
				_label_Ranking.enabled = true;
				_label_Ranking.text = string.Format(Localization.Get("RankNumber"), rankData._rank);
				break;
			}
			
			// At most two rewards are shown, one per slot. Extra entries are dropped, and slots
			// past the list's end keep what they showed before.
			for ( int i = 0; i < rankData._rewardList.Count; i++)
			{
				if( i >= _uibase_RewardList.Count )
				{
					break;
				}
				_uibase_RewardList[i].SetData( rankData._rewardList[i] );
				_uibase_RewardList[i].OpenUI( true );
			}
			// A rate of 15 shows "15%".
			_label_RubyReturnRate.text = string.Format( "{0}%", rankData._rubyReturnRate );
		}
	}
}
