/*
 * Converts one guild level row of seven tab-separated fields into typed values, reading columns 1
 * and 3 as 64-bit integers and the rest as 32-bit integers.
 */
namespace Creatures
{
	public class TableGuildLevelData
	{
		protected int _no;

		protected long _needLevelUpEXp;

		protected int _memberMaxCount;

		protected long _valutCapacity;

		protected int _guildShopOpen;

		protected int _guildAbilityChangeGold;

		protected int _raidDownUseable;


		public TableGuildLevelData(string[] splitData)
		{
			_no = System.Convert.ToInt32(splitData[0]);
			// ToInt64 accepts a value such as 3,000,000,000, which Convert.ToInt32 in the int
			// columns would reject with OverflowException.
			_needLevelUpEXp = System.Convert.ToInt64(splitData[1]);
			_memberMaxCount = System.Convert.ToInt32(splitData[2]);
			_valutCapacity = System.Convert.ToInt64(splitData[3]);
			_guildShopOpen = System.Convert.ToInt32(splitData[4]);
			_guildAbilityChangeGold = System.Convert.ToInt32(splitData[5]);
			_raidDownUseable = System.Convert.ToInt32(splitData[6]);
		}

		public int no{ get{ return _no; } }

		public long needLevelUpEXp{ get{ return _needLevelUpEXp; } }

		public int memberMaxCount{ get{ return _memberMaxCount; } }

		public long valutCapacity{ get{ return _valutCapacity; } }

		public int guildShopOpen{ get{ return _guildShopOpen; } }

		public int guildAbilityChangeGold{ get{ return _guildAbilityChangeGold; } }

		public int raidDownUseable{ get{ return _raidDownUseable; } }

	}
}
