/*
 * Shows four tabs of guild logs (activity, raid, experience, gold) held in StorageUser lists. A
 * tab click copies the matching stored list into _logList, records the tab in _logType, and sends
 * GET_ACTIVITY_LOG. The response prepends the received entries to that stored list and calls
 * SetPopup, which highlights the tab, refreshes the list and shows a no-data message when the list
 * is empty. _logType is shared between a request and its response, so a response is filed under
 * whichever tab was clicked last.
 */
using UnityEngine;
using System.Collections.Generic;
using creatures;

namespace Creatures
{
	public class GuildActivityLogListPopup : ListPopupBase
	{
		private enum Parts
		{
			ActivityLogButton = 0,
			RaidLogButton     = 1,
			ExpLogButton      = 2,
			GoldLogButton     = 3,
			NoData            = 4
		}

		[SerializeField] private UIButton _activityButton;
		[SerializeField] private UIButton _raidButton;
		[SerializeField] private UIButton _expButton;
		[SerializeField] private UIButton _goldButton;
		[SerializeField] private GameObject _activitySelect;
		[SerializeField] private GameObject _raidSelect;
		[SerializeField] private GameObject _expSelect;
		[SerializeField] private GameObject _goldSelect;
		[SerializeField] private GameObject _noData;
		[SerializeField] private UILabel _noDataCont;

		/// <summary>
		/// Defaults to the activity log and is set by each tab handler before a request.
		/// </summary>
		private LogRemainType _logType = LogRemainType.GuildLog;
		private List<GuildActivityLogData> _logList = new List<GuildActivityLogData>();

		public GuildActivityLogListPopup() { }
		
		public override void OnInitialize()
		{
			base.OnInitialize();		
			
			SetSimpleInfoGap(43, 1);

			_activityButton = GetPart<UIButton>(Parts.ActivityLogButton);
			EventDelegate.Add(_activityButton.onClick, GetActivityLog);
			// The first child of each tab button serves as its selected highlight. HideAllSelect
			// turns all four off before SetPopup lights one.
			_activitySelect = UI.GetUIChildList<GameObject>(_activityButton.gameObject)[0];

			_raidButton = GetPart<UIButton>(Parts.RaidLogButton);
			EventDelegate.Add(_raidButton.onClick, GetRaidLog);
			_raidSelect = UI.GetUIChildList<GameObject>(_raidButton.gameObject)[0];
			
			_expButton = GetPart<UIButton>(Parts.ExpLogButton);
			EventDelegate.Add(_expButton.onClick, GetExpLog);
			_expSelect = UI.GetUIChildList<GameObject>(_expButton.gameObject)[0];
			
			_goldButton = GetPart<UIButton>(Parts.GoldLogButton);
			EventDelegate.Add(_goldButton.onClick, GetGoldLog);
			_goldSelect = UI.GetUIChildList<GameObject>(_goldButton.gameObject)[0];

			_noData = GetPart<GameObject>(Parts.NoData);
			// The third UILabel under the no-data object holds its message text.
			_noDataCont = UI.GetUIChildList<UILabel>(_noData)[2];
		}
		
		
		public override void OpenPopup(bool isIndependent)
		{
			base.OpenPopup(isIndependent);			
		}
		
		
		/// <summary>
		/// Reopens the popup on each call, including after every server response. A type outside
		/// the four cases leaves every highlight hidden and the list unchanged.
		/// </summary>
		public void SetPopup(LogRemainType type)
		{
			OpenPopup(false);

			_noData.gameObject.SetActive(false);
			HideAllSelect();

			switch(type)
			{
			case LogRemainType.GuildLog:
				_activitySelect.SetActive(true);
				SetDataListWithRefresh(ListPopupType.GuildActivityLogSimpleInfo, GSingleton<StorageUser>.instance.guildActivityLogList);

				if(GSingleton<StorageUser>.instance.guildActivityLogList.Count <= 0)
				{
					_noData.gameObject.SetActive(true);
					_noDataCont.text = Localization.Get("NoList_CantLoadGuildActivityLog");
				}
				break;

			case LogRemainType.GuildRaidLog:
				_raidSelect.SetActive(true);
				SetDataListWithRefresh(ListPopupType.GuildActivityLogSimpleInfo, GSingleton<StorageUser>.instance.guildRaidLogList);
				
				if(GSingleton<StorageUser>.instance.guildRaidLogList.Count <= 0)
				{
					_noData.gameObject.SetActive(true);
					_noDataCont.text = Localization.Get("NoList_CantLoadGuildRaidLog");
				}
				break;
			
			case LogRemainType.GuildExpLog:
				_expSelect.SetActive(true);
				SetDataListWithRefresh(ListPopupType.GuildActivityLogSimpleInfo, GSingleton<StorageUser>.instance.guildExpLogList);
				
				if(GSingleton<StorageUser>.instance.guildExpLogList.Count <= 0)
				{
					_noData.gameObject.SetActive(true);
					_noDataCont.text = Localization.Get("NoList_CantLoadGuildExpLog");
				}
				break;
				
			case LogRemainType.GuildGoldLog:
				_goldSelect.SetActive(true);
				SetDataListWithRefresh(ListPopupType.GuildActivityLogSimpleInfo, GSingleton<StorageUser>.instance.guildGoldLogList);

				if(GSingleton<StorageUser>.instance.guildGoldLogList.Count <= 0)
				{
					_noData.gameObject.SetActive(true);
					_noDataCont.text = Localization.Get("NoList_CantLoadGuildGoldLog");
				}
				break;

			}
		}
		
		private void HideAllSelect()
		{
			_activitySelect.SetActive(false);
			_raidSelect.SetActive(false);
			_expSelect.SetActive(false);
			_goldSelect.SetActive(false);
		}

		private void GetActivityLog()
		{
			_logType = LogRemainType.GuildLog;
			
			_logList.Clear();
			_logList.AddRange(GSingleton<StorageUser>.instance.guildActivityLogList);
			
			GetGuildLogList();
		}

		private void GetRaidLog()
		{
			_logType = LogRemainType.GuildRaidLog;
			
			_logList.Clear();
			_logList.AddRange(GSingleton<StorageUser>.instance.guildRaidLogList);
			
			GetGuildLogList();
		}

		private void GetExpLog()
		{
			_logType = LogRemainType.GuildExpLog;

			_logList.Clear();
			_logList.AddRange(GSingleton<StorageUser>.instance.guildExpLogList);
			
			GetGuildLogList();
		}

		private void GetGoldLog()
		{
			_logType = LogRemainType.GuildGoldLog;

			_logList.Clear();
			_logList.AddRange(GSingleton<StorageUser>.instance.guildGoldLogList);
			
			GetGuildLogList();
		}

		private void GetGuildLogList()
		{
			Request request = new Request();
			request.log_remain_type = (int)_logType;

			// chat_id is 0 when nothing is cached. Otherwise it is the id of the front entry, the
			// position where responses insert, so the request carries the id at the head of the
			// cached log.
			if(_logList.Count <= 0)
			{
				request.chat_id = 0;
			}
			else
			{
				request.chat_id = _logList[0]._chatId;
			}
			
			SendGameServer(C2S_Command.GET_ACTIVITY_LOG, request, ResponseGuildLogList, false);
		}
		
		private void ResponseGuildLogList(Response msg)
		{
			// Walks the received list backwards and inserts each entry at index 0, which keeps the
			// received order at the head. For example, received [x, y, z] on top of stored [o]
			// yields [x, y, z, o].
			for(int i = msg.guild_log_list.Count - 1; i >= 0; --i)
			{
				ChatData chatData = new ChatData(msg.guild_log_list[i], true);
				GuildActivityLogData guildActivityLogData = new GuildActivityLogData(chatData.chatId, chatData.parsingMessage, chatData.writeTime);

				switch(_logType)
				{
				case LogRemainType.GuildLog:
					GSingleton<StorageUser>.instance.guildActivityLogList.Insert(0, guildActivityLogData);
					break;

				case LogRemainType.GuildRaidLog:
					GSingleton<StorageUser>.instance.guildRaidLogList.Insert(0, guildActivityLogData);
					break;

				case LogRemainType.GuildExpLog:
					GSingleton<StorageUser>.instance.guildExpLogList.Insert(0, guildActivityLogData);
					break;

				case LogRemainType.GuildGoldLog:
					GSingleton<StorageUser>.instance.guildGoldLogList.Insert(0, guildActivityLogData);
					break;
				}
			}
			
			// Stops any scroll momentum before SetPopup rebuilds the list.
			scrollView.currentMomentum = Vector3.zero;
			
			// _logList is only needed to pick chat_id, so it is emptied once the reply is stored.
			_logList.Clear();
			
			SetPopup(_logType);
		}
	}
}
