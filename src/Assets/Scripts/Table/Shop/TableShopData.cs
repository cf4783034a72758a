/*
 * Holds one parsed row of the shop product table. The constructor reads columns 0 to 28 of a
 * tab-split line by fixed position, converting numeric and enum columns with Convert.ToInt32 and
 * keeping the rest as text. Read-only properties expose every field. ChangeLocalizeData is the
 * only way to change a field after construction: it replaces the name and tooltip with text from a
 * localized file.
 */
namespace Creatures
{
	using System.Collections.Generic;
	using System;

	public class TableShopData
	{		
		protected int _no;
		protected string _productName;
		protected string _productBonusValue;
		protected string _productToolTip;
		protected string _productBackGround;
		protected string _productImage;
		protected string _productFrameImage;
		protected string _productButtonImage;
		protected ProductType _shopEventGroup;
		protected string _saleValue;
		protected string _saleType;
		protected ShopCategory _linkedShop;
		protected int _storeTableId;
		protected string _costWonForAndroid;
		protected string _costDollorForIOS;
		protected ItemType _buyCostType;
		protected int _buyCostAmount;
		protected ItemType _item;
		protected int _itemIndex;
		protected int _itemValue;
		protected int _itemSubValue;
		protected int _linkReward;
		protected int _linkRewardMail;
		protected int _linkRetentionItem;
		protected int _productVipPoint;
		protected string _productImgUrl;
		protected ProductBadgeType _productBadgeShow;
		protected int _productChainIndex;
		protected int _productBuyLimit;
		
		/// <summary>
		/// Needs at least 29 columns. Fewer throws IndexOutOfRangeException, and an empty or
		/// non-numeric value in a numeric column throws FormatException. Extra columns are ignored.
		/// </summary>
		public TableShopData(string[] splitData)
		{
			_no = Convert.ToInt32(splitData[0]);
			// The name and tooltip set here are the base-sheet text and stay until
			// ChangeLocalizeData replaces them.
			_productName = splitData[1];
			_productBonusValue = splitData[2];
			_productToolTip = splitData[3];
			_productBackGround = splitData[4];
			_productImage = splitData[5];
			_productFrameImage = splitData[6];
			_productButtonImage = splitData[7];
			// Enum columns are cast from the parsed integer without range checks, so an unknown
			// number becomes an unnamed enum value rather than an error.
			_shopEventGroup = (ProductType)Convert.ToInt32(splitData[8]);
			_saleValue = splitData[9];
			_saleType = splitData[10];
			_linkedShop = (ShopCategory)Convert.ToInt32(splitData[11]);
			_storeTableId = Convert.ToInt32(splitData[12]);
			// Both store prices are kept as raw strings; no parsing or currency handling happens
			// here.
			_costWonForAndroid = splitData[13];
			_costDollorForIOS = splitData[14];
			_buyCostType = (ItemType)Convert.ToInt32(splitData[15]);
			_buyCostAmount = Convert.ToInt32(splitData[16]);
			_item = (ItemType)Convert.ToInt32(splitData[17]);
			_itemIndex = Convert.ToInt32(splitData[18]);
			_itemValue = Convert.ToInt32(splitData[19]);
			_itemSubValue = Convert.ToInt32(splitData[20]);
			_linkReward = Convert.ToInt32(splitData[21]);
			_linkRewardMail = Convert.ToInt32(splitData[22]);
			_linkRetentionItem = Convert.ToInt32(splitData[23]);
			_productVipPoint = Convert.ToInt32(splitData[24]);
			_productImgUrl = splitData[25];
			// Same unchecked cast as the other enum columns.
			_productBadgeShow = (ProductBadgeType)Convert.ToInt32(splitData[26]);
			_productChainIndex = Convert.ToInt32(splitData[27]);
			_productBuyLimit = Convert.ToInt32(splitData[28]);
		}		
		
		public int no { get { return _no; } }
		public string productName { get { return _productName; } }
		public string productBonusValue { get { return _productBonusValue; } }
		public string productToolTip { get { return _productToolTip; } }
		public string productBackGround { get { return _productBackGround; } }
		public string productImage { get { return _productImage; } }
		public string productFrameImage { get { return _productFrameImage; } }
		public string productButtonImage { get { return _productButtonImage; } }
		public ProductType shopEventGroup { get { return _shopEventGroup; } }
		public string saleValue { get { return _saleValue; } }
		public string saleType { get { return _saleType; } }
		public ShopCategory linkedShop { get { return _linkedShop; } }
		public int storeTableId { get { return _storeTableId; } }
		public string costWonForAndroid { get { return _costWonForAndroid; } }
		public string costDollorForIOS { get { return _costDollorForIOS; } }
		public ItemType buyCostType { get { return _buyCostType; } }
		public int buyCostAmount { get { return _buyCostAmount; } }
		public ItemType item { get { return _item; } }
		public int itemIndex { get { return _itemIndex; } }
		public int itemValue { get { return _itemValue; } }
		public int itemSubValue { get { return _itemSubValue; } }
		public int linkReward { get { return _linkReward; } }
		public int linkRewardMail { get { return _linkRewardMail; } }
		public int linkRetentionItem { get { return _linkRetentionItem; } }
		public int productVipPoint { get { return _productVipPoint; } }
		public string productImgUrl { get { return _productImgUrl; } }
		public ProductBadgeType productBadgeShow { get { return _productBadgeShow; } }
		public int productChainIndex { get { return _productChainIndex; } }
		public int productBuyLimit { get { return _productBuyLimit; } }		
		
		/// <summary>
		/// Expects the list in localized-file column order: index 0 replaces productName and index
		/// 1 replaces productToolTip. A list with only one item sets the name and then throws
		/// ArgumentOutOfRangeException, and an empty list throws before changing anything. All
		/// other fields keep their constructed values.
		/// </summary>
		public void ChangeLocalizeData(List<string> localizeString)
		{	
			_productName = localizeString[0];
			_productToolTip = localizeString[1];
		}
	}	
}
