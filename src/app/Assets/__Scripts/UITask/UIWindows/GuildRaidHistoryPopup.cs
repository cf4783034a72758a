/*
 * Shows one page of a guild raid's record: the boss name and HP, and a list with one row per
 * member, fetched from the game server. SetPopup stores the original raid data and requests one
 * history index. The response builds a RaidData, sets the boss labels and the paging buttons, and
 * fills the list. The prev and next buttons change _currentHistoryNumber and request that page
 * again. OpenPopup resets the page to 0 and shows either the boss widgets or the no-data object,
 * depending on whether the raid view has a current raid.
 */
using UnityEngine;
using creatures;
using System.Collections.Generic;

namespace Creatures
{
	public class GuildRaidHistoryPopup : ListPopupBase
	{
		/// <summary>
		/// These values are the part indices passed to GetPart in OnInitialize; 0, 1 and 7 are not
		/// looked up in this class.
		/// </summary>
		private enum Parts
		{
			RaidCreatureName = 2,
			RaidHpGage = 3,
			RaidHp = 4,

			PrevButton = 5,
			NextButton = 6,

			NoData = 8
		}

		[SerializeField] private UILabel _raidCreatureName;
		[SerializeField] private UISlider _raidHpGage;
		[SerializeField] private UILabel _raidHp;

		[SerializeField] private UIButton _prevButton;
		[SerializeField] private UIButton _nextButton;

		[SerializeField] private GameObject _noData;

		/// <summary>
		/// Gives historySize for every page and endTime for page 0, which are copied onto each
		/// RaidData built from a record response.
		/// </summary>
		RaidData _originRaidData;
		RaidData _currentRaidData;
		/// <summary>
		/// Page 0 is the first page opened; prev raises the number to go further back, and next
		/// lowers it toward 0.
		/// </summary>
		int _currentHistoryNumber;

		bool _isTimer;

		public GuildRaidHistoryPopup() { }


		public override void OnInitialize()
		{
			base.OnInitialize();
			SetSimpleInfoGap(82, 1);

			_raidCreatureName = GetPart<UILabel>(Parts.RaidCreatureName);
			_raidHpGage = GetPart<UISlider>(Parts.RaidHpGage);
			_raidHp = GetPart<UILabel>(Parts.RaidHp);

			_prevButton = GetPart<UIButton>(Parts.PrevButton);
			EventDelegate.Add(_prevButton.onClick, OpenPrevPage);

			_nextButton = GetPart<UIButton>(Parts.NextButton);
			EventDelegate.Add(_nextButton.onClick, OpenNextPage);

			_noData = GetPart<GameObject>(Parts.NoData);
		}

		public override void OpenPopup(bool isIndependent = true)
		{
			base.OpenPopup(isIndependent);
			_currentHistoryNumber = 0;

			RaidView raidView = (RaidView)ContentsViewBase.GetView(ViewNo.GuildRaidView);

			// With no raid view or no current raid, the boss name, gauge and HP are hidden and the
			// no-data object is shown.
			if(raidView == null || raidView.curRaidData == null)
			{
				_raidCreatureName.gameObject.SetActive(false);
				_raidHpGage.gameObject.SetActive(false);
				_raidHp.gameObject.SetActive(false);
				_noData.SetActive(true);
			}
			else
			{
				_raidCreatureName.gameObject.SetActive(true);
				_raidHpGage.gameObject.SetActive(true);
				_raidHp.gameObject.SetActive(true);
				_noData.SetActive(false);
			}
		}

		public void SetPopup(long raidId, RaidData originRaidData, int historyIndex)
		{
			_originRaidData = originRaidData;
			RequestRecordList(raidId, historyIndex);
		}

		private void RequestRecordList(long raidId, int historyIndex)
		{
			Request request = new Request();
			request.raid_id = raidId;
			request.raid_history_index = historyIndex;
			
			SendGameServer(C2S_Command.GET_RAID_RECORD, request, ResponseGetRaidRecord, false);
		}

		private void ResponseGetRaidRecord(Response msg)
		{
			List<GuildRaidHistoryData> guildHistoryList = new List<GuildRaidHistoryData>();

			RaidData raidData = new RaidData(msg.raid_record);
			SetRaidInfo(raidData);

			// Each member in the record becomes one list row, in the order the response gives
			// them.
			foreach(Response.RaidMemberInfo member in msg.raid_record.members)
			{
				GuildRaidHistoryData data = new GuildRaidHistoryData(member);
				guildHistoryList.Add(data);
			}

			SetDataListWithRefresh(ListPopupType.GuildRaidHistorySimpleInfo, guildHistoryList);
			SetSimpleInfoFunc(RequestUserInfo);
		}

		private void SetRaidInfo(RaidData data)
		{
			_currentRaidData = data;
			_currentRaidData.historySize = _originRaidData.historySize;

			string name = Util.GameContents.GetCreatureGradeColorName(data.creatureTableID);
			_raidCreatureName.text = string.Format("[f5d526]LV.{0} {1}", data.creatureLevel, name);


			int maxHp = TableCreature.GetCreatureHP(data.creatureTableID, data.creatureLevel);
			_raidHp.text = Util.Text.StringFormat(data.bossCurrentHP.ToString(), " / ", maxHp.ToString());

			// The gauge is the share of HP left: 2500 of 10000 gives 0.25.
			_raidHpGage.value = (float)data.bossCurrentHP / (float)maxHp;
			
			string atlas = TableCreature.GetIllustAtlasName(data.creatureTableID);
			string illust = TableCreature.GetIllustName(data.creatureTableID);

			if(_currentHistoryNumber == 0)
			{
				_currentRaidData.endTime = _originRaidData.endTime;
			}

			// With a historySize of 3, pages are 0 to 2: prev is off at page 2 and next is off at
			// page 0, matching the bounds checked in OpenPrevPage and OpenNextPage.
			if(_currentHistoryNumber < _currentRaidData.historySize - 1)
			{
				_prevButton.isEnabled = true;
			}
			else
			{
				_prevButton.isEnabled = false;
			}

			if(_currentHistoryNumber > 0)
			{
				_nextButton.isEnabled = true;
			}
			else
			{
				_nextButton.isEnabled = false;
			}
		}


		private void OpenNextPage()
		{
			// Next moves one page toward 0 and does nothing when already at page 0.
			if(_currentHistoryNumber - 1 >= 0)
			{
				--_currentHistoryNumber;
				RequestRecordList(_currentRaidData.id, _currentHistoryNumber);
			}
		}

		private void OpenPrevPage()
		{
			// Prev moves one page back and stops at historySize - 1, the last page.
			if(_currentHistoryNumber + 1 <= _currentRaidData.historySize - 1)
			{
				++_currentHistoryNumber;
				RequestRecordList(_currentRaidData.id, _currentHistoryNumber);
			}
		}
	}
}
