/*
 * Holds one donation row: Convert.ToInt32 reads column 0 as the row number and column 1 as the
 * gold amount.
 */
namespace Creatures
{
	public class TableGuildDonateData
	{
		protected int _no;

		protected int _donateGolds;


		public TableGuildDonateData(string[] splitData)
		{
			_no = System.Convert.ToInt32(splitData[0]);
			_donateGolds = System.Convert.ToInt32(splitData[1]);
		}

		public int no{ get{ return _no; } }

		public int donateGolds{ get{ return _donateGolds; } }

	}
}
