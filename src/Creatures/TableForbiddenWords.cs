/*
 * Loads the forbidden-word table into rows of a word plus three integer usage columns, keyed by no
 * in a singleton dictionary, and offers a substring check against every word. The constructor
 * parses the resource once. The per-field getters log a missing key and then throw
 * KeyNotFoundException from the indexer, while IsContainForbiddenWords walks the values from
 * GetSheet.
 */
namespace Creatures
{
	using System.Collections.Generic;
	using System;
	using Debug = UnityEngine.Debug;

	
	public class TableForbiddenWordsData
	{
		protected int _no;
		protected string _content;
		protected int _useInCharacterName;
		protected int _useInGuildName;
		protected int _useInChat;
	
		public TableForbiddenWordsData(string[] splitData)
		{
			_no = Convert.ToInt32( splitData[0]);
			_content = splitData[1];
			_useInCharacterName = Convert.ToInt32( splitData[2]);
			_useInGuildName = Convert.ToInt32( splitData[3]);
			_useInChat = Convert.ToInt32( splitData[4]);
		}

		public int no						        { get { return _no;						 	} }
		public string content						{ get { return _content;						} }
		public int useInCharacterName				{ get { return _useInCharacterName;			} }
		public int useInGuildName					{ get { return _useInGuildName;			 	} }
		public int useInChat						{ get { return _useInChat;					} }
	}
				
	
	internal class TableForbiddenWords  : GSingleton< TableForbiddenWords  >
	{
		private Language _localize;

		private Dictionary<int, TableForbiddenWordsData> _sheet = new Dictionary<int, TableForbiddenWordsData>();
	
		public TableForbiddenWords()
		{
			UnityEngine.TextAsset table = (UnityEngine.TextAsset)ResourceLoader.LoadResource("TableData/999_ForbiddenWords" , typeof(UnityEngine.TextAsset));

			string[] words = table.text.Split('\n');
			for (int line = 1; line < words.Length; ++line)
			{
				string[] splitData  = words[line].Split('\r');
				string[] splitData1 = splitData[0].Split('\t');
				if (splitData1.Length <= 1)
				continue;
		
				TableForbiddenWordsData data = new TableForbiddenWordsData(splitData1);
				// A repeated no throws ArgumentException from Add.
				_sheet.Add(data.no , data);		
					                                                                                                                                                                            
			}
		}
		
		public Language localize 
		{
			get { return _localize; }
		}
		
		public static int GetTableCount()
		{			
				   return instance._sheet.Count;
		}
		
		public static TableForbiddenWordsData GetData(int tableNo)
		{			
				   return instance._sheet[tableNo];
		}
		
		/// <summary>
		/// Returns the live dictionary, not a copy.
		/// </summary>
		public static Dictionary<int, TableForbiddenWordsData> GetSheet()
		{			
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
			
			
		public static string GetContent( int tableNo )
		{						
			if(instance._sheet.ContainsKey( tableNo ) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo );							
			}
			
		    return instance._sheet[tableNo].content;
		}
			
			
		public static int GetUseInCharacterName( int tableNo )
		{						
			if(instance._sheet.ContainsKey( tableNo ) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo );							
			}
			
		    return instance._sheet[tableNo].useInCharacterName;
		}
			
			
		public static int GetUseInGuildName( int tableNo )
		{						
			if(instance._sheet.ContainsKey( tableNo ) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo );							
			}
			
		    return instance._sheet[tableNo].useInGuildName;
		}
			
			
		public static int GetUseInChat( int tableNo )
		{						
			if(instance._sheet.ContainsKey( tableNo ) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo );							
			}
			
		    return instance._sheet[tableNo].useInChat;
		}
		
		/// <summary>
		/// Returns true at the first row whose content occurs anywhere in sentence, and logs a
		/// message when it does. The test is string.Contains, which is ordinal and case-sensitive,
		/// and the three usage columns are not consulted, so every row applies to every caller.
		/// Example: with content "abc", "xabcx" matches but "ABC" does not.
		/// </summary>
		public static bool IsContainForbiddenWords(string sentence) {
		    bool isContain = false;
		    foreach (TableForbiddenWordsData forbiddenWord in GetSheet().Values) {
		        // A row with empty content matches every sentence, since Contains of an empty
		        // string is true. A null sentence throws NullReferenceException once any row
		        // exists.
		        isContain = sentence.Contains(forbiddenWord.content);
		        if (isContain) {
		            Debug.Log("This name is not available.");
		            return true;
		        }
		    }
		    // Reached with no rows or no match.
		    return false;
		}
	}
}
