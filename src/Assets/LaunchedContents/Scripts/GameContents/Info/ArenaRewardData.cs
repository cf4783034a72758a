/*
 * Holds one reward row for a ranking or guild-attendance display: a rank value, how that value is
 * to be read (RakingType plus the simple-info kind), and three parallel lists where the same index
 * in rewardType, rewardNoList and rewardAmount describes one reward item.
 */
namespace Creatures
{
	using System.Collections.Generic;

	public class ArenaRewardData : DataStructBase
	{
		public enum SimpleInfoRewardType { ArenaReward = 0, GuildAttendeanceReward }


		private SimpleInfoRewardType 	_simpleInfoType;

		private int					_rank;
		private RakingType			_type;

		/// <summary>
		/// These three lists are read together by index. ChallengeArenaRewardSimpleInfo reads
		/// indices 0 to 3, so each list needs at least four entries, with ItemType.None marking an
		/// empty slot.
		/// </summary>
		private List<ItemType>	_rewardType = new List<ItemType>();
		private List<int>		_rewardNoList = new List<int>();
		private List<int>		_rewardAmount = new List<int>();
		

		
		public SimpleInfoRewardType simpleInfoType{ get{ return this._simpleInfoType; } set{ this._simpleInfoType = value; } }
		public	int			rank			{ get{ return this._rank; }				set{ this._rank = value; } }
		public	RakingType	type			{ get{ return this._type; }				set{ this._type = value; } }
		public	List<ItemType>	rewardType	{ get{ return this._rewardType; }		set{ this._rewardType = value; } }
		public	List<int>	rewardNoList	{ get{ return this._rewardNoList; }		set{ this._rewardNoList = value; } }
		public	List<int>	rewardAmount	{ get{ return this._rewardAmount; }		set{ this._rewardAmount = value; } }
		
		public ArenaRewardData()
		{
			// With type None and the default ArenaReward kind, a row left unfilled falls through
			// to the display's plain-number branch and shows -1.
			this._rank = -1;
			this._type = RakingType.None;
			this._rewardType.Clear();
			this._rewardNoList.Clear();
			this._rewardAmount.Clear();
		}
	}
}
