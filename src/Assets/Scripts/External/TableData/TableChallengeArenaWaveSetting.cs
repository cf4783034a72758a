/*
 * Loads a tab-separated table of challenge arena wave settings from resources into a dictionary
 * keyed by each row's no. The table is reached through the shared
 * GSingleton<TableChallengeArenaWaveSetting>.instance. The constructor fills the dictionary once,
 * and every static getter reads that same dictionary. Each per-column getter returns one field of
 * the row whose key equals tableNo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	internal class TableChallengeArenaWaveSetting : GSingleton<TableChallengeArenaWaveSetting>
	{
		private Language _localize;

		private Dictionary<int, TableChallengeArenaWaveSettingData> _sheet = new Dictionary<int, TableChallengeArenaWaveSettingData>();

		public Language localize
		{
			get
			{
				return this._localize;
			}
		}

		public TableChallengeArenaWaveSetting()
		{
			// The explicit cast throws InvalidCastException if the loaded object is not a
			// TextAsset.
			TextAsset textAsset = (TextAsset)ResourceLoader.LoadResource("TableData/221_ChallengeArenaWaveSetting", typeof(TextAsset));
			string[] array = textAsset.text.Split(new char[]{ '\n' });
			// Starting at 1 treats the first line as a header, so it never becomes a row.
			for (int i = 1; i < array.Length; i++)
			{
				// Splitting on '\r' and keeping the first part strips a Windows line ending, so
				// "a\tb\r" becomes "a\tb".
				string[] array2 = array[i].Split(new char[]{ '\r' });
				string[] array3 = array2[0].Split(new char[]{ '\t' });
				// Blank lines split into a single column and are skipped, including the empty
				// piece after a final newline.
				if (array3.Length > 1)
				{
					TableChallengeArenaWaveSettingData tableChallengeArenaWaveSettingData = new TableChallengeArenaWaveSettingData(array3);
					// Dictionary.Add throws ArgumentException if two rows share the same no.
					this._sheet.Add(tableChallengeArenaWaveSettingData.no, tableChallengeArenaWaveSettingData);
				}
			}
		}
		public static int GetTableCount()
		{
			return GSingleton<TableChallengeArenaWaveSetting>.instance._sheet.Count;
		}

		public static TableChallengeArenaWaveSettingData GetData(int tableNo)
		{
			return GSingleton<TableChallengeArenaWaveSetting>.instance._sheet[tableNo];
		}

		/// <summary>
		/// Returns the dictionary itself, not a copy, so changes made through it reach every later
		/// lookup.
		/// </summary>
		public static Dictionary<int, TableChallengeArenaWaveSettingData> GetSheet()
		{
			return GSingleton<TableChallengeArenaWaveSetting>.instance._sheet;
		}

		public static int GetNo(int tableNo)
		{
			// A missing key is only logged here, and the indexer below still throws
			// KeyNotFoundException.
			if (!GSingleton<TableChallengeArenaWaveSetting>.instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return GSingleton<TableChallengeArenaWaveSetting>.instance._sheet[tableNo].no;
		}

		public static int GetWaveBotSet(int tableNo)
		{
			if (!GSingleton<TableChallengeArenaWaveSetting>.instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return GSingleton<TableChallengeArenaWaveSetting>.instance._sheet[tableNo].waveBotSet;
		}

		public static int GetFieldSkillLevel(int tableNo)
		{
			if (!GSingleton<TableChallengeArenaWaveSetting>.instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return GSingleton<TableChallengeArenaWaveSetting>.instance._sheet[tableNo].fieldSkillLevel;
		}

		public static int GetDefaultKillScore(int tableNo)
		{
			if (!GSingleton<TableChallengeArenaWaveSetting>.instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return GSingleton<TableChallengeArenaWaveSetting>.instance._sheet[tableNo].defaultKillScore;
		}

		public static int GetWaveClearRewardGold(int tableNo)
		{
			if (!GSingleton<TableChallengeArenaWaveSetting>.instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return GSingleton<TableChallengeArenaWaveSetting>.instance._sheet[tableNo].waveClearRewardGold;
		}

		public static int GetWavesMaxScore(int tableNo)
		{
			if (!GSingleton<TableChallengeArenaWaveSetting>.instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return GSingleton<TableChallengeArenaWaveSetting>.instance._sheet[tableNo].wavesMaxScore;
		}
	}
}
