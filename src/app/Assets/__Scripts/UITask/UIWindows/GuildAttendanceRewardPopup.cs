/*
 * Lists guild attendance rewards by reading each row of TableGuildAttendance into an
 * ArenaRewardData and showing the list with the arena reward row layout. OnInitialize fetches the
 * title label, so it must run before OpenPopup. Each open sets the title from the stored guild
 * level and rebuilds the list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
	public class GuildAttendanceRewardPopup : ListPopupBase {
		
		
		private UILabel _titleLabel;
		private List<ArenaRewardData> _rewardList = new List<ArenaRewardData>();

		public GuildAttendanceRewardPopup() { }
		
		
		public override void OnInitialize()
		{
			base.OnInitialize();

			SetSimpleInfoGap(73, 1);

			_titleLabel = GetPart<UILabel>(0);
		}
		
		
		public override void OpenPopup(bool isIndependent)
		{
			base.OpenPopup(isIndependent);

			_titleLabel.text = Util.Localize.GetLocalizeText("Title_GuildAttendanceDetail", GSingleton<StorageUser>.instance.guildData.guildLevel);
			SetPopup();
		}


		public override void Refresh()
		{
			base.Refresh();
		}
		
		
		private void SetPopup()
		{
			// The list is cleared first, so each open starts with an empty list and the rows are
			// not added twice.
			_rewardList.Clear();

			// Table rows are read one-based: with a table count of 3, i runs 0 to 2 and reads rows
			// 1, 2 and 3. The attendance count is stored in the rank field.
			for(int i = 0; i < TableGuildAttendance.GetTableCount(); ++i)
			{
				ArenaRewardData data = new ArenaRewardData();

				data.rank = TableGuildAttendance.GetAttendanceCount(i + 1);
				data.rewardType = TableGuildAttendance.GetRewardTypeList((i + 1));
				data.rewardAmount = TableGuildAttendance.GetRewardAmountList((i + 1));
				data.rewardNoList = TableGuildAttendance.GetRewardIncreaseList((i + 1));
				data.simpleInfoType = ArenaRewardData.SimpleInfoRewardType.GuildAttendeanceReward;

				_rewardList.Add(data);
			}

			SetDataListWithRefresh(ListPopupType.ChallengeArenaRewardSimpleInfo, _rewardList);
		}
	}

}
