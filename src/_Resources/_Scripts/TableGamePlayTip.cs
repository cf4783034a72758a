/*
 * Loads the game play tip table once into a dictionary keyed by row number, then overlays
 * translated text from a per-language file. The constructor parses the base tab-separated asset
 * and then calls ReloadStringSheet, which must run second because it writes into the base rows by
 * number. Getters that return text or whole rows compare the cached language with
 * StringTableLoader's current one and reload on a change.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures
{
#region TableGamePlayTip Table
	internal class TableGamePlayTip : GSingleton<TableGamePlayTip>
	{
		/// <summary>
		/// Language whose strings were last overlaid; ReloadStringSheet compares against it to skip
		/// repeated loads.
		/// </summary>
		private Language					_localize;
		/// <summary>
		/// Localized cells per row number, without the leading number column; cleared and rebuilt
		/// on each reload.
		/// </summary>
		private Dictionary<int, List<string>>		_stringSheet = new Dictionary<int, List<string>>();
		private	Dictionary<int, TableGamePlayTipData>	_sheet = new Dictionary<int, TableGamePlayTipData>();

		// Constructor
		public TableGamePlayTip()
		{
			string fileName = string.Format("TableData/930_GamePlayTip");

			TextAsset textAsset = (TextAsset)ResourceLoader.LoadResource(fileName, typeof(TextAsset));

			// Row 0 is the header, so the loop starts at 1; splitting on '\r' and keeping the
			// first piece drops a Windows line ending.
			string[] tableList = textAsset.text.Split( '\n' );

			for( int i = 1; i < tableList.Length; ++i )
			{
				string[] lineSplit = tableList[i].Split( '\r' );
				string[] noSplits = lineSplit[0].Split('\t');

				//빈 라인은 넘어간다.
				if (noSplits.Length <= 1) {
					continue;
				}

				TableGamePlayTipData data = new TableGamePlayTipData(noSplits);
				// Add throws ArgumentException if two rows share a number.
				_sheet.Add(data.no, data);
			}

			ReloadStringSheet(StringTableLoader.instance.curLanguage);
		}

		public Language					localize		{   get { return _localize; }		}
		// GetSheet
		public static int GetTableCount()
		{
			return instance._sheet.Count;
		}

		public static TableGamePlayTipData GetData(int tableNo)
		{
			if (instance.localize != StringTableLoader.instance.curLanguage) {
				instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			}

			return instance._sheet[tableNo];
		}

		public static Dictionary<int, TableGamePlayTipData> GetSheet()
		{
			if (instance.localize != StringTableLoader.instance.curLanguage) {
				instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			}

			return instance._sheet;
		}

		public static int GetNo(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			// The log only records a missing key; the indexer below still throws
			// KeyNotFoundException.
			return instance._sheet[tableNo].no;
		}

		public static string GetGameTipDescription(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			if (instance.localize != StringTableLoader.instance.curLanguage) {
				instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			}

			return instance._sheet[tableNo].gameTipDescription;
		}


		public void	ReloadStringSheet(Language nation)
		{
			if (nation == Language.NONE)
				return;

			if (_localize == nation)
				return;

			// Set before parsing, so a later call for the same language returns at the check
			// above.
			_localize = nation;

			// Initialize
			_stringSheet.Clear();

			// Load Localize Table
			string fileName = "TableDataLocalize/930_GamePlayTip_"+nation.ToString();

			TextAsset textAsset = (TextAsset)ResourceLoader.LoadResource(fileName, typeof(TextAsset));

			string[] tableList = textAsset.text.Split( '\n' );
			//리스트의 길이가 무조건 1 이상이어서 1번(엑셀에서는 2)째 부터 읽는다.
			for( int i = 1; i < tableList.Length; ++i )
			{
				string[] lineSplit = tableList[i].Split( '\r' );
				string[] tabSplits = lineSplit[0].Split('\t');

				//빈 라인은 넘어간다.
				if (tabSplits.Length <= 1) {
					continue;
				}

				// In each localized row the first cell is the base row number and the remaining
				// cells go into the list in column order; a number absent from the base table
				// makes _sheet[no] throw KeyNotFoundException.
				int no = System.Convert.ToInt32(tabSplits[0]);

				List<string> data = new List<string>();								

				for(int j=1; j<tabSplits.Length;++j)
					data.Add(tabSplits[j]);

				_stringSheet.Add(no, data);

				//실제 테이블에 덮어씌운다.
				_sheet[no].ChangeLocalizeData(data);
			}
		}

	}
#endregion
}
