/*
 * Loads a tab-separated reward table once into a dictionary keyed by row number, then overlays
 * each row's name with text from a per-language resource. The constructor fills the rows before
 * calling ReloadStringSheet, because that method writes into rows that must already exist.
 * GetData, GetSheet and GetName compare the recorded language with StringTableLoader's current one
 * and reload on a mismatch, so names follow a language switch; the other getters skip that check
 * because only the name is localized.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
namespace Creatures
{
	#region TableClass
	internal class TableRecommendReward : GSingleton< TableRecommendReward >
	{
		Language _localize;
		#region Private Variables

		Dictionary< int , List<string> > _stringSheet = new Dictionary<int , List<string> >();
		private Dictionary< int , TableRecommendRewardData > _sheet = new Dictionary<int , TableRecommendRewardData >();

		#endregion Private Variables

		public TableRecommendReward()
		{
			TextAsset asset = (TextAsset)ResourceLoader.LoadResource( "TableData/510_RecommendReward", typeof(TextAsset));
			string[] rows = asset.text.Split( '\n' );
			
			for( int i = 1; i < rows.Length; i++ )
			{
				string[] indexData = rows[i].Split( '\r' );
				string[] columns = indexData[0].Split('\t');
				
				if( columns.Length <= 1 )
					continue;
				
				TableRecommendRewardData data = new TableRecommendRewardData(columns);
				_sheet.Add( data.no , data );
			}
			// Must run after the loop: ReloadStringSheet indexes _sheet for every localized row
			// and would throw KeyNotFoundException if the sheet were still empty.
			ReloadStringSheet( StringTableLoader.instance.curLanguage );
		}
		public Language localize
		{
			get{ return _localize; }
		}
		
		#region Public Functions

		public static int GetTableCount() { return instance._sheet.Count; }

		public static TableRecommendRewardData GetData( int tableNo )
		{
			if(instance.localize != StringTableLoader.instance.curLanguage )
				instance.ReloadStringSheet( StringTableLoader.instance.curLanguage );
			
			return instance._sheet[tableNo];
		}
		public static Dictionary< int , TableRecommendRewardData > GetSheet() 
		{ 
			if(instance.localize != StringTableLoader.instance.curLanguage )
				instance.ReloadStringSheet( StringTableLoader.instance.curLanguage );
			
			return instance._sheet; 
		}
		public static int GetNo( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].no;
		}
		public static string GetName( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			// The key check above only logs; the reload runs before indexing so the returned name
			// is in the current language.
			if(instance.localize != StringTableLoader.instance.curLanguage )
				instance.ReloadStringSheet( StringTableLoader.instance.curLanguage );
			
			return instance._sheet[tableNo].name;
		}
		public static RecommendRewardFunction GetQuestFunction( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].questFunction;
		}
		public static int GetFunctionValue( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].functionValue;
		}

		public static List<ItemType> GetRewardTypeList( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].rewardTypeList;
		}
		
		public static ItemType GetRewardTypeByOrder( int tableNo, int order )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].rewardTypeList[order];
		}

		public static List<int> GetRewardAmountList( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].rewardAmountList;
		}
		
		public static int GetRewardAmountByOrder( int tableNo, int order )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].rewardAmountList[order];
		}

		#endregion Public Functions

		/// <summary>
		/// Returns early for Language.NONE and for the language already recorded, so repeated calls
		/// from the getters cost only a comparison. The language is recorded before the resource is
		/// read, and the resource path is the base name with the enum member's name appended.
		/// </summary>
		public void ReloadStringSheet( Language nation )
		{
			if( nation == Language.NONE )
				return;
			
			if( _localize == nation )
				return;
			
			_localize = nation;
			_stringSheet.Clear();
			
			string nationStr = "TableDataLocalize/510_RecommendReward_"+ nation.ToString();
			TextAsset stringAsset = (TextAsset)ResourceLoader.LoadResource( nationStr , typeof( TextAsset ));
			
			string[] rows = stringAsset.text.Split( '\n' );
			
			for( int i = 1; i < rows.Length; i++ )
			{
				string[] indexData = rows[i].Split( '\r' );
				string[] columns = indexData[0].Split( '\t' );
				
				if( columns.Length <= 1 )
					continue;
				
				// For a localized row whose cells are 7 and Abc, index is 7 and templist is
				// ["Abc"]; a non-numeric first cell throws FormatException.
				int index = Convert.ToInt32( columns[0] );
				List<string> templist = new List<string>();
				
				for( int j = 1; j < columns.Length; j++ )
				{
					templist.Add( columns[j] );
				}
				
				// Add throws ArgumentException if the localized file repeats an index, and the
				// lookup on the next line throws KeyNotFoundException if that index is absent from
				// the base table.
				_stringSheet.Add( index , templist );
				_sheet[ index ].ChangeLocalizeData( templist );
			}
		}
	}
	#endregion TableClass

	#region TableData
	public class TableRecommendRewardData
	{
		protected int _no;
		protected string _name;
		protected RecommendRewardFunction _questFunction;
		protected int _functionValue;
		protected List<ItemType> _rewardTypeList = new List<ItemType>();
		protected List<int> _rewardAmountList = new List<int>();

		/// <summary>
		/// Columns 4 to 7 alternate reward type and amount, and each cell is skipped when its text
		/// is exactly "-1", so the two lists line up by order only when both cells of a pair are
		/// present or both are "-1". For cells 2, 100, -1, -1 each list gets one entry, and order 1
		/// on either ByOrder getter throws ArgumentOutOfRangeException.
		/// </summary>
		public TableRecommendRewardData(string[] splitData)
		{
			_no = Convert.ToInt32(splitData[0]);
			_name = splitData[1];
			_questFunction = (RecommendRewardFunction)Convert.ToInt32(splitData[2]);
			_functionValue = Convert.ToInt32(splitData[3]);
			if(splitData[4] != "-1")
				_rewardTypeList.Add((ItemType)Convert.ToInt32(splitData[4]));
			if(splitData[5] != "-1")
				_rewardAmountList.Add(Convert.ToInt32(splitData[5]));
			if(splitData[6] != "-1")
				_rewardTypeList.Add((ItemType)Convert.ToInt32(splitData[6]));
			if(splitData[7] != "-1")
				_rewardAmountList.Add(Convert.ToInt32(splitData[7]));
		}

		public int no { get{ return _no; }}
		public string name { get{ return _name; }}
		public RecommendRewardFunction questFunction { get{ return _questFunction; }}
		public int functionValue { get{ return _functionValue; }}
		public List<ItemType> rewardTypeList { get{ return _rewardTypeList; }}
		public List<int> rewardAmountList { get{ return _rewardAmountList; }}

		/// <summary>
		/// Only index 0 is read; ReloadStringSheet never passes an empty list because it skips rows
		/// with fewer than two columns.
		/// </summary>
		public void ChangeLocalizeData( List<string> localizeString )
		{
			_name = localizeString[ 0 ];
		}
	}
	#endregion TableData
}
