/*
 * Parses one guild experience row from four columns, in order: row number, goods kind as
 * GuildExpFunction, base goods value and base experience gained.
 */
namespace Creatures
{
	public class TableGuildExpData
	{
		protected int _no;

		protected GuildExpFunction _guildExpGoods;

		protected int _basicGoodsValue;

		protected int _basicExpAcquire;


		public TableGuildExpData(string[] splitData)
		{
			_no = System.Convert.ToInt32(splitData[0]);
			// The cast does not check that the integer names a defined GuildExpFunction member.
			_guildExpGoods = (GuildExpFunction)System.Convert.ToInt32(splitData[1]);
			_basicGoodsValue = System.Convert.ToInt32(splitData[2]);
			_basicExpAcquire = System.Convert.ToInt32(splitData[3]);
		}

		public int no{ get{ return _no; } }

		public GuildExpFunction guildExpGoods{ get{ return _guildExpGoods; } }

		public int basicGoodsValue{ get{ return _basicGoodsValue; } }

		public int basicExpAcquire{ get{ return _basicExpAcquire; } }

	}
}
