/*
 * Wraps a server RaidInfo response as the client's record of one raid. Most properties read or
 * write straight through to the held RaidInfo. Region, dungeon, area, type, BP cost, key creature
 * and reward creature are looked up in static tables keyed by the raid table ID. The constructor
 * copies the boss ID, user count, donor names and level-down count into fields, so reassigning
 * those properties leaves RaidInfo unchanged. It also turns the server's remaining seconds into a
 * local end time.
 */
using System.Collections.Generic;
using System;
using static Util;

namespace Creatures
{
	public class RaidData : DataStructBase
	{
		public creatures.Response.RaidInfo _raidInfo;

		DateTime _endTime;  // remain_time을 서버에서 받은 후, 현재 클라이언트의 (로컬) 타임에 더해줘서 만들어준다
		int _creatureTableID = -1;

		public int _tryingUserCount = -1;

		List<string> _supportNameList = new List<string>();

		int _remainLevelDownCount = -1;

		public RaidData (creatures.Response.RaidInfo raidinfo)
		{
			_raidInfo = raidinfo;
			_creatureTableID = raidinfo.boss_data_id;
			// Depends on the local clock at construction time. For example, a remain_time of 3600
			// gives an end time one hour after this object was created.
			_endTime = DateTime.Now.AddSeconds (raidinfo.remain_time);

			_tryingUserCount = raidinfo.trying_raid_user_count;

			// The field holds the response's list object itself, so later Clear or AddRange calls
			// through supportNameList also change what RaidInfo holds.
			_supportNameList = raidinfo.donator_nickname;
			_remainLevelDownCount = raidinfo.remain_level_down_count;
		}

		// raidTableID으로 파생된 정보들
		public int regionTableIndex
		{
			// Start of a lookup chain: raid table ID to region, region to starting dungeon, and
			// dungeon to area.
			get { return TableRaidList.GetRaidRegionNo(raidTableID); }
		}

		public int dungeonTableIndex
		{
			get { return TableRegion.GetStartDungeonNo(regionTableIndex); }
		}

		public int areaTableIndex
		{
			// Order index 0 picks the first area of the starting dungeon.
			get { return TableDungeon.GetAreaNoByOrder (dungeonTableIndex, 0); }
		}

		public long id
		{
			get { return _raidInfo.raid_id; }
		}

		public int raidTableID
		{
			get { return _raidInfo.raid_data_id; }
		}

		public int creatureTableID
		{
			get { return _creatureTableID; }
		}

		public RaidType type
		{
			get { return TableRaidList.GetType(raidTableID); }
		}

		public int creatureLevel
		{
			get { return _raidInfo.boss_level; }
		}

		public string creatureName
		{
			get { return Util.GameContents.GetCreatureGradeColorName(_creatureTableID); }
		}

		public int donatedCount
		{
			get { return _raidInfo.donation_count; }
			set { _raidInfo.donation_count = value;	}
		}

		public int bossCurrentHP
		{
			get { return _raidInfo.boss_hp; }
			set { _raidInfo.boss_hp = value; }
		}

		public int costBP
		{
			get { return TableRaidList.GetRequireBp(raidTableID); }
		}

		public int historySize
		{
			get { return _raidInfo.history_size; }
			set { _raidInfo.history_size = value; }
		}

		public long limitedRemainTime
		{
			get { return _raidInfo.limited_remain_time; }
		}

		public DateTime endTime
		{
			get { return _endTime; }
			set { _endTime = value; }
		}

		public int raidPoint
		{
			get { return _raidInfo.raid_point; }
			set { _raidInfo.raid_point = value; }
		}

		public creatures.Response.RaidInfo.RaidState state
		{
			get { return _raidInfo.state; }
			set { _raidInfo.state = value; }
		}


		public int keyCreatureTableID
		{
			get { return TableRaidList.GetKeyCreatureNo(raidTableID); }
		}

		public int rewardCreatureNo
		{
			get{ return TableRaidList.GetPointExchangeCreatureNo(raidTableID); }
		}
													
		public List<string> supportNameList
		{
			get { return _supportNameList; }
			set { _supportNameList = value; }
		}

		public int remainLevelDownCount
		{
			get { return _remainLevelDownCount; }
			set { _remainLevelDownCount = value; }
		}

	}
}
