/*
 * Shows the player's duel history as one of four tabs beside the PVP and league views. Opening the
 * view requests the records from the game server, wraps each one in a BattleRecordData and hands
 * the list to the base class for display as BattleRecordSimpleInfo rows.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
	public class BattleRecordListViewer : ListViewerBase
	{
		public override void OnInitialize()
		{
			base.OnInitialize();
			SetSimpleInfoGap(93, 1);
		}
		
		public override void OpenView()
		{
			base.OpenView();
			RequestDuelRecord();
			
			_contentsFrame.OpenTabFrame(3, "Tab_PVP", "Tab_MyLeague", "Tab_TOP", "Tab_Record");
			// The first three tabs open their own views; the fourth, Tab_Record, gets null because
			// it is this view.
			_contentsFrame.SetTabdelegate(
				GetView(ViewNo.PVP).OpenView,
				GetView(ViewNo.LeagueMyListViewer).OpenView,
				GetView(ViewNo.LeagueTopListViewer).OpenView,
				null);
		}

		private void RequestDuelRecord()
		{
			creatures.Request msg = new creatures.Request();
			msg.serial = 1;
			SendGameServer(creatures.C2S_Command.GET_DUEL_RECORD, msg, ResponseGetDuelRecord);
		}
		
		private void ResponseGetDuelRecord(creatures.Response msg)
		{
			if(msg == null)
				return;
			
			// Records keep the order in which the server sends them.
			List<BattleRecordData> recordList = new List<BattleRecordData>();
			foreach (creatures.Response.DuelRecord record in msg.duel_records)
			{
				BattleRecordData resultRecord = new BattleRecordData(record);
				recordList.Add(resultRecord);
			}
			
			SetDataListWithRefresh<BattleRecordData>(ResponsePacketType.BattleRecordSimpleInfo, recordList);
		}

		private void ResponseShareReplay(creatures.Response msg)
		{
		}
	}

	/// <summary>
	/// Copies one server duel record into the fields the list rows read.
	/// </summary>
	public class BattleRecordData : DataStructBase
	{
		public long						duelID;
		public int						leagueDataID;
		public string					enemyNickName;
		public int						leaderDataID;
		public creatures.Response.DuelRecord.Result	resultType;
		public int						rewardLadderScore;
		public long						date;

		public BattleRecordData(creatures.Response.DuelRecord record)
		{
			duelID			= record.duel_id;
			leagueDataID	= record.league;
			enemyNickName	= record.nickname;
			leaderDataID	= record.leader_data_id;
			resultType		= record.victory_of_defeat;
			rewardLadderScore	= record.reward_ladder_score;
			date			= record.date;
		}
	}
}
