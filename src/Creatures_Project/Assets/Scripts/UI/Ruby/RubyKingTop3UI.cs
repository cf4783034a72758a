/*
 * Shows the top three spenders of the ruby ranking. OnInit attaches a TopUserUI to each of the
 * first three children and caches three description labels. OpenUI and CloseUI pass the call down
 * to each TopUserUI, which passes it on to its RubyKingReward slots. SetData fills three rows,
 * taking each one from the server rank list when an entry exists. Otherwise it builds a
 * placeholder row from the stored ruby king reward table, so empty places still show a payback
 * rate and rewards.
 */
using System;
using System.Text;
using System.Collections.Generic;

using UnityEngine;

using creatures;

namespace Creatures
{
	internal class RubyKingTop3UI : UIBaseObject
	{
		private enum Construction
		{
			Top1User = 0,
			Top2User = 1,
			Top3User = 2,
			Labe_Top3RankDesc01 = 3,
			Labe_Top3RankDesc02 = 4,
			Label_UnCheckedRubyKingRank = 5,
		}

		/// <summary>
		/// Filled in row order by OnInit. SetData indexes it 0 to 2 unconditionally, so all three
		/// TopUserUI children must exist.
		/// </summary>
		private List<TopUserUI> _topUserUIList = new List<TopUserUI>();
		private UILabel _label_Top3RankDesc01;
		private UILabel _label_Top3RankDesc02;
		private UILabel _label_UnCheckedRubyKingRank;

		public RubyKingTop3UI() { }

		public override void OnInit()
		{
			if (_isInitialize)
				return;

			base.OnInit();

			GameObject goTmp = null;

			Dictionary<int, GameObject> uiDic = UI.GetUIChildList<GameObject>(gameObject);

			// Each row gets a newly added TopUserUI that is initialized at once, so its widget
			// fields are ready before SetData writes to them.
			if (uiDic.TryGetValue((int)Construction.Top1User, out goTmp))
			{
				TopUserUI topUserUI = goTmp.AddComponent<TopUserUI>();
				topUserUI.OnInit();

				_topUserUIList.Add(topUserUI);
			}

			if (uiDic.TryGetValue((int)Construction.Top2User, out goTmp))
			{
				TopUserUI topUserUI = goTmp.AddComponent<TopUserUI>();
				topUserUI.OnInit();

				_topUserUIList.Add(topUserUI);
			}

			if (uiDic.TryGetValue((int)Construction.Top3User, out goTmp))
			{
				TopUserUI topUserUI = goTmp.AddComponent<TopUserUI>();
				topUserUI.OnInit();

				_topUserUIList.Add(topUserUI);
			}

			if (uiDic.TryGetValue((int)Construction.Labe_Top3RankDesc01, out goTmp))
			{
				_label_Top3RankDesc01 = goTmp.GetComponent<UILabel>();
			}

			if (uiDic.TryGetValue((int)Construction.Labe_Top3RankDesc02, out goTmp))
			{
				_label_Top3RankDesc02 = goTmp.GetComponent<UILabel>();
			}

			if (uiDic.TryGetValue((int)Construction.Label_UnCheckedRubyKingRank, out goTmp))
			{
				_label_UnCheckedRubyKingRank = goTmp.GetComponent<UILabel>();
			}
		}

		public override void OpenUI(bool isApplyOpenStyle = true)
		{
			base.OpenUI(isApplyOpenStyle);

			for (int i = 0; i < _topUserUIList.Count; ++i)
			{
				_topUserUIList[i].OpenUI(true);
			}
		}

		public override void CloseUI(UIBaseObject nextSwitchingUIGroup = null)
		{
			base.CloseUI(nextSwitchingUIGroup);

			for (int i = 0; i < _topUserUIList.Count; ++i)
			{
				_topUserUIList[i].CloseUI();
			}
		}

		public void SetData(List<creatures.Response.RubyKingRankInfo> rubyKingRankList, bool isUnCheckedRubyKingRank)
		{
			// The flag switches between showing the two rank description labels and showing the
			// single unchecked-rank label.
			if (isUnCheckedRubyKingRank == true)
			{
				_label_Top3RankDesc01.gameObject.SetActive(false);
				_label_Top3RankDesc02.gameObject.SetActive(false);
				_label_UnCheckedRubyKingRank.gameObject.SetActive(true);
			}
			else
			{
				_label_Top3RankDesc01.gameObject.SetActive(true);
				_label_Top3RankDesc02.gameObject.SetActive(true);
				_label_UnCheckedRubyKingRank.gameObject.SetActive(false);
			}

			// Placeholder rows use this prefix with no number after it, that is, only the
			// localized "Rank" text and ". ".
			var rankLocalStr = new StringBuilder(Localization.Get("Rank"));
			rankLocalStr.Append(". ");

			for (int i = 0; i < 3; ++i)
			{
				// Places past the end of the list become placeholders. With a one-entry list, for
				// example, row 0 comes from the server and rows 1 and 2 come from reward table
				// entries 1 and 2.
				if (i >= rubyKingRankList.Count)
				{
					_topUserUIList[i]._label_Rank.text = rankLocalStr.ToString();
					_topUserUIList[i]._label_Luby.text = "0";
					_topUserUIList[i]._label_UserName.text = Localization.Get("Cont_RubyKing_NoRank");

					// For placeholders, the medal and payback icons follow the row index: row 0
					// gets Rank_01 and gem_05, and row 2 gets Rank_03 and gem_03.
					switch (i)
					{
						case 0:
							{
								_topUserUIList[i]._spr_RankIcon.spriteName = "img_SimpleInfo_Rank_01";
								_topUserUIList[i]._spr_rubyPaybackIcon.spriteName = "img_shop_item_gem_05";
								break;
							}

						case 1:
							{
								_topUserUIList[i]._spr_RankIcon.spriteName = "img_SimpleInfo_Rank_02";
								_topUserUIList[i]._spr_rubyPaybackIcon.spriteName = "img_shop_item_gem_04";
								break;
							}
							
						case 2:
							{
								_topUserUIList[i]._spr_RankIcon.spriteName = "img_SimpleInfo_Rank_03";
								_topUserUIList[i]._spr_rubyPaybackIcon.spriteName = "img_shop_item_gem_03";
								break;
							}
					}

					// The stored reward table is indexed by row, so it needs an entry for every
					// placeholder row that is shown.
					var rubyKingRewardList = GSingleton<StorageUser>.instance.rubyKingRewardDataList;

					// 내 보석 환급 비율
					_topUserUIList[i]._label_UserPayBackRate.text = string.Format("{0}%", rubyKingRewardList[i].ruby_return_rate);

					// Rewards beyond the row's reward widgets are dropped; TopUserUI.OnInit adds
					// at most two, so a third reward entry is not shown.
					for (int rewardCount = 0; rewardCount < rubyKingRewardList[i].reward_list.Count; ++rewardCount)
					{
						if (rewardCount >= _topUserUIList[i]._uibase_RewardList.Count)
							break;

						_topUserUIList[i]._uibase_RewardList[rewardCount].SetData(rubyKingRewardList[i].reward_list[rewardCount]);
					}
				}
				else
				{
					var customRankValue = new StringBuilder(Localization.Get("Rank"));
					customRankValue.Append(". ");
					// The rank text shows user_rank, while the icons below are chosen by the
					// separate rank field.
					customRankValue.Append(rubyKingRankList[i].user_rank);

					_topUserUIList[i]._label_Rank.text = customRankValue.ToString();

					// A rank outside 1 to 3 leaves both sprite names as they were, from the
					// previous SetData call or the prefab.
					if (rubyKingRankList[i].rank == 1)
					{
						_topUserUIList[i]._spr_RankIcon.spriteName = "img_SimpleInfo_Rank_01";
						_topUserUIList[i]._spr_rubyPaybackIcon.spriteName = "img_shop_item_gem_05";
					}
					else if (rubyKingRankList[i].rank == 2)
					{
						_topUserUIList[i]._spr_RankIcon.spriteName = "img_SimpleInfo_Rank_02";
						_topUserUIList[i]._spr_rubyPaybackIcon.spriteName = "img_shop_item_gem_04";
					}
					else if (rubyKingRankList[i].rank == 3)
					{
						_topUserUIList[i]._spr_RankIcon.spriteName = "img_SimpleInfo_Rank_03";
						_topUserUIList[i]._spr_rubyPaybackIcon.spriteName = "img_shop_item_gem_03";
					}

					_topUserUIList[i]._label_Luby.text = rubyKingRankList[i].purchased_ruby_amount.ToString();

					_topUserUIList[i]._label_UserName.text = rubyKingRankList[i].nickname;

					// 내 보석 환급 비율
					_topUserUIList[i]._label_UserPayBackRate.text = string.Format("{0}%", rubyKingRankList[i].ruby_return_rate);

					for (int rewardCount = 0; rewardCount < rubyKingRankList[i].reward_list.Count; ++rewardCount)
					{
						if (rewardCount >= _topUserUIList[i]._uibase_RewardList.Count)
							break;

						_topUserUIList[i]._uibase_RewardList[rewardCount].SetData(rubyKingRankList[i].reward_list[rewardCount]);
					}
						
					// Only the first row has its sprite switched to the leader creature's
					// illustration, which is looked up by leader_creature_data_id.
					if (i == 0)
					{
						// 리더 크리쳐 일러스트
						Util.ATLAS.ChangeAtlasWithSprite(_topUserUIList[i]._IllustSpr      // 크리쳐 일러스트 UISprite
							, TableCreature.GetIllustAtlasName(rubyKingRankList[i].leader_creature_data_id)	// 크리쳐 일러스트 아틀라스 파일명
							, TableCreature.GetIllustName(rubyKingRankList[i].leader_creature_data_id)			// 크리쳐 일러스트 파일명 
							);
					}
				}
			}
		}

		/// <summary>
		/// Holds the widgets of one ranking row; its fields are public so that
		/// RubyKingTop3UI.SetData can write them directly.
		/// </summary>
		private class TopUserUI : UIBaseObject
		{
			private enum Construction
			{
				Label_Luby = 1,
				Spr_RankIcon = 2,
				Label_UserName = 3,
				Label_Rank = 4,
				Grid_Reward = 5,
				Label_UserRubyPayBackRate = 6,
				Spr_RubyReturnRateIcon = 7,
				Spr_Illust = 8,
			}

			/// <summary>
			/// Indexes into the Grid_Reward child's own children; each child found becomes a
			/// RubyKingReward.
			/// </summary>
			private enum RewardSlot
			{
				Reward1 = 0,
				Reward2 = 1,
			}

			// 보석
			public UILabel _label_Luby;

			// 랭킹 아이콘
			public UISprite _spr_RankIcon;

			// 유저 이름
			public UILabel _label_UserName;

			// 유저 랭크
			public UILabel _label_Rank;

			// 유저 보석 환급 비율
			public UILabel _label_UserPayBackRate;
			public UISprite _spr_rubyPaybackIcon;

			// 캐릭터
			public UISprite _IllustSpr;

			// 랭킹 보상 리스트
			public List<RubyKingReward> _uibase_RewardList = new List<RubyKingReward>();

			public override void OnInit()
			{
				if (_isInitialize)
					return;

				base.OnInit();

				Dictionary<int, GameObject> uiDic = UI.GetUIChildList<GameObject>(gameObject);

				GameObject goParam = null;

				if (uiDic.TryGetValue((int)Construction.Label_Luby, out goParam))
				{
					_label_Luby = goParam.GetComponent<UILabel>();
				}

				if (uiDic.TryGetValue((int)Construction.Spr_RankIcon, out goParam))
				{
					_spr_RankIcon = goParam.GetComponent<UISprite>();
				}

				if (uiDic.TryGetValue((int)Construction.Label_UserName, out goParam))
				{
					_label_UserName = goParam.GetComponent<UILabel>();
				}

				if (uiDic.TryGetValue((int)Construction.Label_Rank, out goParam))
				{
					_label_Rank = goParam.GetComponent<UILabel>();
				}

				// Rewards are added in slot order, so each index in _uibase_RewardList matches the
				// same index in the reward_list that SetData passes in.
				if (uiDic.TryGetValue((int)Construction.Grid_Reward, out goParam))
				{
					//바깥쪽 Grid에 있는 Child들을 순서대로 가져와 Dictionary에 저장합니다.
					GameObject goInner = null;
					RubyKingReward tmpReward = null;
					Dictionary<int, GameObject> InneruiDic = UI.GetUIChildList<GameObject>(goParam);

					if (InneruiDic.TryGetValue((int)RewardSlot.Reward1, out goInner) == true)
					{
						tmpReward = goInner.AddComponent<RubyKingReward>();
						tmpReward.OnInit();
						_uibase_RewardList.Add(tmpReward);
					}

					if (InneruiDic.TryGetValue((int)RewardSlot.Reward2, out goInner) == true)
					{
						tmpReward = goInner.AddComponent<RubyKingReward>();
						tmpReward.OnInit();
						_uibase_RewardList.Add(tmpReward);
					}
				}

				if (uiDic.TryGetValue((int)Construction.Label_UserRubyPayBackRate, out goParam))
				{
					_label_UserPayBackRate = goParam.GetComponent<UILabel>();
				}

				if (uiDic.TryGetValue((int)Construction.Spr_RubyReturnRateIcon, out goParam))
				{
					_spr_rubyPaybackIcon = goParam.GetComponent<UISprite>();
				}

				if (uiDic.TryGetValue((int)Construction.Spr_Illust, out goParam))
				{
					_IllustSpr = goParam.GetComponent<UISprite>();
				}

				// Set after base.OnInit so the row keeps OPEN_STYLE.NONE even when the parent
				// opens it with isApplyOpenStyle true.
				_openStyle = OPEN_STYLE.NONE;
			}

			public override void OpenUI(bool isApplyOpenStyle = true)
			{
				base.OpenUI(isApplyOpenStyle);

				// Reward slots open and close with their row, just as RubyKingTop3UI passes these
				// calls down to its rows.
				for (int rewardCount = 0; rewardCount < _uibase_RewardList.Count; ++rewardCount)
				{
					_uibase_RewardList[rewardCount].OpenUI(true);
				}
			}

			public override void CloseUI(UIBaseObject nextSwitchingUIGroup = null)
			{
				base.CloseUI(nextSwitchingUIGroup);

				for (int rewardCount = 0; rewardCount < _uibase_RewardList.Count; ++rewardCount)
				{
					_uibase_RewardList[rewardCount].CloseUI();
				}
			}
		}
	}
}
