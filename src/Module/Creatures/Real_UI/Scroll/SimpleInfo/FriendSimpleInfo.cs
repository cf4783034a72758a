/*
 * Holds one friend's profile, online state and rental timing. It is filled from a server
 * FriendInfo response by either non-default constructor, and the client-to-server command is
 * recorded separately through SetNetType.
 */
using UnityEngine;
using System;

namespace Creatures
{
	public class FriendSimpleData : DataStructBase
	{
		/// <summary>
		/// Starts true, and SetFriend leaves it as is.
		/// </summary>
		public bool isUser = true;
		public ulong facebookID;
		public int userID;
		public string nickName;
		public string guildName;
		public int guildImage;
		public int userRank;
		public int ladderScore;

		public int leaderCreatureTableID;

		public System.DateTime hireTime;
		public int rentalTime;

		public bool isLogOn;
		public bool isBotPlayer;
		public long lastLogOutTime;
		public long presentTime;
		public bool isCheckSendValue;
		public creatures.C2S_Command cs_net_type;

		public FriendSimpleData()
		{
		}
		/// <summary>
		/// Marks the entry as a non-bot player.
		/// </summary>
		public FriendSimpleData(creatures.Response.FriendInfo info)
		{
			SetFriend(info, false);
		}
		public FriendSimpleData(creatures.Response.FriendInfo info, bool isBot)
		{
			SetFriend(info, isBot);
		}

		public void SetNetType(creatures.C2S_Command _type)
		{
			cs_net_type = _type;
		}

		void SetFriend(creatures.Response.FriendInfo info, bool isBot)
		{
			isBotPlayer = isBot;
			userID = info.user_id;
			nickName = info.nickname;
			userRank = info.rank;
			leaderCreatureTableID = info.leader_creature_data_id;
			rentalTime = (int)info.rent_time;
			// Reads rent_time as milliseconds after the local clock at construction. For example,
			// 60000 gives a hireTime one minute from now. rentalTime keeps the raw value cast to
			// int.
			hireTime = System.DateTime.Now.AddMilliseconds(info.rent_time);
			isLogOn = info.is_online;
			lastLogOutTime = info.last_logout_time;
			presentTime = info.present_time;
			guildName = info.guild_name;
			guildImage = info.guild_mark;
		}
	}
}
