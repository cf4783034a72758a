/*
 * Loads the PvP chat macro sheet and overlays its two text columns with strings from a
 * per-language file. The constructor parses the base sheet into _sheet, then calls
 * ReloadStringSheet with the current language from StringTableLoader. GetData, GetSheet and the
 * two text getters compare the stored language with the current one on each call and reload when
 * they differ, so the text follows language changes. The other getters skip that check. A reload
 * rewrites the row objects in place through ChangeLocalizeData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	public class TablePvpChatMacroData 
	{
		protected int _no;
		protected PvpMacroChatType _pvpMacroChatType;
		protected PvpMacroType _pvpMacroType;
		protected string _chatMacroInfo;
		protected string _chatMacroDescription;
		
		public TablePvpChatMacroData(string[] splitData)
		{
			_no = Convert.ToInt32(splitData[0]);
			_pvpMacroChatType = (PvpMacroChatType)Convert.ToInt32(splitData[1]);
			_pvpMacroType = (PvpMacroType)Convert.ToInt32(splitData[2]);
			_chatMacroInfo = splitData[3];
			_chatMacroDescription = splitData[4];
			
		}
		
		public int no
		{
			get {
				return _no;
			}
		}
		
		public PvpMacroChatType pvpMacroChatType
		{
			get {
				return _pvpMacroChatType;
			}
		}
		
		public PvpMacroType pvpMacroType
		{
			get {
				return _pvpMacroType;
			}
		}
		
		public string chatMacroInfo
		{
			get {
				return _chatMacroInfo;
			}
		}
		
		public string chatMacroDescription
		{
			get {
				return _chatMacroDescription;
			}
		}
		
		/// <summary>
		/// Takes the localized columns in file order: index 0 replaces the info text and index 1
		/// the description. A list with fewer than two entries throws ArgumentOutOfRangeException
		/// after the info text has already been replaced.
		/// </summary>
		public void ChangeLocalizeData(List<string> localizeString)
		{
			_chatMacroInfo = localizeString[0];
			_chatMacroDescription = localizeString[1];
		}
	}

	class TablePvpChatMacro : GSingleton<TablePvpChatMacro>
	{
		
		/// <summary>
		/// Starts as the Language value 0. If the current language at construction is that same
		/// value, the reload returns early and the base sheet's text stays in place.
		/// </summary>
		private Language _localize = (Language)System.Enum.Parse(typeof(Language),0.ToString());
		/// <summary>
		/// Rebuilt on each reload; for each localized row it holds every column after the key.
		/// </summary>
		private Dictionary<int, List<string>> _stringSheet = new Dictionary<int, List<string>>();
		private Dictionary<int, TablePvpChatMacroData> _sheet = new Dictionary<int, TablePvpChatMacroData>();
		
		public Language localize {
			get {
				return _localize;
			}
		}
		
		public TablePvpChatMacro()
		{
			
			var textAsset = (TextAsset)ResourceLoader.LoadResource("TableData/940_PvpChatMacro", typeof(TextAsset));
			var lines = textAsset.text.Split('\n');
			
			for(int i = 1; i < lines.Length; i++)
			{
				var lineData = lines[i].Split('\r');
				var splitData = lineData[0].Split('\t');
				if(splitData.Length <= 1)
					continue;
				TablePvpChatMacroData t = new TablePvpChatMacroData(splitData);
				_sheet.Add(t.no, t);
			}
			// Must run after _sheet is filled, because ReloadStringSheet writes into rows that
			// already exist.
			ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
		}
		
		// Sheet Attribute
		public static int GetTableCount()
		{
			return instance._sheet.Count;
		}
		
		public static TablePvpChatMacroData GetData(int tableNo)
		{
			// Reloads before returning so the row carries text for the current language.
			if(instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
				instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage); 
			return instance._sheet[tableNo];
		}
		
		public static Dictionary<int, TablePvpChatMacroData> GetSheet()
		{
			if(instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
				instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage); 
			return instance._sheet;
		}
		
		// Table Attribute
		public static int GetNo(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }	
			return instance._sheet[tableNo].no;
		}	
		public static PvpMacroChatType GetPvpMacroChatType(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }	
			return instance._sheet[tableNo].pvpMacroChatType;
		}	
		public static PvpMacroType GetPvpMacroType(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }	
			return instance._sheet[tableNo].pvpMacroType;
		}	
		public static string GetChatMacroInfo(int tableNo)
		{
			// Unlike the non-text getters, these also check the language. The key check still only
			// logs, and the indexer throws on a missing key.
			if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }	
			if(instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
				instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage); 
			return instance._sheet[tableNo].chatMacroInfo;
		}
		public static string GetChatMacroDescription(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }	
			if(instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
				instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage); 
			return instance._sheet[tableNo].chatMacroDescription;
		}	
		public void ReloadStringSheet( Language nation )
		{
			// NONE leaves the current text and the stored language unchanged.
			if (nation == Language.NONE )
				return;
			
			if(_localize == nation)
				return;
			
			// Set before loading, so on later calls the early return above matches this language
			// even if this load stops on an exception.
			_localize = nation;
			
			_stringSheet.Clear();
			
			// The file name is the base name followed by the enum member's name as returned by
			// ToString().
			string nation_path = "TableDataLocalize/940_PvpChatMacro_"+nation.ToString();
			
			var stringAsset = (TextAsset)ResourceLoader.LoadResource(nation_path, typeof(TextAsset));
			var lines = stringAsset.text.Split('\n');
			
			for(int i = 1; i < lines.Length; i++)
			{
				var lineData = lines[i].Split('\r');
				var splitData = lineData[0].Split('\t');
				if(splitData.Length <= 1)
					continue;
				int key = Convert.ToInt32(splitData[0]);
				List<string> tempData = new List<string>();
				
				
				// Copies every column after the key, so the localized file's column order decides
				// which text goes to info and which to description.
				for ( int j = 1; j < splitData.Length; ++j)
				{
					tempData.Add(splitData[j]);
				}
				// A duplicate key in the localized file throws ArgumentException.
				_stringSheet.Add(key, tempData);
				// Every localized key must exist in the base sheet. An unknown key throws
				// KeyNotFoundException partway through, and rows processed earlier keep their new
				// text.
				_sheet[key].ChangeLocalizeData(tempData);
			}
		}
	}
	
}
