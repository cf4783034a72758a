/*
 * Loads the welcome reward table from a tab-separated text resource into a dictionary keyed by row
 * number. It then overlays each row's name with the localized name for the current language. A row
 * holds a tier, up to four reward slots stored as three parallel lists, a linked reward number and
 * a popup value. GetData, GetSheet and GetWelcomeRewardName reload the localized names first if
 * StringTableLoader's current language differs from the one last applied. The other getters read
 * the stored fields directly.
 */
#region Additional Using

#endregion Additional Using

using System;
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
	public class TableWelcomeRewardData
	{
		protected int _no;
		protected string _welcomeRewardName;
		protected int _userWelcomeTier;
		protected List<ItemType> _welcomeItemTypeList = new List<ItemType>();
		protected List<int> _welcomeRewardNoList = new List<int>();
		protected List<int> _welcomeRewardAmountList = new List<int>();
		protected int _linkedRewardNo;
		protected int _popupView;
		
		/// <summary>
		/// Reads seventeen fixed columns. A shorter row throws IndexOutOfRangeException.
		/// </summary>
		public TableWelcomeRewardData(string[] splitData)
		{
			_no = Convert.ToInt32( splitData[0] );
			_welcomeRewardName = splitData[1];
			_userWelcomeTier = Convert.ToInt32( splitData[2] );
			// Columns 3 to 14 form four slots of type, number and amount. Each column is filtered
			// on its own, so entries at the same index in the three lists belong together only if
			// every slot is either fully set or fully "-1". For example, a slot with type "-1" but
			// number 5 would shift the later types against their numbers.
			if(splitData[3] != "-1") _welcomeItemTypeList.Add( (ItemType)(Convert.ToInt32( splitData[3]) ) );
			if(splitData[4] != "-1") _welcomeRewardNoList.Add( Convert.ToInt32( splitData[4]) );
			if(splitData[5] != "-1") _welcomeRewardAmountList.Add( Convert.ToInt32( splitData[5]) );
			if(splitData[6] != "-1") _welcomeItemTypeList.Add( (ItemType)(Convert.ToInt32( splitData[6]) ) );
			if(splitData[7] != "-1") _welcomeRewardNoList.Add( Convert.ToInt32( splitData[7]) );
			if(splitData[8] != "-1") _welcomeRewardAmountList.Add( Convert.ToInt32( splitData[8]) );
			if(splitData[9] != "-1") _welcomeItemTypeList.Add( (ItemType)(Convert.ToInt32( splitData[9]) ) );
			if(splitData[10] != "-1") _welcomeRewardNoList.Add( Convert.ToInt32( splitData[10]) );
			if(splitData[11] != "-1") _welcomeRewardAmountList.Add( Convert.ToInt32( splitData[11]) );
			if(splitData[12] != "-1") _welcomeItemTypeList.Add( (ItemType)(Convert.ToInt32( splitData[12]) ) );
			if(splitData[13] != "-1") _welcomeRewardNoList.Add( Convert.ToInt32( splitData[13]) );
			if(splitData[14] != "-1") _welcomeRewardAmountList.Add( Convert.ToInt32( splitData[14]) );
			// These two columns are always parsed, with no "-1" filter.
			_linkedRewardNo = Convert.ToInt32( splitData[15] );
			_popupView = Convert.ToInt32( splitData[16] );
		}

		public int no
		{
			get{ return _no; }
		}

		public string welcomeRewardName
		{
			get{ return _welcomeRewardName; }
		}

		public int userWelcomeTier
		{
			get{ return _userWelcomeTier; }
		}

		public List<ItemType> welcomeItemTypeList
		{
			get{ return _welcomeItemTypeList; }
		}

		public List<int> welcomeRewardNoList
		{
			get{ return _welcomeRewardNoList; }
		}

		public List<int> welcomeRewardAmountList
		{
			get{ return _welcomeRewardAmountList; }
		}

		public int linkedRewardNo
		{
			get{ return _linkedRewardNo; }
		}

		public int popupView
		{
			get{ return _popupView; }
		}

		/// <summary>
		/// Replaces the name with the first localized column. ReloadStringSheet only passes lists
		/// with at least one entry.
		/// </summary>
		public void ChangeLocalizeData(List<string> localizeString)
		{
			_welcomeRewardName = localizeString[0];
		}
	}

	internal class TableWelcomeReward : GSingleton<TableWelcomeReward>
	{
		Language _localize;
		Dictionary<int, List<string>> _stringSheet = new Dictionary<int, List<string>>();

		Dictionary<int, TableWelcomeRewardData> _sheet = new Dictionary<int, TableWelcomeRewardData>();

		/// <summary>
		/// Parses rows from "TableData/518_WelcomeReward" the same way as the other tables: the
		/// header line is skipped, text after '\r' is dropped, near-empty lines are ignored, and a
		/// duplicate row number throws.
		/// </summary>
		public TableWelcomeReward()
		{
			TextAsset textAsset = (TextAsset)ResourceLoader.LoadResource( "TableData/518_WelcomeReward", typeof(TextAsset) );

			string[] lines = textAsset.text.Split('\n');
			for( int i = 1 ; i < lines.Length ; ++i )
			{
				string[] lineTexts = lines[i].Split('\r');
				string[] splitElements = lineTexts[0].Split('\t');

				if( splitElements.Length <= 1 ) continue;

				TableWelcomeRewardData tableData = new TableWelcomeRewardData(splitElements);
				_sheet.Add( tableData.no, tableData );
			}

			// Must run after the loop, because localization writes into rows that already exist in
			// _sheet.
			ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
		}

		public Language localize
		{
			get{ return _localize; }
		}	
		
		public static int GetTableCount()
		{
			return instance._sheet.Count;
		}

		public static TableWelcomeRewardData GetData( int tableNo )
		{
			if(instance.localize != StringTableLoader.instance.curLanguage)
				instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			return instance._sheet[tableNo];
		}
		
		public static Dictionary<int, TableWelcomeRewardData> GetSheet()
		{
			if(instance.localize != StringTableLoader.instance.curLanguage)
				instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			// Returns the live dictionary, so changes made by a caller affect every later read.
			return instance._sheet;
		}
		
		
			
		public static int GetNo( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].no;
		}
		
		
		public static string GetWelcomeRewardName( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}
			// The name is the localized field, so it is refreshed before it is read.
			if(instance.localize != StringTableLoader.instance.curLanguage)
				instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);

			return instance._sheet[tableNo].welcomeRewardName;
		}
		
			
		public static int GetUserWelcomeTier( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].userWelcomeTier;
		}
		
		
		public static List<ItemType> GetWelcomeItemTypeList( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].welcomeItemTypeList;
		}
		
		/// <summary>
		/// order counts only slots whose type column was not "-1", and an index outside the list
		/// throws ArgumentOutOfRangeException.
		/// </summary>
		public static ItemType GetWelcomeItemTypeByOrder( int tableNo, int order )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].welcomeItemTypeList[order];
		}
		
		
		public static List<int> GetWelcomeRewardNoList( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].welcomeRewardNoList;
		}
		
		public static int GetWelcomeRewardNoByOrder( int tableNo, int order )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].welcomeRewardNoList[order];
		}
		
		
		public static List<int> GetWelcomeRewardAmountList( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].welcomeRewardAmountList;
		}
		
		public static int GetWelcomeRewardAmountByOrder( int tableNo, int order )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].welcomeRewardAmountList[order];
		}
		
			
		public static int GetLinkedRewardNo( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].linkedRewardNo;
		}
		
			
		public static int GetPopupView( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].popupView;
		}
		
		
		/// <summary>
		/// Returns early for Language.Unknown or an already applied language. Otherwise it records
		/// nation, clears _stringSheet and reloads from "TableDataLocalize/518_WelcomeReward_" plus
		/// the enum member name.
		/// </summary>
		public void ReloadStringSheet( Language nation )
		{
			if( nation == Language.Unknown ) return;

			if(_localize == nation) return;

			_localize = nation;

			_stringSheet.Clear();

			string filePath = "TableDataLocalize/518_WelcomeReward_"+nation.ToString();

			TextAsset textAsset = (TextAsset)ResourceLoader.LoadResource( filePath, typeof(TextAsset) );

			
			string[] lines = textAsset.text.Split('\n');
			for( int i = 1 ; i < lines.Length ; ++i )
			{
				string[] lineTexts = lines[i].Split('\r');
				string[] splitElements = lineTexts[0].Split('\t');

				if( splitElements.Length <= 1 ) continue;

				// Worked example: the line "2\tHello" gives tableNo 2 and splitData ["Hello"], and
				// "Hello" becomes row 2's name.
				int tableNo = Convert.ToInt32(splitElements[0]);
				List<string> splitData = new List<string>();
				for(int j = 1 ; j < splitElements.Length;  j++)
					splitData.Add(splitElements[j]);

				_stringSheet.Add(tableNo,splitData);
				// A localized row number missing from the main table throws KeyNotFoundException.
				// A number repeated in the localized file makes _stringSheet.Add above throw
				// first.
				_sheet[tableNo].ChangeLocalizeData(splitData);
			}
		}
	}
}
