/*
 * Loads a two-column table of row numbers and integer HP constants from a tab-separated text asset
 * into a singleton map. Lines are parsed as in the other raid tables: the header row is skipped,
 * carriage returns are cut, and lines with fewer than two fields are ignored. Lookups read the map
 * directly with no language handling.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
	public class TableRaidHpConstantValueData
	{
		protected int _no;
		protected int _hpConstantValue;

		/// <summary>
		/// Column 0 is the number and column 1 the value, and both must parse as integers or
		/// Convert throws FormatException. Any further columns are ignored.
		/// </summary>
		public TableRaidHpConstantValueData(string[] splitData)
		{
			_no = System.Convert.ToInt32(splitData[0]);
			_hpConstantValue = System.Convert.ToInt32(splitData[1]);
		}

		public int no { get { return _no; } }
		public int hpConstantValue { get { return _hpConstantValue; } }
	}

	class TableRaidHpConstantValue : GSingleton<TableRaidHpConstantValue>
	{
		private Language _localize;
		Dictionary<int, TableRaidHpConstantValueData> _sheet = new Dictionary<int, TableRaidHpConstantValueData>();
		public TableRaidHpConstantValue()
		{
			TextAsset asset = (TextAsset)ResourceLoader.LoadResource("TableData/390_RaidHpConstantValue", typeof(TextAsset));
			string[] array = asset.text.Split('\n');

			for(int i = 1; i < array.Length; ++i)
			{
				string[] splitlist = array[i].Split('\r');
				string[] elem = splitlist[0].Split('\t');
				
				if(elem.Length <= 1)
					continue;
				
				TableRaidHpConstantValueData data = new TableRaidHpConstantValueData(elem);
				// A repeated number throws from Dictionary.Add.
				_sheet.Add(data.no, data);
			}
		}
		
		public Language localize{
			get{return _localize;}
		}
		
		public static int GetTableCount()
		{
			return instance._sheet.Count;
		}
		
		/// <summary>
		/// Unlike GetNo and GetHpConstantValue, this throws KeyNotFoundException on a missing key
		/// without logging first.
		/// </summary>
		public static TableRaidHpConstantValueData GetData(int tableNo)
		{
			return instance._sheet[tableNo];
		}

		public static Dictionary<int, TableRaidHpConstantValueData> GetSheet()
		{
			return instance._sheet;
		}
				
		public static int GetNo(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo.ToString());
			}
			return instance._sheet[tableNo].no;
		}
						
		public static int GetHpConstantValue(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo.ToString());
			}
			return instance._sheet[tableNo].hpConstantValue;
		}
		
	}
}
