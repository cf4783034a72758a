/*
 * Loads event-quest rows from one table and overlays their name and description with strings from
 * a per-language table, chosen by StringTableLoader's current language. The constructor parses the
 * base table into _sheet and then calls ReloadStringSheet. After that, GetData, GetSheet, GetName
 * and GetDescription compare the cached _localize with the current language and reload before
 * returning, so their results carry the active language's text. The other getters skip this check
 * because the fields they read are not localized. Rows are shared objects, so a reload rewrites
 * the strings inside rows that callers obtained earlier.
 */
namespace Creatures
{
	using System.Collections.Generic;
	using System;
	using Debug = UnityEngine.Debug;

	
	public class TableEventQuestData
	{
		protected int _no;
		protected string _name;
		protected EventQuestFunction _questFunction;
		protected int _functionNo;
		protected int _functionValue;
		protected ItemType _rewardType;
		protected int _rewardNo;
		protected int _rewardAmount;
		protected string _description;
		protected ContentsType _contentsView;
	
		/// <summary>
		/// Expects at least ten tab fields in column order. The enum casts do not check that the
		/// number is a defined member, and non-numeric cells throw FormatException.
		/// </summary>
		public TableEventQuestData(string[] splitData)
		{
			_no = Convert.ToInt32( splitData[0]);
			_name = splitData[1];
			_questFunction = (EventQuestFunction)Convert.ToInt32( splitData[2]);
			_functionNo = Convert.ToInt32( splitData[3]);
			_functionValue = Convert.ToInt32( splitData[4]);
			_rewardType = (ItemType)Convert.ToInt32( splitData[5]);
			_rewardNo = Convert.ToInt32( splitData[6]);
			_rewardAmount = Convert.ToInt32( splitData[7]);
			_description = splitData[8];
			_contentsView = (ContentsType)Convert.ToInt32( splitData[9]);
		}

		public int no						        { get { return _no;						 	} }
		public string name							{ get { return _name;						} }
		public EventQuestFunction questFunction		{ get { return _questFunction;		 	    } }
		public int functionNo						{ get { return _functionNo;					} }
		public int functionValue					{ get { return _functionValue;			 	} }
		public ItemType rewardType					{ get { return _rewardType;				 	} }
		public int rewardNo							{ get { return _rewardNo;					} }
		public int rewardAmount						{ get { return _rewardAmount;			 	} }
		public string description					{ get { return _description;				} }
		public ContentsType contentsView			{ get { return _contentsView;			 	} }
		
		/// <summary>
		/// Overwrites name with entry 0 and description with entry 1 of the localized row. A list
		/// with a single entry changes name and then throws ArgumentOutOfRangeException.
		/// </summary>
		public void ChangeLocalizeData(List<string> localizeString)
		{
			_name = localizeString[0] ;
			_description = localizeString[1] ;
		}
	}
					
	
	internal class TableEventQuest  : GSingleton< TableEventQuest  >
	{
		/// <summary>
		/// Language whose strings are currently applied to the rows; it is compared with the
		/// current language to decide whether to reload.
		/// </summary>
		private Language _localize;
		
		/// <summary>
		/// Localized string lists per row no, cleared and rebuilt on each reload.
		/// </summary>
		private Dictionary<int, List<string>> _stringSheet = new Dictionary<int, List<string>>();

		private Dictionary<int, TableEventQuestData> _sheet = new Dictionary<int, TableEventQuestData>();
	
		public TableEventQuest()
		{
			UnityEngine.TextAsset table = (UnityEngine.TextAsset)ResourceLoader.LoadResource("TableData/195_EventQuest" , typeof(UnityEngine.TextAsset));

			string[] words = table.text.Split('\n');
			for (int line = 1; line < words.Length; ++line)
			{
				string[] splitData  = words[line].Split('\r');
				string[] splitData1 = splitData[0].Split('\t');
				if (splitData1.Length <= 1)
				continue;
		
				TableEventQuestData data = new TableEventQuestData(splitData1);
				// A repeated no throws ArgumentException and aborts construction.
				_sheet.Add(data.no , data);		
					                                                                                                                                                                            
			}
			
			// Must run after _sheet is filled, because ReloadStringSheet writes into existing rows
			// by their no.
			ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
		}
		
		public Language localize 
		{
			get { return _localize; }
		}
		
		public static int GetTableCount()
		{			
				   return instance._sheet.Count;
		}
		
		public static TableEventQuestData GetData(int tableNo)
		{			
				   // Reloading here means the returned row already holds the current language's
				   // name and description.
				   if(instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
				   {
					   instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
				   }
				   
				   return instance._sheet[tableNo];
		}
		
		public static Dictionary<int, TableEventQuestData> GetSheet()
		{			
				   if(instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
				   {
					   instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
				   }
				   
				   return instance._sheet;
		}
		
			      
		public static int GetNo( int tableNo )
		{						
			if(instance._sheet.ContainsKey( tableNo ) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo );							
			}
			
		    return instance._sheet[tableNo].no;
		}
			
			
		public static string GetName( int tableNo )
		{						
			if(instance._sheet.ContainsKey( tableNo ) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo );							
			}
			
			if(instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
			{
				instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
			}
			
		    return instance._sheet[tableNo].name;
		}
			
			
		/// <summary>
		/// Not a localized field, so no language check is made.
		/// </summary>
		public static EventQuestFunction GetQuestFunction( int tableNo )
		{						
			if(instance._sheet.ContainsKey( tableNo ) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo );							
			}
			
		    return instance._sheet[tableNo].questFunction;
		}
			
			
		public static int GetFunctionNo( int tableNo )
		{						
			if(instance._sheet.ContainsKey( tableNo ) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo );							
			}
			
		    return instance._sheet[tableNo].functionNo;
		}
			
			
		public static int GetFunctionValue( int tableNo )
		{						
			if(instance._sheet.ContainsKey( tableNo ) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo );							
			}
			
		    return instance._sheet[tableNo].functionValue;
		}
			
			
		public static ItemType GetRewardType( int tableNo )
		{						
			if(instance._sheet.ContainsKey( tableNo ) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo );							
			}
			
		    return instance._sheet[tableNo].rewardType;
		}
			
			
		public static int GetRewardNo( int tableNo )
		{						
			if(instance._sheet.ContainsKey( tableNo ) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo );							
			}
			
		    return instance._sheet[tableNo].rewardNo;
		}
			
			
		public static int GetRewardAmount( int tableNo )
		{						
			if(instance._sheet.ContainsKey( tableNo ) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo );							
			}
			
		    return instance._sheet[tableNo].rewardAmount;
		}
			
			
		public static string GetDescription( int tableNo )
		{						
			if(instance._sheet.ContainsKey( tableNo ) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo );							
			}
			
			if(instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
			{
				instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
			}
			
		    return instance._sheet[tableNo].description;
		}
			
			
		public static ContentsType GetContentsView( int tableNo )
		{						
			if(instance._sheet.ContainsKey( tableNo ) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo );							
			}
			
		    return instance._sheet[tableNo].contentsView;
		}
		
		
		/// <summary>
		/// Swaps in the strings for the given language by reading its localize table and pushing
		/// each line's columns into the matching row.
		/// </summary>
		public void ReloadStringSheet( Language nation )
		{
			// Language.None leaves the strings already applied in place.
			if( nation == Language.None )
			{
				return;
			}
			
			// If this language is already applied, the file read is skipped.
			if(_localize == nation)
			{
				return;
			}
			// _localize is updated before the file is read, so a later call with this language
			// returns at the check above.
			_localize = nation;

			_stringSheet.Clear();

			// The resource name is the base name plus the enum member's name, so each Language
			// member used here needs its own localize table.
			string tableName = "TableDataLocalize/195_EventQuest_" + nation.ToString();
		
			UnityEngine.TextAsset table = (UnityEngine.TextAsset)ResourceLoader.LoadResource(tableName , typeof(UnityEngine.TextAsset));
		
			string[] words = table.text.Split('\n');
			for (int line = 1; line < words.Length; ++line)
			{
				string[] splitData  = words[line].Split('\r');
				string[] splitData1 = splitData[0].Split('\t');
				if (splitData1.Length <= 1)
				continue;
				
				int tableNo = Convert.ToInt32( splitData1[0] );
				List<string> str = new List<string>();
				
				for( int i = 1 ; i < splitData1.Length ; i++ )
				{	
					str.Add(splitData1[i]);				
				}
				
				// Add throws on a repeated no. _sheet[tableNo] throws KeyNotFoundException when
				// the localize table has a row the base table lacks.
				_stringSheet.Add(tableNo , str);
				_sheet[tableNo].ChangeLocalizeData(str);					
			}
		}
	}
}
