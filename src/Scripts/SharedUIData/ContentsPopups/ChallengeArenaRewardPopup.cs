/*
 * Shows challenge arena rewards in three tabs: a fixed challenge reward panel, a ranking reward
 * list built from the challenge reward table, and the current weekday's wave rewards with their
 * claim state. OpenPopup(type, ...) stores the wanted tab, and the base open then dispatches to
 * the matching tab handler. That handler also highlights the tab sprite using the enum value. The
 * two list tabs share the inherited list view and differ in row gap, tip text and row data type.
 * The challenge tab hides the list and tip and shows ChallengeRewardGroupUI, while opening the
 * wave tab also recomputes the reward new mark.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
	public class ChallengeArenaRewardPopup : ListPopupBase
	{
		/// <summary>
		/// Row gaps passed to SetSimpleInfoGap by the ranking and wave tabs; the challenge tab sets
		/// none.
		/// </summary>
		public enum REWARDTYPE_GAP
		{
			RANKING_GAP = 72,
			WAVE_GAP = 76,
		}
		
		private enum Parts
		{
			Btn_ChallengeReward = 1,
			Btn_RankingReward,
			Btn_WaveReward,
			ChallengeRewardUIGroup,
			TipLabel,
		}
		/// <summary>
		/// Values double as indexes into _sprEnableBtnList, whose entries OnInitialize adds in the
		/// same order.
		/// </summary>
		public enum ARENA_REWARDTYPE
		{
			CHALLENGE,
			RANKING,
			WAVE,
		}

		private UIButton _btnChallengeReward;
		private UIButton _btnRankingReward;
		private UIButton _btnWaveReward;
		
		private ChallengeRewardGroupUI _ChallengeRewardGroupUI;
		
		private List<UISprite> _sprEnableBtnList = new List<UISprite>();
		
		private UILabel _tipLabel;
		
		private ARENA_REWARDTYPE _rewardType;

		private List<ArenaRewardData> _arenaRewardList = new List<ArenaRewardData>();
		
		private List<PurchaseEventRewardSimpleData> _arenaWaveRewardList = new List<PurchaseEventRewardSimpleData>();
		
		public override void OnInitialize()
		{
			base.OnInitialize();

			_btnChallengeReward = GetPart<UIButton>((int)Parts.Btn_ChallengeReward);
			EventDelegate.Add(_btnChallengeReward.onClick, OnClick_OpenChallengeReward);
			// The first sprite child of each tab button is the one SetTabSpriteState toggles.
			_sprEnableBtnList.Add(UI.GetUIChildList<UISprite>(_btnChallengeReward.gameObject)[0]);

			_btnRankingReward = GetPart<UIButton>((int)Parts.Btn_RankingReward);
			EventDelegate.Add(_btnRankingReward.onClick, OnClick_OpenRankingReward);
			_sprEnableBtnList.Add(UI.GetUIChildList<UISprite>(_btnRankingReward.gameObject)[0]);
			
			_btnWaveReward = GetPart<UIButton>((int)Parts.Btn_WaveReward);
			EventDelegate.Add(_btnWaveReward.onClick, OnClick_OpenWaveReward);
			_sprEnableBtnList.Add(UI.GetUIChildList<UISprite>(_btnWaveReward.gameObject)[0]);
			
			// The group UI component is added at runtime onto the ChallengeRewardUIGroup object.
			_ChallengeRewardGroupUI = GetPart<GameObject>((int)Parts.ChallengeRewardUIGroup).AddComponent<ChallengeRewardGroupUI>();

			_tipLabel = GetPart<UILabel>((int)Parts.TipLabel);
		}
		
		/// <summary>
		/// Stores the tab before the base open so that the override below opens it directly.
		/// </summary>
		public void OpenPopup(ARENA_REWARDTYPE type, bool isIndependent)
		{
			_rewardType = type;
			OpenPopup(isIndependent);
		}

		public override void OpenPopup(bool isIndependent)
		{
			base.OpenPopup(isIndependent);
			
			switch(_rewardType)
			{
			case ARENA_REWARDTYPE.CHALLENGE:
				OnClick_OpenChallengeReward();
				break;
			case ARENA_REWARDTYPE.RANKING:
				OnClick_OpenRankingReward();
				break;
			case ARENA_REWARDTYPE.WAVE:
				OnClick_OpenWaveReward();
				break;
			}
		}
		
		private void OnClick_OpenChallengeReward()
		{
			_rewardType = ARENA_REWARDTYPE.CHALLENGE;
			Util.NGUI.SetTabSpriteState(ref _sprEnableBtnList, (int)_rewardType);
			
			if (scrollView != null)
			{
				scrollView.ResetPosition();	
			}
			
			_ChallengeRewardGroupUI.OpenUI(true);
			_tipLabel.gameObject.SetActive(false);
			_simpleViewParent.SetActive(false);
		}

		private void OnClick_OpenRankingReward()
		{
			_rewardType = ARENA_REWARDTYPE.RANKING;
			Util.NGUI.SetTabSpriteState(ref _sprEnableBtnList, (int)_rewardType);
			SetSimpleInfoGap( (int)REWARDTYPE_GAP.RANKING_GAP, 1 );

			if (scrollView != null)
			{
				scrollView.ResetPosition();	
			}
			_ChallengeRewardGroupUI.CloseUI();
			_tipLabel.gameObject.SetActive(true);
			_tipLabel.text = Localization.Get("Cont_ArenaRankRewardInfoLabel");
			_simpleViewParent.SetActive(true);
			
			_arenaRewardList.Clear();
			// Rows are read by reward id. Ids count up from 507100001 to 507100006, then continue
			// from 507200001, for as many rows as the table reports.
			int arenaRankValue = 507100001;
			for(int i=0; i < TableChallengeReward.GetTableCount();++i )
			{
				ArenaRewardData setData = new ArenaRewardData();
				setData.rank = TableChallengeReward.GetArenaRankValue(arenaRankValue);
				setData.type = TableChallengeReward.GetArenaRankType(arenaRankValue);
				setData.rewardType = TableChallengeReward.GetChallengeArenaRewardTypeList(arenaRankValue);
				setData.rewardNoList = TableChallengeReward.GetChallengeArenaRewardNoList(arenaRankValue);
				setData.rewardAmount = TableChallengeReward.GetChallengeArenaRewardAmountList(arenaRankValue);
				_arenaRewardList.Add(setData);
				
				if(arenaRankValue == 507100006)
				{
					arenaRankValue = 507200001;
				}
				else
				{
					arenaRankValue++;
				}
			}
			
			SetDataListWithRefresh<ArenaRewardData>(ListPopupType.ChallengeArenaRewardSimpleInfo, _arenaRewardList);
		}

		private void OnClick_OpenWaveReward()
		{
			_rewardType = ARENA_REWARDTYPE.WAVE;
			Util.NGUI.SetTabSpriteState(ref _sprEnableBtnList, (int)_rewardType);
			SetSimpleInfoGap( (int)REWARDTYPE_GAP.WAVE_GAP, 1 );

			if (scrollView != null)
			{
				scrollView.ResetPosition();	
			}
			_ChallengeRewardGroupUI.CloseUI();
			_tipLabel.gameObject.SetActive(true);
			_tipLabel.text = Localization.Get("Cont_ArenaWaveRewardInfoLabel");
			_simpleViewParent.SetActive(true);
			_arenaWaveRewardList.Clear();

			// The new mark is cleared first and is switched back on below only if some row is
			// reached but unclaimed.
			GSingleton<NewMarkInfo>.instance.SetActiveNewMark( NM_CATEGORY.CARENA_REWARD, false );

			int arenaWaveCount = GSingleton<StorageUser>.instance.arenaWaveCount;
			Dictionary<int, TableChallengeWaveRewardData> tmp = TableChallengeWaveReward.GetSheet();
			foreach (KeyValuePair<int, TableChallengeWaveRewardData> item in tmp)
			{
				// Only rows whose weekday equals arenaDayOfWeek plus one are listed.
				if (item.Value.weekday == GSingleton<StorageUser>.instance.arenaDayOfWeek + 1 )
				{
					// A row is still claimable while its number is absent from
					// arenaRewardIndexList.
					bool isEnableReIss = !(GSingleton<StorageUser>.instance.arenaRewardIndexList.Contains(item.Value.no));
					List<creatures.Response.PurchaseEventReward> pers = new List<creatures.Response.PurchaseEventReward>();
					for( int i = 0; i < item.Value.challengeArenaRewardTypeList.Count; ++i )
					{
						// Reward slots typed None are skipped, so pers can hold fewer entries than
						// the table's reward columns.
						if( (int)item.Value.challengeArenaRewardTypeList[i] == (int)ItemType.None )
							continue;
						
						creatures.Response.PurchaseEventReward rewardTemp = new creatures.Response.PurchaseEventReward();
						rewardTemp.item_value = item.Value.challengeArenaRewardNoList[i];
						rewardTemp.item_type = (int)item.Value.challengeArenaRewardTypeList[i];
						rewardTemp.item_sub_value = item.Value.challengeArenaRewardAmountList[i];
						pers.Add(rewardTemp);
					}
					
					PurchaseEventRewardSimpleData temp = new PurchaseEventRewardSimpleData(  NM_CATEGORY.CARENA_REWARD,
					                                                                       item.Value.no, 
					                                                                       item.Value.arenaRankValue,
					                                                                       item.Value.waveRewardDescription,
					                                                                       isEnableReIss,
					                                                                       pers);
					
					_arenaWaveRewardList.Add(temp);

					// A row counts as reached when its arenaRankValue is at most the player's wave
					// count; e.g. a value of 10 with 12 waves.
					if( item.Value.arenaRankValue <= arenaWaveCount && isEnableReIss )
					{
						GSingleton<NewMarkInfo>.instance.SetActiveNewMark( NM_CATEGORY.CARENA_REWARD, true );
					}
				}
			}
			
			SetDataListWithRefresh<PurchaseEventRewardSimpleData>(ListPopupType.PurchaseEventRewardSimpleInfo, _arenaWaveRewardList);
		}
	}
}
