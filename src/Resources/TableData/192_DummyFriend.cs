/*
 * Loads the 192_DummyFriend table of friend records (number, name, ladder points, leader creature,
 * guild name) and overlays the name and guild name with text from a per-language file. The
 * constructor builds _sheet from the base file and then calls ReloadStringSheet for the current
 * language. That call must come second, because the overlay writes into rows that already exist.
 * The static getters that return localized text compare the table's language with
 * StringTableLoader's current language and reload before reading, while the numeric getters read
 * the row directly.
 */
#define ENABLE_LOG

using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures
{
	/// <summary>
	/// name and guildName are the only fields replaced after construction, through
	/// ChangeLocalizeData; the numeric fields keep the base file's values.
	/// </summary>
	public class TableDummyFriendData
	{
		// 행 번호.
		protected int	    _no;
		// 유저 명.
		protected string	    _name;
		// 래더 포인트.
		protected int	    _ladderPoint;
		// 리더 크리쳐.
		protected int	    _leaderCreature;
		// 길드 명.
		protected string	    _guildName;


		// Generation Data.
		public TableDummyFriendData( string[] splitData )
		{
			// 행 번호.
			_no	= System.Convert.ToInt32(splitData[0]);

			// 유저 명.
			_name	= splitData[1];

			// 래더 포인트.
			_ladderPoint	= System.Convert.ToInt32(splitData[2]);

			// 리더 크리쳐.
			_leaderCreature	= System.Convert.ToInt32(splitData[3]);

			// 길드 명.
			_guildName	= splitData[4];

		}

		// 행 번호.
		public int no { get{ return _no; } }

		// 유저 명.
		public string name { get{ return _name; } }

		// 래더 포인트.
		public int ladderPoint { get{ return _ladderPoint; } }

		// 리더 크리쳐.
		public int leaderCreature { get{ return _leaderCreature; } }

		// 길드 명.
		public string guildName { get{ return _guildName; } }

		/// <summary>
		/// Takes the localized columns in file order: index 0 becomes the name and index 1 the
		/// guild name, so the list needs at least two entries or ArgumentOutOfRangeException is
		/// thrown. The object is changed in place, so references returned earlier by GetData or
		/// GetSheet see the new text.
		/// </summary>
		public void ChangeLocalizeData( List<string> localizeString )
		{
			_name = localizeString[0];
			_guildName = localizeString[1];
		}
	}

	internal class TableDummyFriend : GSingleton<TableDummyFriend>
	{
		Language										_localize = Language.None;

		// For Localize
		Dictionary<int, List<string> > 						_stringSheet = new Dictionary<int, List<string> >();

		Dictionary<int, TableDummyFriendData> 				_sheet = new Dictionary<int, TableDummyFriendData>();

		// Use this for initialization
		public TableDummyFriend()
		{
			TextAsset csvFile = (TextAsset)ResourceLoader.LoadResource("TableData/" + "192_DummyFriend", typeof(TextAsset));  
			string fileText = csvFile.text;

			string[] textSplit = fileText.Split('\n');

			// 0번째는 타이틀.
			for (int i = 1; i < textSplit.Length; ++i)
			{
				string[] receiveSplit = textSplit[i].Split('\r');
				string[] splitData = receiveSplit[0].Split('\t');

				// 데이터가 없으면 넘어간다.
				if (splitData.Length <= 1)
					continue;

				TableDummyFriendData newData = new TableDummyFriendData(splitData);
				_sheet.Add(newData.no,  newData);
			}

			ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
		}

		public Language localize { get{ return _localize; } }

		#region static function.

		public static int GetTableCount()
		{
			return GSingleton<TableDummyFriend>.instance._sheet.Count;
		}

		public static TableDummyFriendData GetData( int tableNo )
		{
			// Reloads before returning so the row's strings match the current language; the reload
			// returns at once when the language is unchanged.
			if( GSingleton<TableDummyFriend>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage )
			{
				GSingleton<TableDummyFriend>.instance.ReloadStringSheet( GSingleton<StringTableLoader>.instance.curLanguage );
			}

			return GSingleton<TableDummyFriend>.instance._sheet[tableNo];
		}

		public static Dictionary<int, TableDummyFriendData> GetSheet()
		{
			if( GSingleton<TableDummyFriend>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage )
			{
				GSingleton<TableDummyFriend>.instance.ReloadStringSheet( GSingleton<StringTableLoader>.instance.curLanguage );
			}
			return GSingleton<TableDummyFriend>.instance._sheet;
		}

		public static int GetNo(int tableNo)
		{
			if( GSingleton<TableDummyFriend>.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return GSingleton<TableDummyFriend>.instance._sheet[tableNo].no;
		}

		public static string GetName(int tableNo)
		{
			if( GSingleton<TableDummyFriend>.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			// The key check runs before the reload, so the log refers to the base table, and a row
			// missing there still throws at the indexer below.
			if( GSingleton<TableDummyFriend>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage )
			{
				GSingleton<TableDummyFriend>.instance.ReloadStringSheet( GSingleton<StringTableLoader>.instance.curLanguage );
			}
			return GSingleton<TableDummyFriend>.instance._sheet[tableNo].name;
		}

		public static int GetLadderPoint(int tableNo)
		{
			if( GSingleton<TableDummyFriend>.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return GSingleton<TableDummyFriend>.instance._sheet[tableNo].ladderPoint;
		}

		public static int GetLeaderCreature(int tableNo)
		{
			if( GSingleton<TableDummyFriend>.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return GSingleton<TableDummyFriend>.instance._sheet[tableNo].leaderCreature;
		}

		public static string GetGuildName(int tableNo)
		{
			if( GSingleton<TableDummyFriend>.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			if( GSingleton<TableDummyFriend>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage )
			{
				GSingleton<TableDummyFriend>.instance.ReloadStringSheet( GSingleton<StringTableLoader>.instance.curLanguage );
			}
			return GSingleton<TableDummyFriend>.instance._sheet[tableNo].guildName;
		}



		#endregion

		// for localize.
		public void ReloadStringSheet( Language nation )
		{
			// Language.None selects no localize file, and an unchanged language keeps the strings
			// already applied, so both cases return without reading a file.
			if( nation == Language.None )
				return;

			if( _localize == nation )
				return;
			
			_localize = nation;
			
			// Cleared so that keys added for the previous language do not collide with the new
			// ones.
			_stringSheet.Clear();
			
			// The enum value is appended by its name through string concatenation, giving one
			// resource per language.
			string localizeFileUri = "TableDataLocalize/192_DummyFriend_" + nation;
			
			TextAsset localizeFile = (TextAsset)ResourceLoader.LoadResource(localizeFileUri, typeof(TextAsset));  
			string localizeText = localizeFile.text;
			
			string[] textSplit = localizeText.Split('\n');
			
			// 0번째는 타이틀.
			for (int i = 1; i < textSplit.Length; ++i)
			{
				string[] receiveSplit = textSplit[i].Split('\r');
				string[] splitData = receiveSplit[0].Split('\t');
				
				// 데이터가 없으면 넘어간다.
				if (splitData.Length <= 1)
					continue;
				
				// Traced example: the line "3\tNameA\tGuildA" gives no 3 and strList ["NameA",
				// "GuildA"], which replace row 3's name and guild name. A number absent from
				// _sheet makes _sheet[no] throw KeyNotFoundException, and a repeated number makes
				// _stringSheet.Add throw ArgumentException.
				int no = System.Convert.ToInt32(splitData[0]);
				
				List<string> strList = new List<string>();
				for( int j = 1 ; j < splitData.Length ; ++j )
				{
					strList.Add(splitData[j]);
				}
				_stringSheet.Add(no, strList);
				_sheet[no].ChangeLocalizeData(strList);
			}
		}

	}
}
