/*
 * Parses the guild ability table into row objects keyed by row number and exposes per-column
 * static getters. Each row carries a type, an index, an opening level, an icon name and a list of
 * gold costs built from twenty optional columns. The table has no localized text, so unlike the
 * tip table its getters never reload anything; lookups go straight through the shared singleton
 * instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures {
	/// <summary>
	/// One parsed row; the constructor expects at least 25 tab-separated fields, indexes 0 to 24,
	/// and throws IndexOutOfRangeException on a shorter row.
	/// </summary>
	public class TableGuildAbilityData
	{
		protected int				_no;
		protected GuildAbilityType	_abilityType;
		protected int				_guildAbilityIndex;
		protected int				_openAbilityLevel;
		protected string			_abilityicon;
		/// <summary>
		/// Gold costs in column order with "-1" cells left out, so it holds between 0 and 20
		/// entries.
		/// </summary>
		protected List<long>				_abilityConsumeGoldList = new List<long>();


		public TableGuildAbilityData(string[] splitData)
		{

			_no = System.Convert.ToInt32(splitData[0]);
			_abilityType = (GuildAbilityType)System.Convert.ToInt32(splitData[1]);
			_guildAbilityIndex = System.Convert.ToInt32(splitData[2]);
			_openAbilityLevel = System.Convert.ToInt32(splitData[3]);
			_abilityicon = splitData[4];
			// Columns 5 through 24 are each skipped when exactly "-1" and later values shift down,
			// e.g. cells -1, 100, 250 give the list [100, 250], so list position is not column
			// position.
			if (splitData[5] != "-1") {
				_abilityConsumeGoldList.Add (System.Convert.ToInt64(splitData[5]));
			}
			if (splitData[6] != "-1") {
				_abilityConsumeGoldList.Add (System.Convert.ToInt64(splitData[6]));
			}
			if (splitData[7] != "-1") {
				_abilityConsumeGoldList.Add (System.Convert.ToInt64(splitData[7]));
			}
			if (splitData[8] != "-1") {
				_abilityConsumeGoldList.Add (System.Convert.ToInt64(splitData[8]));
			}
			if (splitData[9] != "-1") {
				_abilityConsumeGoldList.Add (System.Convert.ToInt64(splitData[9]));
			}
			if (splitData[10] != "-1") {
				_abilityConsumeGoldList.Add (System.Convert.ToInt64(splitData[10]));
			}
			if (splitData[11] != "-1") {
				_abilityConsumeGoldList.Add (System.Convert.ToInt64(splitData[11]));
			}
			if (splitData[12] != "-1") {
				_abilityConsumeGoldList.Add (System.Convert.ToInt64(splitData[12]));
			}
			if (splitData[13] != "-1") {
				_abilityConsumeGoldList.Add (System.Convert.ToInt64(splitData[13]));
			}
			if (splitData[14] != "-1") {
				_abilityConsumeGoldList.Add (System.Convert.ToInt64(splitData[14]));
			}
			if (splitData[15] != "-1") {
				_abilityConsumeGoldList.Add (System.Convert.ToInt64(splitData[15]));
			}
			if (splitData[16] != "-1") {
				_abilityConsumeGoldList.Add (System.Convert.ToInt64(splitData[16]));
			}
			if (splitData[17] != "-1") {
				_abilityConsumeGoldList.Add (System.Convert.ToInt64(splitData[17]));
			}
			if (splitData[18] != "-1") {
				_abilityConsumeGoldList.Add (System.Convert.ToInt64(splitData[18]));
			}
			if (splitData[19] != "-1") {
				_abilityConsumeGoldList.Add (System.Convert.ToInt64(splitData[19]));
			}
			if (splitData[20] != "-1") {
				_abilityConsumeGoldList.Add (System.Convert.ToInt64(splitData[20]));
			}
			if (splitData[21] != "-1") {
				_abilityConsumeGoldList.Add (System.Convert.ToInt64(splitData[21]));
			}
			if (splitData[22] != "-1") {
				_abilityConsumeGoldList.Add (System.Convert.ToInt64(splitData[22]));
			}
			if (splitData[23] != "-1") {
				_abilityConsumeGoldList.Add (System.Convert.ToInt64(splitData[23]));
			}
			if (splitData[24] != "-1") {
				_abilityConsumeGoldList.Add (System.Convert.ToInt64(splitData[24]));
			}
		}

		public int no { get{return _no;} }
		public GuildAbilityType abilityType { get{return _abilityType;} }
		public int guildAbilityIndex { get{return _guildAbilityIndex;} }
		public int openAbilityLevel { get{return _openAbilityLevel;} }
		public string abilityicon { get{return _abilityicon;} }
		public List<long> abilityConsumeGoldList { get{return _abilityConsumeGoldList;} }
	}

#region TableGuildAbility Table
	internal class TableGuildAbility : GSingleton<TableGuildAbility>
	{
		private Language					_localize;
		private	Dictionary<int, TableGuildAbilityData>	_sheet = new Dictionary<int, TableGuildAbilityData>();

		// Constructor
		public TableGuildAbility()
		{
			string fileName = string.Format("TableData/340_GuildAbility");

			TextAsset textAsset = (TextAsset)ResourceLoader.LoadResource(fileName, typeof(TextAsset));

			// Row 0 is the header; the '\r' split strips a Windows line ending, and a row with one
			// field or none is treated as blank and skipped.
			string[] tableList = textAsset.text.Split( '\n' );

			for( int i = 1; i < tableList.Length; ++i )
			{
				string[] lineSplit = tableList[i].Split( '\r' );
				string[] noSplits = lineSplit[0].Split('\t');

				//빈 라인은 넘어간다.
				if (noSplits.Length <= 1) {
					continue;
				}

				TableGuildAbilityData data = new TableGuildAbilityData(noSplits);
				// Duplicate row numbers make Add throw ArgumentException and abort construction.
				_sheet.Add(data.no, data);
			}
		}

		public Language					localize		{   get { return _localize; }		}
		// GetSheet
		public static int GetTableCount()
		{
			return instance._sheet.Count;
		}

		public static TableGuildAbilityData GetData(int tableNo)
		{
			return instance._sheet[tableNo];
		}

		public static Dictionary<int, TableGuildAbilityData> GetSheet()
		{
			// Returns the live dictionary, not a copy; changes by callers affect every later
			// lookup.
			return instance._sheet;
		}

		public static int GetNo(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				// Only logs; the indexer on the next line still throws KeyNotFoundException for a
				// missing key. The other getters below follow the same pattern.
				Debug.LogError("The key is not valid : " + tableNo);
			}

			return instance._sheet[tableNo].no;
		}

		public static GuildAbilityType GetAbilityType(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			return instance._sheet[tableNo].abilityType;
		}

		public static int GetGuildAbilityIndex(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			return instance._sheet[tableNo].guildAbilityIndex;
		}

		public static int GetOpenAbilityLevel(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			return instance._sheet[tableNo].openAbilityLevel;
		}

		public static string GetAbilityicon(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			return instance._sheet[tableNo].abilityicon;
		}

		public static List<long> GetAbilityConsumeGoldList(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			// Returns the row's own list, so callers that modify it change the table.
			return instance._sheet[tableNo].abilityConsumeGoldList;
		}

		public static long GetAbilityConsumeGoldByOrder(int tableNo, int order)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			// order indexes the compacted list from the constructor; an order at or past its Count
			// throws ArgumentOutOfRangeException, e.g. order 2 on a row with only two non -1
			// costs.
			return instance._sheet[tableNo].abilityConsumeGoldList[order];
		}
	}
#endregion
}
