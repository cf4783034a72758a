/*
 * Loads the chat character limit table from a tab-separated text resource into a dictionary keyed
 * by row no. Each row holds a chat type with a minimum and a maximum input length. The constructor
 * reads the table once, and the static getters reach that shared dictionary through the singleton
 * instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures
{
	public class TableChatCharacterLimitData
	{
		protected int			_no;
		protected ChatType		_chatInput;
		protected int			_inputCharacterMin;
		protected int			_inputCharacterMax;
		
		/// <summary>
		/// Needs at least four cells; cell 1 is cast to ChatType without a range check, and
		/// non-numeric cells throw FormatException.
		/// </summary>
		public TableChatCharacterLimitData(string[] splitData)
		{
			_no = Convert.ToInt32(splitData[0]);
			_chatInput = (ChatType)Convert.ToInt32(splitData[1]);
			_inputCharacterMin = Convert.ToInt32(splitData[2]);
			_inputCharacterMax = Convert.ToInt32(splitData[3]);
		}
		
        #region Get and Set Values
        public int no
        {
            get { return _no; }
        }
        public ChatType chatInput
        {
            get { return _chatInput; }
        }
        public int inputCharacterMin
        {
            get { return _inputCharacterMin; }
        }
        public int inputCharacterMax
        {
            get { return _inputCharacterMax; }
        }
        #endregion
    };
	
	internal class TableChatCharacterLimit : GSingleton<TableChatCharacterLimit>
	{
		/// <summary>
		/// Never assigned in this class, so it always reads Language.None.
		/// </summary>
		Language	_localize		=			Language.None;
		
		Dictionary<int, TableChatCharacterLimitData>
					_sheet			=			new Dictionary<int, TableChatCharacterLimitData>();
		
		public TableChatCharacterLimit()
		{
			TextAsset addRef = (TextAsset)ResourceLoader.LoadResource("TableData/193_ChatCharacterLimit", typeof(TextAsset));
			string[] lineDatas = addRef.text.Split('\n');
			
			for(int i=1; i<lineDatas.Length; i++)
			{
				string[] splitLineData = lineDatas[i].Split('\r');
				// Drops a trailing '\r' before splitting on tabs; lines that give only one cell,
				// blank ones included, are skipped.
				string[] splitData = splitLineData[0].Split('\t');
				if (splitData.Length <= 1)
				{
					continue;
				}
				
				TableChatCharacterLimitData data = new TableChatCharacterLimitData(splitData);
				// A repeated no throws ArgumentException and ends the load.
				_sheet.Add(data.no, data);
			}
		}
		
		#region Get and Set Values
		public 	Language						localize									{	get { return _localize; 	}	}

		public static	int							GetTableCount()
		{
			return instance._sheet.Count;
		}

		public static	TableChatCharacterLimitData GetData(int tableNo)
		{
            // Unchecked lookup; a missing tableNo throws KeyNotFoundException.
            return instance._sheet[tableNo];
		}
		
		public static	Dictionary<int, TableChatCharacterLimitData>
													GetSheet()
		{
			// Returns the shared dictionary itself; changes a caller makes are seen by all later
			// lookups.
			return instance._sheet;
		}
		
		////////////////////////////TableChatCharacterLimitData////////////////////////

		public static int GetNo(int tableNo)
		{
			// Logs the bad key, then the indexer still throws KeyNotFoundException; every getter
			// below does the same.
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].no;
		}
		
		public static ChatType GetChatInput(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].chatInput;
		}
		
		public static int GetInputCharacterMin(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			// The minimum and maximum come straight from the table; nothing here checks that the
			// minimum is at most the maximum.
			return instance._sheet[tableNo].inputCharacterMin;
		}
		
		public static int GetInputCharacterMax(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].inputCharacterMax;
		}
		#endregion
	}
}
