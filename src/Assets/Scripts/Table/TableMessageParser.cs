/*
 * Builds an in-memory message table from a tab-separated resource and overlays per-language
 * nickname, title and contents text from a second resource. The singleton constructor parses the
 * base table into TableMessageParserData rows keyed by number, then applies the current language.
 * GetData, GetSheet, GetFromNickName, GetTitle and GetContents reload that text when
 * StringTableLoader's current language differs from the one last applied. GetParsingMessage splits
 * tab-separated parameters, converts each one through ParseWord using the row's word-type list,
 * and formats the results into the row's contents.
 */
#define ENABLE_LOG

using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
	/// <summary>
	/// One row of the message table; valueList and functionLinkList keep only the columns that were
	/// not "-1".
	/// </summary>
	public class TableMessageParserData
	{
		protected int					_no;
		protected ChatMessageType		_massageType;
		protected MessageParsingType	_type;
		protected string				_fromNickName;
		protected string				_title;
		protected string				_contents;
		/// <summary>
		/// Filled from columns 6 to 9, with "-1" columns dropped, so positions shift: if column 6
		/// is "-1" and column 7 is "2", valueList[0] is 2. GetParsingMessage pairs parameters with
		/// this list by position.
		/// </summary>
		protected List<WordParsingType>	_valueList = new List<WordParsingType>();
        /// <summary>
        /// Up to three entries from columns 10 to 12, compacted the same way as _valueList.
        /// </summary>
        protected List<ButtonFunc> _functionLinkList = new List<ButtonFunc>();
        protected ChatMessageType _chatMessageType; //'Client Chat Message Type 
        protected LogRemainType _historyRemainType; //'Client History Log Message Remain Type			
        
		/// <summary>
		/// splitData needs at least 15 entries or indexing throws, and Convert.ToInt32 throws on
		/// non-numeric text in any numeric column. Columns 1 and 13 are both read as
		/// ChatMessageType.
		/// </summary>
		public TableMessageParserData(string []splitData)
		{
			_no = System.Convert.ToInt32(splitData[0]);
			_massageType = (ChatMessageType)System.Convert.ToInt32(splitData[1]);
			_type = (MessageParsingType)System.Convert.ToInt32(splitData[2]);
			_fromNickName = splitData[3];
			_title = splitData[4];
			_contents = splitData[5];
			
			// Exact string comparison, so only the literal text "-1" marks an empty slot.
			if (splitData[6]!="-1")
				_valueList.Add((WordParsingType)System.Convert.ToInt32(splitData[6]));
			
			if (splitData[7]!="-1")
				_valueList.Add((WordParsingType)System.Convert.ToInt32(splitData[7]));
			
			if (splitData[8]!="-1")
				_valueList.Add((WordParsingType)System.Convert.ToInt32(splitData[8]));
			
			if (splitData[9]!="-1")
				_valueList.Add((WordParsingType)System.Convert.ToInt32(splitData[9]));

            if (splitData[10] != "-1")
                _functionLinkList.Add((ButtonFunc)System.Convert.ToInt32(splitData[10]));

            if (splitData[11] != "-1")
                _functionLinkList.Add((ButtonFunc)System.Convert.ToInt32(splitData[11]));

            if (splitData[12] != "-1")
                _functionLinkList.Add((ButtonFunc)System.Convert.ToInt32(splitData[12]));

            _chatMessageType = (ChatMessageType)System.Convert.ToInt32(splitData[13]);
            _historyRemainType = (LogRemainType)System.Convert.ToInt32(splitData[14]);			
		}
		
		public int no { 
			get { return _no; } 
		}
		
		public ChatMessageType massageType {
			get { return _massageType; }
		}
		
		public MessageParsingType type {
			get { return _type; }
		}
		
		public string fromNickName {
			get { return _fromNickName; }
		}
		
		public string title { 
			get { return _title; } 
		}
		
		public string contents {
			get { return _contents; }
		}
		
		public List<WordParsingType> valueList {
			get { return _valueList; }
		}

        public List<ButtonFunc> functionLinkList
        {
            get { return _functionLinkList; }
        }

        public ChatMessageType chatMessageType
        {
            get { return _chatMessageType; }
        }

        public LogRemainType historyRemainType
        {
            get { return _historyRemainType; }
        }
		
		/// <summary>
		/// Overwrites the three text fields from localized columns 1, 2 and 3 (list indices 0 to
		/// 2); a list shorter than three entries throws.
		/// </summary>
		public void ChangeLocalizeData(List<string> localizeString)
		{
			_fromNickName = localizeString[0];
			_title = localizeString[1];
			_contents = localizeString[2];
		}
	}
	
	/// <summary>
	/// Lazily created singleton. Every static accessor reaches the shared instance, so the first
	/// call also loads both resources.
	/// </summary>
	internal class TableMessageParser : GSingleton<TableMessageParser>
	{
		/// <summary>
		/// Language last applied by ReloadStringSheet; compared against StringTableLoader's current
		/// language to decide whether to reload.
		/// </summary>
		private Language _localize;
        /// <summary>
        /// Raw localized columns per key, cleared and refilled on each successful reload.
        /// </summary>
        private Dictionary<int, List<string>> _stringSheet = new Dictionary<int, List<string>>();
		private Dictionary<int, TableMessageParserData>	_sheet = new Dictionary<int, TableMessageParserData>();
		
		public TableMessageParser()
		{
			TextAsset	text_asset = (TextAsset)ResourceLoader.LoadResource("TableData/920_MessageParser", typeof(TextAsset));
			string[] 	text_line  = text_asset.text.Split(new char[]{'\n'});
			for (int i = 1; i < text_line.Length; ++i) 
			{
				string[] 				split_data = text_line[i].Split(new char[]{'\r'});
				string[] 				split_line	= split_data[0].Split(new char[]{'\t'});
				
				if (split_line.Length <= 1)
					continue;
				
				TableMessageParserData 	data = new TableMessageParserData(split_line);
				_sheet.Add(data.no, data);
				
			}
			
			// Applies localized text right away so rows do not keep the base table's text.
			ReloadStringSheet(StringTableLoader.instance.curLanguage);			
		}
		
		public Language localize {
			get { return _localize; }
		}
		
		/// <summary>
		/// Reads the count without checking the language, since the row count is the same for every
		/// language.
		/// </summary>
		public static int GetTableCount()
		{
			return GSingleton<TableMessageParser>.instance._sheet.Count;
		}
		
		/// <summary>
		/// A missing tableNo throws KeyNotFoundException; no error is logged here first.
		/// </summary>
		public static TableMessageParserData GetData(int tableNo)
		{
			if (GSingleton<TableMessageParser>.instance.localize != StringTableLoader.instance.curLanguage)
				GSingleton<TableMessageParser>.instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			
			return GSingleton<TableMessageParser>.instance._sheet[tableNo];
		}
		
		public static Dictionary<int, TableMessageParserData> GetSheet()
		{
			if (GSingleton<TableMessageParser>.instance.localize != StringTableLoader.instance.curLanguage)
				GSingleton<TableMessageParser>.instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			
			return GSingleton<TableMessageParser>.instance._sheet;
		}
		
		/// <summary>
		/// The error log only adds context; for a missing key the indexer below still throws.
		/// </summary>
		public static int GetNo(int tableNo)
		{
			if (!GSingleton<TableMessageParser>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : "+tableNo);
			return GSingleton<TableMessageParser>.instance._sheet[tableNo].no;
		}
		
		public static ChatMessageType GetMassageType(int tableNo)
		{
			if (!GSingleton<TableMessageParser>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : "+tableNo);
			return GSingleton<TableMessageParser>.instance._sheet[tableNo].massageType;
		}
		
		public static MessageParsingType GetType(int tableNo)
		{
			if (!GSingleton<TableMessageParser>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : "+tableNo);
			return GSingleton<TableMessageParser>.instance._sheet[tableNo].type;
		}
		
		public static string GetFromNickName(int tableNo)
		{
			if (!GSingleton<TableMessageParser>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : "+tableNo);
			
			// The key check runs before the reload, so a missing key is logged and then throws
			// after any reload.
			if (GSingleton<TableMessageParser>.instance.localize != StringTableLoader.instance.curLanguage)
				GSingleton<TableMessageParser>.instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			return GSingleton<TableMessageParser>.instance._sheet[tableNo].fromNickName;
		}
		
		public static string GetTitle(int tableNo)
		{
			if (!GSingleton<TableMessageParser>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : "+tableNo);
			
			if (GSingleton<TableMessageParser>.instance.localize != StringTableLoader.instance.curLanguage)
				GSingleton<TableMessageParser>.instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			return GSingleton<TableMessageParser>.instance._sheet[tableNo].title;
		}
		
		public static string GetContents(int tableNo)
		{
			if (!GSingleton<TableMessageParser>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : "+tableNo);
			
			if (GSingleton<TableMessageParser>.instance.localize != StringTableLoader.instance.curLanguage)
				GSingleton<TableMessageParser>.instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			return GSingleton<TableMessageParser>.instance._sheet[tableNo].contents;
		}
		
		/// <summary>
		/// No language check here: word types come from the base table and do not change with
		/// language.
		/// </summary>
		public static List<WordParsingType> GetValueList(int tableNo)
		{
			if (!GSingleton<TableMessageParser>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : "+tableNo);
			return GSingleton<TableMessageParser>.instance._sheet[tableNo].valueList;
		}
		
		/// <summary>
		/// order indexes the compacted list, so it counts only non-"-1" columns; out of range
		/// throws.
		/// </summary>
		public static WordParsingType GetValueByOrder(int tableNo, int order)
		{
			if (!GSingleton<TableMessageParser>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : "+tableNo);
			return GSingleton<TableMessageParser>.instance._sheet[tableNo].valueList[order];
		}

        public static List<ButtonFunc> GetFunctionLinkList(int tableNo)
        {
            if (!GSingleton<TableMessageParser>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return GSingleton<TableMessageParser>.instance._sheet[tableNo].functionLinkList;
        }

        public static ButtonFunc GetFunctionLinkByOrder(int tableNo, int order)
        {
            if (!GSingleton<TableMessageParser>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return GSingleton<TableMessageParser>.instance._sheet[tableNo].functionLinkList[order];
        }

        public static ChatMessageType GetChatMessageType(int tableNo)
        {
            if (!GSingleton<TableMessageParser>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return GSingleton<TableMessageParser>.instance._sheet[tableNo].chatMessageType;
        }

        public static LogRemainType GetHistoryRemainType(int tableNo) {
            if (!GSingleton<TableMessageParser>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return GSingleton<TableMessageParser>.instance._sheet[tableNo].historyRemainType;
        }

        /// <summary>
        /// Returns early on Language.Invalid or when the language is already applied, so repeated
        /// calls are cheap.
        /// </summary>
        public void ReloadStringSheet(Language nation)
		{
			if (nation == Language.Invalid)
				return;
			
			if (_localize == nation)
				return;

            // _localize is set before the resource loads, so a reload that throws partway is not
            // retried for the same language.
            _localize = nation;
            _stringSheet.Clear();

            // The language enum's name becomes the resource suffix.
            string resourcePath = "TableDataLocalize/920_MessageParser_" + nation.ToString();
			TextAsset 	text_asset = (TextAsset)ResourceLoader.LoadResource(resourcePath, typeof(TextAsset));
			string[]    text_line  = text_asset.text.Split(new char[]{'\n'});
			for (int i = 1; i < text_line.Length; ++i) 
			{
				string[] 				split_data = text_line[i].Split(new char[]{'\r'});
				string[] 				split_line = split_data[0].Split(new char[]{'\t'});

                if (split_line.Length <= 1)
					continue;

				// Column 0 is the row number; the remaining columns, in order, become the
				// localized text list.
				int		key = System.Convert.ToInt32(split_line[0]);
				var 	table_data = new List<string>();

				for (int j = 1; j < split_line.Length; ++j)
				{
					table_data.Add(split_line[j]);
				}

                // A key repeated within one localized file makes Add throw.
                _stringSheet.Add(key, table_data);
				
				// Every localized key must already exist in _sheet or this throws. Rows missing
				// from the localized file keep whatever text they had before.
				_sheet[key].ChangeLocalizeData(table_data);
				
			}

		}

		/// <summary>
		/// Example: contents "{0} found {1}", valueList [CreatureName, ItemName] and parseData
		/// "12\t7" produce the creature name of 12 and the item name of 7 in those slots.
		/// </summary>
		public static string GetParsingMessage(int parseTableNo, string parseData)
		{
            // A null parseData becomes one space, which splits into a single field.
            if (parseData == null) parseData = " ";
			string[] paresDataArray = parseData.Split('\t');
			List<WordParsingType> parseInfo = GetValueList(parseTableNo);
			// Calling GetContents may trigger a language reload, so the returned text matches the
			// current language.
			string returnString = GetContents(parseTableNo);

            // Four slots match the most word columns a row can hold. Slots left unfilled stay
            // null, and string.Format prints null as empty. Contents that use an index of 4 or
            // above throw FormatException.
            string[] strArray = new string[4];

			// Stops at the shorter of the parameter list and the word-type list, so extra
			// parameters are ignored.
			for(int i = 0; i < paresDataArray.Length && i < parseInfo.Count; ++i)
			{
				// parsingData
				string destWord = ParseWord(parseInfo[i], paresDataArray[i]);

                strArray[i] = destWord;
			}

            string parsingString = string.Format(returnString, strArray);
			return parsingString;
		}

		/// <summary>
		/// Turns one raw parameter into display text according to its word type.
		/// </summary>
		public static string ParseWord(WordParsingType type, string word)
		{
            // None yields an empty string instead of the raw word.
            if (type == WordParsingType.None)
                return string.Empty;

			string resultValue = null;

			switch(type)
			{
				case WordParsingType.LeagueType:
					// 리그 종류별
					resultValue = TableLeague.GetName(System.Convert.ToInt32(word));
					break;
	
				case WordParsingType.CreatureName:
					// 크리처 이름
					resultValue = TableCreature.GetName(System.Convert.ToInt32(word));
					break;
		
				case WordParsingType.ItemName:
					// 아이템 이름
					resultValue = TableCreatureItem.GetName(System.Convert.ToInt32(word));
					break;
				
				case WordParsingType.GuildMemberLevel:
					// 길드 멤버 타입				
					GuildMemberLevel level = (GuildMemberLevel)System.Convert.ToInt32(word);
                    // The grade name becomes part of the localization key, for example
                    // "GuildGrade_" followed by the enum member's name.
                    resultValue = Localization.Get("GuildGrade_" + level.ToString());
					break;
		
				case WordParsingType.GuildSkillName:
					// 길드 스킬 이름		
					if(TableGuildAbility.GetAbilityType(UI.ToInt(word)) == GuildAbilityType.AttackAbility ||
					   TableGuildAbility.GetAbilityType(UI.ToInt(word)) == GuildAbilityType.DefenceAbility)
					{
						resultValue = TableCreatureSkill.GetName(TableGuildAbility.GetGuildAbilityIndex(UI.ToInt(word)));
					}
					else
					{
						resultValue = TableGuildAssistAbility.GetName(TableGuildAbility.GetGuildAbilityIndex(UI.ToInt(word)));
					}
                    break;
		
				case WordParsingType.GuildItem:
					// 길드 품목
					resultValue = TableShop.GetProductName(UI.ToInt(word));
					break;

				case WordParsingType.ClearTowerFloor:
					// 클리어 한 시련층
					resultValue = TableDungeon.GetDungeonName(UI.ToInt(word));
					break;

				case WordParsingType.RaidGrade:
					// 레이드 등급
					int rank = System.Convert.ToInt32(word);
					// 0 maps to S, 1 to A and 2 to B; any other number, including a negative one,
					// maps to C.
					if(rank == 0) resultValue = "S";
					else if(rank == 1) resultValue = "A";
					else if(rank == 2) resultValue = "B";
					else resultValue = "C";
					break;

				default:
					// unParsingValue
					resultValue = word;
				break;

			}
		
			return resultValue;
		}
	}
	
}
