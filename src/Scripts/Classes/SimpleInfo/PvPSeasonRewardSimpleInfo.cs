/*
 * Shows a league's icons and up to four season-close rewards from a PvPSeasonRewardData.
 * OnInitialize wraps each reward slot in a ParentPortraitUI. OnSetSimpleInfo fills slot i from
 * reward order i in TableLeague, using the data's table id.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
	public class PvPSeasonRewardSimpleInfo : SimpleInfoBase
	{
		private UISprite _leagueIcon;
		private UISprite _leagueTierIcon;
		private UISprite _leagueNameIcon;
		private List<ParentPortraitUI> _rewardItemList = new List<ParentPortraitUI>();

		protected override void OnInitialize()
		{
			_leagueIcon = GetPart<UISprite>(Parts.LeagueIcon);
			_leagueTierIcon = GetPart<UISprite>(Parts.LeagueTierIcon);
			_leagueNameIcon = GetPart<UISprite>(Parts.LeagueNameIcon);

			// Relies on RewardItem01 to RewardItem04 being consecutive values (4 to 7), which
			// gives exactly four slots in order.
			for (Parts parts = Parts.RewardItem01; parts <= Parts.RewardItem04; parts++)
			{
				_rewardItemList.Add(new ParentPortraitUI(GetPart<GameObject>(parts)));
			}
		}

		protected override void OnSetSimpleInfo(DataStructBase data)
		{
			PvPSeasonRewardData rewardData = data as PvPSeasonRewardData;

			int tableId = rewardData._tableIndex;

			// Icon Set
			_leagueIcon.spriteName = TableLeague.GetIconName(tableId);
			_leagueTierIcon.spriteName = TableLeague.GetIconTierName(tableId);
			Util.ATLAS.ChangeImageTextAtlas(_leagueNameIcon, "Laubched_ImageText_PVP", TableLeague.GetImgLeagueText(tableId));

			// Rewardh Set
			for (int i = 0; i < _rewardItemList.Count; i++)
			{
				ItemType itemType = TableLeague.GetSeasonCloseRewardTypeByOrder(tableId, i);

				// Noting!!
				if (itemType == ItemType.None)	continue;

				int itemNo = TableLeague.GetSeasonCloseRewardNoByOrder(tableId, i);
				int itemCount = TableLeague.GetSeasonCloseRewardAmountByOrder(tableId, i);

				// Portraits are drawn on this row's layer and marked as not receivable.
				_rewardItemList[i].SetPortrait(itemType, itemNo, itemCount, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, this.gameObject.layer, true);
			}
		}

		private enum Parts
		{
			LeagueIcon = 1,
			LeagueTierIcon = 2,
			LeagueNameIcon = 3,
			RewardItem01 = 4,
			RewardItem02 = 5,
			RewardItem03 = 6,
			RewardItem04 = 7,
		}
	}
}
