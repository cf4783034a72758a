/*
 * Holds one parsed row of the guild authority table: a member level and ten integer settings, one
 * per guild action, read from twelve tab-separated fields in fixed column order.
 */
using UnityEngine;
using System;

namespace Creatures {
	public class TableGuildAuthorityData
	{
		protected int				_no;
		protected GuildMemberLevel	_memberLevel;
		protected int				_memberManage;
		protected int				_memberGiveMaster;
		protected int				_memberEntrust;
		protected int				_memberKicking;
		protected int				_requestListManage;
		protected int				_makeNotice;
		protected int				_guildDisband;
		protected int				_guildSetting;
		protected int				_guildAbilityUp;
		protected int				_guildRaidLevelDown;


		/// <summary>
		/// Fields 0 to 11 are read by position with Convert.ToInt32, so a row with fewer than 12
		/// fields throws IndexOutOfRangeException and a non-numeric cell throws FormatException.
		/// </summary>
		public TableGuildAuthorityData(string[] splitData)
		{

			_no = System.Convert.ToInt32(splitData[0]);
			// The cast accepts any integer, including one with no matching GuildMemberLevel
			// member.
			_memberLevel = (GuildMemberLevel)System.Convert.ToInt32(splitData[1]);
			// Each setting is kept as the raw integer from its column; nothing here maps it to a
			// flag or checks its range.
			_memberManage = System.Convert.ToInt32(splitData[2]);
			_memberGiveMaster = System.Convert.ToInt32(splitData[3]);
			_memberEntrust = System.Convert.ToInt32(splitData[4]);
			_memberKicking = System.Convert.ToInt32(splitData[5]);
			_requestListManage = System.Convert.ToInt32(splitData[6]);
			_makeNotice = System.Convert.ToInt32(splitData[7]);
			_guildDisband = System.Convert.ToInt32(splitData[8]);
			_guildSetting = System.Convert.ToInt32(splitData[9]);
			_guildAbilityUp = System.Convert.ToInt32(splitData[10]);
			_guildRaidLevelDown = System.Convert.ToInt32(splitData[11]);
		}

		public int no { get{return _no;} }
		public GuildMemberLevel memberLevel { get{return _memberLevel;} }
		public int memberManage { get{return _memberManage;} }
		public int memberGiveMaster { get{return _memberGiveMaster;} }
		public int memberEntrust { get{return _memberEntrust;} }
		public int memberKicking { get{return _memberKicking;} }
		public int requestListManage { get{return _requestListManage;} }
		public int makeNotice { get{return _makeNotice;} }
		public int guildDisband { get{return _guildDisband;} }
		public int guildSetting { get{return _guildSetting;} }
		public int guildAbilityUp { get{return _guildAbilityUp;} }
		public int guildRaidLevelDown { get{return _guildRaidLevelDown;} }
	}
}
