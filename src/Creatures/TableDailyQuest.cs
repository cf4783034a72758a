using System;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	/// <summary> 
	/// TableDailyQuest 
	/// </summary>
	internal class TableDailyQuest : GSingleton<TableDailyQuest>
	{
		/// <summary>肺某老扼捞綽 庭憋狼 粕绢 备盒</summary>
		private Language _localize;
	
		/// <summary> 抛捞喉 单捞磐 </summary>
		private Dictionary<int, List<string>>			_stringSheet	= new Dictionary<int, List<string>>();
		/// <summary>
		/// Rows keyed by quest number. Their name and description are replaced with localized text.
		/// </summary>
		private Dictionary<int, TableDailyQuestData>	_sheet	= new Dictionary<int, TableDailyQuestData>();
		
		public TableDailyQuest()
		{
			TextAsset	asset = (TextAsset)ResourceLoader.LoadResource("TableData/194_DailyQuest", typeof(TextAsset));
			string[]	lines = asset.text.Split('\n');   // 临官老 颇放
		
			for(int i=1; i<lines.Length;i++)
			{
				string[] words = lines[i].Split('\r');
			
				string[] splitData = words[0].Split('\t'); // 呕 颇放
				if(splitData.Length <= 1) continue;
	
				TableDailyQuestData newData = new TableDailyQuestData(splitData);
				_sheet.Add(newData.no, newData);
			}

			// Must run after _sheet is filled, because ReloadStringSheet writes into _sheet[no]
			// for every localized row.
			ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
		}
		
		/// <summary>肺某老扼捞綽 庭憋狼 粕绢 备盒</summary>
		public Language localize
		{
			get { return _localize; }
		}
		
		/// <summary>
		/// 抛捞喉狼 俺荐甫 馆券茄促.
		/// </summary>
		/// <returns>抛捞喉狼 俺荐</returns>
		public static int GetTableCount()
		{
			return GSingleton<TableDailyQuest>.instance._sheet.Count;
		}
		
		/// <summary>
		/// 抛捞喉 单捞磐甫 馆券茄促.
		/// </summary>
		/// <param name="tableNo">抛捞喉 锅龋</param>
		/// <returns>抛捞喉 单捞磐</returns>
		public static TableDailyQuestData GetData(int tableNo)
		{
			// Localized strings are reloaded lazily whenever the current language differs from the
			// one last loaded. Only GetData, GetSheet, GetName and GetDescription make this check;
			// the other getters return fields that do not depend on language.
			if( GSingleton<TableDailyQuest>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
			{
				GSingleton<TableDailyQuest>.instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
			}
			return GSingleton<TableDailyQuest>.instance._sheet[tableNo];
		}
		
		/// <summary>
		/// 抛捞喉 傈眉甫 馆券茄促.
		/// </summary>
		/// <returns>抛捞喉 傈眉</returns>
		public static Dictionary<int, TableDailyQuestData> GetSheet()
		{
			if( GSingleton<TableDailyQuest>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
			{
				GSingleton<TableDailyQuest>.instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
			}
			return GSingleton<TableDailyQuest>.instance._sheet;
		}
		
		/// <summary>
		/// 锅龋 橇肺某萍 橇肺某萍 
		/// </summary>
		/// <param name="tableNo">抛捞喉 锅龋</param>
		/// <returns>锅龋 橇肺某萍</returns>
		public static int GetNo(int tableNo)
		{
			if (GSingleton<TableDailyQuest>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);
	
			return GSingleton<TableDailyQuest>.instance._sheet[tableNo].no;
		}
		
		/// <summary>
		/// 涅胶飘 疙";
		/// </summary>
		/// <param name="tableNo">抛捞喉 锅龋</param>
		/// <returns>涅胶飘 疙</returns>
		public static string GetName(int tableNo)
		{
			// The key check runs before the reload, so a missing key is logged before any reload
			// happens.
			if (GSingleton<TableDailyQuest>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);
	
			if( GSingleton<TableDailyQuest>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
			{
				GSingleton<TableDailyQuest>.instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
			}
			return GSingleton<TableDailyQuest>.instance._sheet[tableNo].name;
		}
		
		/// <summary>
		/// 涅胶飘 殿鞭 橇肺某萍 橇肺某萍 
		/// </summary>
		/// <param name="tableNo">抛捞喉 锅龋</param>
		/// <returns>涅胶飘 殿鞭 橇肺某萍</returns>
		public static int GetTier(int tableNo)
		{
			if (GSingleton<TableDailyQuest>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);
	
			return GSingleton<TableDailyQuest>.instance._sheet[tableNo].tier;
		}
		
		/// <summary>
		/// 涅胶飘 扁瓷 橇肺某萍 橇肺某萍 
		/// </summary>
		/// <param name="tableNo">抛捞喉 锅龋</param>
		/// <returns>涅胶飘 扁瓷 橇肺某萍</returns>
		public static DailyQuestFunction GetQuestFunction(int tableNo)
		{
			if (GSingleton<TableDailyQuest>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);
	
			return GSingleton<TableDailyQuest>.instance._sheet[tableNo].questFunction;
		}
		
		/// <summary>
		/// 楷搬 涅胶飘 锅龋 橇肺某萍 橇肺某萍 
		/// </summary>
		/// <param name="tableNo">抛捞喉 锅龋</param>
		/// <returns>楷搬 涅胶飘 锅龋 橇肺某萍</returns>
		public static int GetLinkedDailyQuestNo(int tableNo)
		{
			if (GSingleton<TableDailyQuest>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);
	
			return GSingleton<TableDailyQuest>.instance._sheet[tableNo].linkedDailyQuestNo;
		}
		
		/// <summary>
		/// 扁瓷 蔼 橇肺某萍 橇肺某萍 
		/// </summary>
		/// <param name="tableNo">抛捞喉 锅龋</param>
		/// <returns>扁瓷 蔼 橇肺某萍</returns>
		public static int GetFunctionValue(int tableNo)
		{
			if (GSingleton<TableDailyQuest>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);
	
			return GSingleton<TableDailyQuest>.instance._sheet[tableNo].functionValue;
		}
		
		/// <summary>
		/// 焊惑 鸥涝 橇肺某萍 橇肺某萍 
		/// </summary>
		/// <param name="tableNo">抛捞喉 锅龋</param>
		/// <returns>焊惑 鸥涝 橇肺某萍</returns>
		public static ItemType GetRewardType(int tableNo)
		{
			if (GSingleton<TableDailyQuest>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);
	
			return GSingleton<TableDailyQuest>.instance._sheet[tableNo].rewardType;
		}
		
		/// <summary>
		/// 焊惑 锅龋 橇肺某萍 橇肺某萍 
		/// </summary>
		/// <param name="tableNo">抛捞喉 锅龋</param>
		/// <returns>焊惑 锅龋 橇肺某萍</returns>
		public static int GetRewardNo(int tableNo)
		{
			if (GSingleton<TableDailyQuest>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);
	
			return GSingleton<TableDailyQuest>.instance._sheet[tableNo].rewardNo;
		}
		
		/// <summary>
		/// 焊惑 荐樊 橇肺某萍 橇肺某萍 
		/// </summary>
		/// <param name="tableNo">抛捞喉 锅龋</param>
		/// <returns>焊惑 荐樊 橇肺某萍</returns>
		public static int GetRewardAmount(int tableNo)
		{
			if (GSingleton<TableDailyQuest>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);
	
			return GSingleton<TableDailyQuest>.instance._sheet[tableNo].rewardAmount;
		}
		
		/// <summary>
		/// 汲疙 橇肺某萍 橇肺某萍 
		/// </summary>
		/// <param name="tableNo">抛捞喉 锅龋</param>
		/// <returns>汲疙 橇肺某萍</returns>
		public static string GetDescription(int tableNo)
		{
			if (GSingleton<TableDailyQuest>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);
	
			if( GSingleton<TableDailyQuest>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
			{
				GSingleton<TableDailyQuest>.instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
			}
			return GSingleton<TableDailyQuest>.instance._sheet[tableNo].description;
		}
		
		/// <summary>
		/// 恩抛牢芒俊 焊咯龙 鸥涝 橇肺某萍 橇肺某萍 
		/// </summary>
		/// <param name="tableNo">抛捞喉 锅龋</param>
		/// <returns>恩抛牢芒俊 焊咯龙 鸥涝 橇肺某萍</returns>
		public static ContentsType GetContentsView(int tableNo)
		{
			if (GSingleton<TableDailyQuest>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);
	
			return GSingleton<TableDailyQuest>.instance._sheet[tableNo].contentsView;
		}
		
		/// <summary>
		/// 肺拿 力茄 抛捞喉崔 肺登奥聪促 
		/// </summary>
		/// <param name="nation">措惑篮 肺拿</param>
		public void ReloadStringSheet(Language nation)
		{
			// Language.None leaves the current strings in place.
			if(nation == Language.None)
				return;
			
			// Returns early when this language is already loaded, so the lazy checks in the
			// getters cost one comparison.
			if(_localize == nation)
				return;
			
			_localize = nation;
	
			// Only _stringSheet is cleared. Rows in _sheet that are absent from the new file keep
			// the name and description set earlier.
			_stringSheet.Clear();
			
			// The enum member's name is appended, so each language needs its own asset at this
			// path.
			string assetPath = "TableDataLocalize/194_DailyQuest_" + nation.ToString();
	
			TextAsset asset = (TextAsset)ResourceLoader.LoadResource(assetPath, typeof(TextAsset));
			string[] lines = asset.text.Split('\n');   // 临官老 颇放
		
			for(int i=1; i<lines.Length;i++)
			{
				string[] words = lines[i].Split('\r');
			
				string[] splitData = words[0].Split('\t'); // 呕 颇放
	
				if(splitData.Length <= 1) continue;
	
				int		no = Convert.ToInt32(splitData[0]);
	
				List<string> stringData = new List<string>();
	
				// Cells from index 1 on are kept, so stringData[0] is the column right after the
				// number. ChangeLocalizeData reads it as the name and stringData[1] as the
				// description.
				for(int index = 1; index < splitData.Length; ++index)
				{
					stringData.Add(splitData[index]);
				}
				// A duplicate number in the localized file throws ArgumentException.
				_stringSheet.Add(no, stringData);
				// Every number in the localized file must already exist in _sheet, or a
				// KeyNotFoundException is thrown.
				_sheet[no].ChangeLocalizeData(stringData);
			}
		}
	}
}
