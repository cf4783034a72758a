/*
 * Loads the guild experience table from a tab-separated resource into a dictionary keyed by row
 * number and exposes each column through a static getter. Construction runs once, when the
 * GSingleton instance is created. TableGuildExpData parses each row, the header row is skipped,
 * and lines with fewer than two tab-separated fields are ignored.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	internal class TableGuildExp :  GSingleton<TableGuildExp>
	{
		Language								_localize;
		Dictionary<int, TableGuildExpData> _sheet = new Dictionary<int, TableGuildExpData>();

		public TableGuildExp()
		{
			var resource = (TextAsset)ResourceLoader.LoadResource("TableData/301_GuildExp", typeof(TextAsset));
			string[] splitRow = resource.text.Split(new char[] {'\n'});
			for (int rowIndex = 1; rowIndex < splitRow.Length; ++rowIndex) {
				string[] splitColumn = splitRow[rowIndex].Split(new char[] {'\r'});
				string[] splitData = splitColumn[0].Split(new char[] {'\t'});
				// A trailing empty line splits into a single field and is ignored here. Any other
				// row needs at least four fields, or TableGuildExpData's constructor throws
				// IndexOutOfRangeException.
				if (splitData.Length <= 1)
					continue;

				var data = new TableGuildExpData(splitData);
				_sheet.Add(data.no, data);
			}

		}

		public Language localize{ get { return _localize; } }


		public static int GetTableCount()
		{
			return GSingleton<TableGuildExp>.instance._sheet.Count;
		}

		public static TableGuildExpData GetData(int tableNo)
		{
			// Unlike the per-column getters, this one neither checks nor logs before the indexer.
			return GSingleton<TableGuildExp>.instance._sheet[tableNo];
		}

		public static Dictionary<int, TableGuildExpData> GetSheet()
		{
			return GSingleton<TableGuildExp>.instance._sheet;
		}

		public static int GetNo(int tableNo)
		{ 
			if (GSingleton<TableGuildExp>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildExp>.instance._sheet[tableNo].no; 
		}

		public static GuildExpFunction GetGuildExpGoods(int tableNo)
		{ 
			// The enum value comes from an unchecked integer cast in TableGuildExpData, so it can
			// be any integer written in the sheet.
			if (GSingleton<TableGuildExp>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildExp>.instance._sheet[tableNo].guildExpGoods; 
		}

		public static int GetBasicGoodsValue(int tableNo)
		{ 
			if (GSingleton<TableGuildExp>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildExp>.instance._sheet[tableNo].basicGoodsValue; 
		}

		public static int GetBasicExpAcquire(int tableNo)
		{ 
			if (GSingleton<TableGuildExp>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildExp>.instance._sheet[tableNo].basicExpAcquire; 
		}
	}
}
