/*
 * Builds the guild-donation table from a tab-separated text resource, keyed by row number, and
 * serves it through static getters on the GSingleton instance. Each data row becomes a
 * TableGuildDonateData. The header row and blank lines are skipped, and a repeated row number
 * makes Dictionary.Add throw during construction.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	internal class TableGuildDonate :  GSingleton<TableGuildDonate>
	{
		Language								_localize;
		Dictionary<int, TableGuildDonateData> _sheet = new Dictionary<int, TableGuildDonateData>();

		public TableGuildDonate()
		{
			var resource = (TextAsset)ResourceLoader.LoadResource("TableData/302_GuildDonate", typeof(TextAsset));
			string[] splitRow = resource.text.Split(new char[] {'\n'});
			for (int rowIndex = 1; rowIndex < splitRow.Length; ++rowIndex) {
				// Keeps only the text before '\r', so CRLF line endings never reach the last
				// column's integer parse.
				string[] splitColumn = splitRow[rowIndex].Split(new char[] {'\r'});
				string[] splitData = splitColumn[0].Split(new char[] {'\t'});
				if (splitData.Length <= 1)
					continue;

				var data = new TableGuildDonateData(splitData);
				_sheet.Add(data.no, data);
			}

		}

		public Language localize{ get { return _localize; } }


		public static int GetTableCount()
		{
			return GSingleton<TableGuildDonate>.instance._sheet.Count;
		}

		public static TableGuildDonateData GetData(int tableNo)
		{
			return GSingleton<TableGuildDonate>.instance._sheet[tableNo];
		}

		public static Dictionary<int, TableGuildDonateData> GetSheet()
		{
			return GSingleton<TableGuildDonate>.instance._sheet;
		}

		public static int GetNo(int tableNo)
		{ 
			// Logs an unknown key but does not return, so the indexer below then throws
			// KeyNotFoundException.
			if (GSingleton<TableGuildDonate>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildDonate>.instance._sheet[tableNo].no; 
		}

		public static int GetDonateGolds(int tableNo)
		{ 
			if (GSingleton<TableGuildDonate>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildDonate>.instance._sheet[tableNo].donateGolds; 
		}
	}
}
