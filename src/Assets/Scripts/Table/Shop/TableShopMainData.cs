/*
 * Parses one row of the shop category table: a number, a category enum, description text, and up
 * to twenty product numbers from columns 3 to 22. Only the description can change later, through
 * ChangeLocalizeData.
 */
namespace Creatures
{
	using System.Collections.Generic;
	using System;

	public class TableShopMainData
	{		
		protected int _no;
		protected ShopCategory _shopName;
		protected string _shopDescription;
		/// <summary>
		/// Created empty for each entry and filled only by the constructor. It holds product
		/// numbers in column order with empty slots removed.
		/// </summary>
		protected List<int> _productNoList = new List<int>();
		
		public TableShopMainData(string[] splitData)
		{
			_no = Convert.ToInt32(splitData[0]);
			// The category number is cast to ShopCategory without a range check.
			_shopName = (ShopCategory)Convert.ToInt32(splitData[1]);
			_shopDescription = splitData[2];
			
			// Only the exact text "-1" marks an empty slot and is skipped, so the list closes up
			// gaps. For example, columns 3 to 5 reading "1001", "-1", "1003" give [1001, 1003],
			// and position 1 is 1003.
			if(splitData[3] != "-1")
				_productNoList.Add(Convert.ToInt32(splitData[3]));
			if(splitData[4] != "-1")
				_productNoList.Add(Convert.ToInt32(splitData[4]));
			if(splitData[5] != "-1")
				_productNoList.Add(Convert.ToInt32(splitData[5]));
			if(splitData[6] != "-1")
				_productNoList.Add(Convert.ToInt32(splitData[6]));
			if(splitData[7] != "-1")
				_productNoList.Add(Convert.ToInt32(splitData[7]));
			if(splitData[8] != "-1")
				_productNoList.Add(Convert.ToInt32(splitData[8]));
			if(splitData[9] != "-1")
				_productNoList.Add(Convert.ToInt32(splitData[9]));
			if(splitData[10] != "-1")
				_productNoList.Add(Convert.ToInt32(splitData[10]));
			if(splitData[11] != "-1")
				_productNoList.Add(Convert.ToInt32(splitData[11]));
			if(splitData[12] != "-1")
				_productNoList.Add(Convert.ToInt32(splitData[12]));
			if(splitData[13] != "-1")
				_productNoList.Add(Convert.ToInt32(splitData[13]));
			if(splitData[14] != "-1")
				_productNoList.Add(Convert.ToInt32(splitData[14]));
			if(splitData[15] != "-1")
				_productNoList.Add(Convert.ToInt32(splitData[15]));
			if(splitData[16] != "-1")
				_productNoList.Add(Convert.ToInt32(splitData[16]));
			if(splitData[17] != "-1")
				_productNoList.Add(Convert.ToInt32(splitData[17]));
			if(splitData[18] != "-1")
				_productNoList.Add(Convert.ToInt32(splitData[18]));
			if(splitData[19] != "-1")
				_productNoList.Add(Convert.ToInt32(splitData[19]));
			if(splitData[20] != "-1")
				_productNoList.Add(Convert.ToInt32(splitData[20]));
			if(splitData[21] != "-1")
				_productNoList.Add(Convert.ToInt32(splitData[21]));
			if(splitData[22] != "-1")
				_productNoList.Add(Convert.ToInt32(splitData[22]));			
		}		
		
		public int no { get { return _no; } }
		public ShopCategory shopName { get { return _shopName; } }
		public string shopDescription { get { return _shopDescription; } }
		public List<int> productNoList { get { return _productNoList; } }		
		
		/// <summary>
		/// Index 0 of the localized columns replaces the description; an empty list throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public void ChangeLocalizeData(List<string> localizeString)
		{	
			_shopDescription = localizeString[0];
		}
	}	
}
