/*
 * Loads the guild-authority sheet from a tab-separated text resource into a dictionary keyed by
 * each row's number, and exposes it through static getters. The constructor does all the parsing
 * when GSingleton creates the instance, and every getter afterwards reads that same dictionary
 * through GSingleton<TableGuildAuthority>.instance. TableGuildAuthorityData parses the columns, so
 * the order and types of the fields come from that class. Getters other than GetTableCount,
 * GetData and GetSheet first log a missing key and then index anyway.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	internal class TableGuildAuthority :  GSingleton<TableGuildAuthority>
	{
		Language								_localize;
		/// <summary>
		/// Within this class only the constructor fills it, keyed by the row's no column as
		/// TableGuildAuthorityData parses it.
		/// </summary>
		Dictionary<int, TableGuildAuthorityData> _sheet = new Dictionary<int, TableGuildAuthorityData>();

		public TableGuildAuthority()
		{
			var resource = (TextAsset)ResourceLoader.LoadResource("TableData/330_GuildAuthority", typeof(TextAsset));
			string[] splitRow = resource.text.Split(new char[] {'\n'});
			for (int rowIndex = 1; rowIndex < splitRow.Length; ++rowIndex) {
				// Splitting on '\r' and keeping piece 0 drops the carriage return of a CRLF file,
				// so "5\t2\r" becomes "5\t2" before the tab split.
				string[] splitColumn = splitRow[rowIndex].Split(new char[] {'\r'});
				string[] splitData = splitColumn[0].Split(new char[] {'\t'});
				// A blank line, such as the empty piece after a final newline, splits into one
				// element and is skipped rather than parsed.
				if (splitData.Length <= 1)
					continue;

				var data = new TableGuildAuthorityData(splitData);
				// Dictionary.Add throws ArgumentException if two rows share the same no, so the
				// numbers in the sheet must be unique.
				_sheet.Add(data.no, data);
			}
		}

		public Language localize{ get { return _localize; } }


		public static int GetTableCount()
		{
			return GSingleton<TableGuildAuthority>.instance._sheet.Count;
		}

		public static TableGuildAuthorityData GetData(int tableNo)
		{
			// There is no key check here, so an unknown tableNo throws KeyNotFoundException from
			// the indexer.
			return GSingleton<TableGuildAuthority>.instance._sheet[tableNo];
		}

		public static Dictionary<int, TableGuildAuthorityData> GetSheet()
		{
			// Returns the live dictionary, so every getter sees any change a caller makes to it.
			return GSingleton<TableGuildAuthority>.instance._sheet;
		}

		public static int GetNo(int tableNo)
		{ 
			// The check only logs and execution continues, so the indexer below still throws
			// KeyNotFoundException for the missing key. Every per-column getter below follows the
			// same pattern.
			if (GSingleton<TableGuildAuthority>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildAuthority>.instance._sheet[tableNo].no; 
		}

		public static GuildMemberLevel GetMemberLevel(int tableNo)
		{ 
			if (GSingleton<TableGuildAuthority>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildAuthority>.instance._sheet[tableNo].memberLevel; 
		}

		public static int GetMemberManage(int tableNo)
		{ 
			if (GSingleton<TableGuildAuthority>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildAuthority>.instance._sheet[tableNo].memberManage; 
		}

		public static int GetMemberGiveMaster(int tableNo)
		{ 
			if (GSingleton<TableGuildAuthority>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildAuthority>.instance._sheet[tableNo].memberGiveMaster; 
		}

		public static int GetMemberEntrust(int tableNo)
		{ 
			if (GSingleton<TableGuildAuthority>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildAuthority>.instance._sheet[tableNo].memberEntrust; 
		}

		public static int GetMemberKicking(int tableNo)
		{ 
			if (GSingleton<TableGuildAuthority>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildAuthority>.instance._sheet[tableNo].memberKicking; 
		}

		public static int GetRequestListManage(int tableNo)
		{ 
			if (GSingleton<TableGuildAuthority>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildAuthority>.instance._sheet[tableNo].requestListManage; 
		}

		public static int GetMakeNotice(int tableNo)
		{ 
			if (GSingleton<TableGuildAuthority>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildAuthority>.instance._sheet[tableNo].makeNotice; 
		}

		public static int GetGuildDisband(int tableNo)
		{ 
			if (GSingleton<TableGuildAuthority>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildAuthority>.instance._sheet[tableNo].guildDisband; 
		}

		public static int GetGuildSetting(int tableNo)
		{ 
			if (GSingleton<TableGuildAuthority>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildAuthority>.instance._sheet[tableNo].guildSetting; 
		}

		public static int GetGuildAbilityUp(int tableNo)
		{ 
			if (GSingleton<TableGuildAuthority>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildAuthority>.instance._sheet[tableNo].guildAbilityUp; 
		}

		public static int GetGuildRaidLevelDown(int tableNo)
		{ 
			if (GSingleton<TableGuildAuthority>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildAuthority>.instance._sheet[tableNo].guildRaidLevelDown; 
		}
	}
}
