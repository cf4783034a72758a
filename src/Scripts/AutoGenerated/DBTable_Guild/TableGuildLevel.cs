/*
 * Holds the guild level table, parsed once from a tab-separated resource into a dictionary keyed
 * by each row's number, and answers per-column lookups through static getters on the GSingleton
 * instance. The first line is treated as a header, rows that split into one field or fewer are
 * skipped, and TableGuildLevelData converts the fields. Two getters return long because those
 * columns are parsed with ToInt64.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	internal class TableGuildLevel :  GSingleton<TableGuildLevel>
	{
		Language								_localize;
		Dictionary<int, TableGuildLevelData> _sheet = new Dictionary<int, TableGuildLevelData>();

		public TableGuildLevel()
		{
			var resource = (TextAsset)ResourceLoader.LoadResource("TableData/300_GuildLevel", typeof(TextAsset));
			// Every line after the first is a data row; starting the loop at 1 discards the first
			// line as column headings.
			string[] splitRow = resource.text.Split(new char[] {'\n'});
			for (int rowIndex = 1; rowIndex < splitRow.Length; ++rowIndex) {
				string[] splitColumn = splitRow[rowIndex].Split(new char[] {'\r'});
				// Because only the piece before '\r' is kept, a line such as "2\t500\r" yields the
				// fields "2" and "500", and the last field carries no trailing carriage return.
				string[] splitData = splitColumn[0].Split(new char[] {'\t'});
				if (splitData.Length <= 1)
					continue;

				var data = new TableGuildLevelData(splitData);
				// A repeated no in the sheet throws ArgumentException here and aborts
				// construction.
				_sheet.Add(data.no, data);
			}
		}

		public Language localize{ get { return _localize; } }


		public static int GetTableCount()
		{
			return GSingleton<TableGuildLevel>.instance._sheet.Count;
		}

		public static TableGuildLevelData GetData(int tableNo)
		{
			return GSingleton<TableGuildLevel>.instance._sheet[tableNo];
		}

		/// <summary>
		/// Hands out the internal dictionary itself rather than a copy.
		/// </summary>
		public static Dictionary<int, TableGuildLevelData> GetSheet()
		{
			return GSingleton<TableGuildLevel>.instance._sheet;
		}

		public static int GetNo(int tableNo)
		{ 
			if (GSingleton<TableGuildLevel>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildLevel>.instance._sheet[tableNo].no; 
		}

		public static long GetNeedLevelUpEXp(int tableNo)
		{ 
			if (GSingleton<TableGuildLevel>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			// Returns long, so values above Int32.MaxValue are valid because the column is parsed
			// with Convert.ToInt64.
			return GSingleton<TableGuildLevel>.instance._sheet[tableNo].needLevelUpEXp; 
		}

		public static int GetMemberMaxCount(int tableNo)
		{ 
			if (GSingleton<TableGuildLevel>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildLevel>.instance._sheet[tableNo].memberMaxCount; 
		}

		public static long GetValutCapacity(int tableNo)
		{ 
			if (GSingleton<TableGuildLevel>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildLevel>.instance._sheet[tableNo].valutCapacity; 
		}

		public static int GetGuildShopOpen(int tableNo)
		{ 
			if (GSingleton<TableGuildLevel>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildLevel>.instance._sheet[tableNo].guildShopOpen; 
		}

		public static int GetGuildAbilityChangeGold(int tableNo)
		{ 
			if (GSingleton<TableGuildLevel>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildLevel>.instance._sheet[tableNo].guildAbilityChangeGold; 
		}

		public static int GetRaidDownUseable(int tableNo)
		{ 
			if (GSingleton<TableGuildLevel>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildLevel>.instance._sheet[tableNo].raidDownUseable; 
		}
	}
}
