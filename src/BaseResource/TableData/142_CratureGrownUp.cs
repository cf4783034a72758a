/*
 * Loads a growth-type table whose three text columns are later replaced by language-specific
 * strings. The constructor parses the base resource into _sheet. It then calls ReloadStringSheet
 * with StringTableLoader's current language, which reads a per-language resource and overwrites
 * the text fields of each matching row. GetData, GetSheet and the three string getters compare
 * _localize with the current language first, and reload when the two differ. A language switch
 * therefore takes effect on the next such call. GetNo and GetTableCount skip that comparison.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures
{
	public class TableCratureGrownUpData
	{
		protected int			_no;
		protected string		_grownUpType;
		protected string		_statDistributionType;
		protected string		_description;
		
		/// <summary>
		/// Cells 1–3 are kept as raw text from the base resource until a localized sheet overwrites
		/// them.
		/// </summary>
		public TableCratureGrownUpData(string[] splitData)
		{
			_no = Convert.ToInt32(splitData[0]);
			_grownUpType = splitData[1];
			_statDistributionType = splitData[2];
			_description = splitData[3];
		}
		
        #region Get and Set Values
        public int no
        {
            get { return _no; }
        }
        public string grownUpType
        {
            get { return _grownUpType; }
        }
        public string statDistributionType
        {
            get { return _statDistributionType; }
        }
        public string description
        {
            get { return _description; }
        }
		/// <summary>
		/// Takes localized cells in column order: index 0 becomes grownUpType, 1 becomes
		/// statDistributionType, 2 becomes description. A list with fewer than three items throws
		/// ArgumentOutOfRangeException partway, after the earlier fields are already replaced.
		/// </summary>
		public void ChangeLocalizeData(List<string> localizeString)
		{
			_grownUpType = localizeString[0];
			_statDistributionType = localizeString[1];
			_description = localizeString[2];
		}
        #endregion
    };
	
	internal class TableCratureGrownUp : GSingleton<TableCratureGrownUp>
	{
		/// <summary>
		/// The language whose strings are currently applied; it stays None until ReloadStringSheet
		/// is given a language other than None.
		/// </summary>
		Language	_localize		=			Language.None;
		
		/// <summary>
		/// Localized cells per key, with the key cell removed; the sheet is cleared and rebuilt on
		/// every reload.
		/// </summary>
		Dictionary<int, List<string>>
					_stringSheet	=			new Dictionary<int, List<string>>();
		
		Dictionary<int, TableCratureGrownUpData>
					_sheet			=			new Dictionary<int, TableCratureGrownUpData>();
		
		public TableCratureGrownUp()
		{
			TextAsset addRef = (TextAsset)ResourceLoader.LoadResource("TableData/142_CratureGrownUp", typeof(TextAsset));
			string[] lineDatas = addRef.text.Split('\n');
			
			for(int i=1; i<lineDatas.Length; i++)
			{
				string[] splitLineData = lineDatas[i].Split('\r');
				string[] splitData = splitLineData[0].Split('\t');
				if (splitData.Length <= 1)
				{
					continue;
				}
				
				TableCratureGrownUpData data = new TableCratureGrownUpData(splitData);
				_sheet.Add(data.no, data);
			}

			// Applies localized text straight after loading; if the current language is None, the
			// rows keep the base text.
			ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
		}
		
		#region Get and Set Values
		public 	Language						localize									{	get { return _localize; 	}	}

		public static	int							GetTableCount()
		{
			return instance._sheet.Count;
		}

		public static	TableCratureGrownUpData GetData(int tableNo)
		{
			// Reloads before returning, so the returned row carries the current language's text.
			if(instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
			{
				instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
			}

            return instance._sheet[tableNo];
		}
		
		public static	Dictionary<int, TableCratureGrownUpData>
													GetSheet()
		{
			if(instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
			{
				instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
			}

			return instance._sheet;
		}
		
		////////////////////////////TableCratureGrownUpData////////////////////////

		public static int GetNo(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].no;
		}
		
		public static string GetGrownUpType(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			// The key check runs before the reload, so an invalid key is logged even when a reload
			// then follows.
			if(instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
			{
				instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
			}
			return instance._sheet[tableNo].grownUpType;
		}
		
		public static string GetStatDistributionType(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			if(instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
			{
				instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
			}
			return instance._sheet[tableNo].statDistributionType;
		}
		
		public static string GetDescription(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			if(instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
			{
				instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
			}
			return instance._sheet[tableNo].description;
		}
		#endregion
		
		/// <summary>
		/// Returns at once for None or for the language already applied, so the getters' repeated
		/// calls cost only a comparison.
		/// </summary>
		public void ReloadStringSheet(Language nation)
		{
			if (nation == Language.None)
			{
				return;
			}
			if (_localize == nation)
			{
				return;
			}

			// _localize is set before the resource is read, so a later call with the same language
			// returns early even if this load throws partway.
			_localize = nation;

			//Reset data.
			_stringSheet.Clear();
			
			
			// Appends the enum's name to the path, giving a resource such as
			// TableDataLocalize/142_CratureGrownUp_ plus the language name.
			string path = "TableDataLocalize/142_CratureGrownUp_" + nation;
			TextAsset addRef = (TextAsset)ResourceLoader.LoadResource(path, typeof(TextAsset));
			string[] lineDatas = addRef.text.Split('\n');
			
			//First line is used for information guide. Start at 1.
			for(int i=1; i<lineDatas.Length; i++)
			{
				string[] splitLineData = lineDatas[i].Split('\r');
				string[] splitData = splitLineData[0].Split('\t');
				if (splitData.Length <= 1)
				{
					continue;
				}
				
				// Every key must already exist in _sheet, or the _sheet[key] lookup below throws.
				// Rows missing from the localized file keep their previous language's text.
				int key = Convert.ToInt32(splitData[0]);
				List<string> localizeData = new List<string>();
				// Copies cells from index 1 onward, so localizeData[0] is the localized
				// grownUpType that ChangeLocalizeData expects.
				for(int dataIdx=1; dataIdx<splitData.Length; dataIdx++)
				{
					localizeData.Add(splitData[dataIdx]);
				}
				// Add throws ArgumentException if the localized resource repeats a key.
				_stringSheet.Add(key, localizeData);

				_sheet[key].ChangeLocalizeData(localizeData);
			}
		}
	}
}
