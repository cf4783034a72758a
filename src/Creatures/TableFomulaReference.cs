/*
 * Loads the formula reference table into rows of no, a float multiplier and a material number,
 * keeps them in a singleton dictionary keyed by no, and reads them through static getters. In the
 * per-field getters a missing key is logged, and then the indexer throws KeyNotFoundException.
 */
namespace Creatures
{
	using System.Collections.Generic;
	using System;
	using Debug = UnityEngine.Debug;


	public class TableFomulaReferenceData
	{
		protected int _no;
		protected float _upgradeMulti;
		protected int _upgradeMaterialNo;
	
		public TableFomulaReferenceData(string[] splitData)
		{
			_no = Convert.ToInt32( splitData[0]);
			// InvariantCulture makes '.' the decimal separator whatever the device locale, so
			// "1.5" reads as 1.5 instead of following the device's separator rules.
			_upgradeMulti = Convert.ToSingle( splitData[1], System.Globalization.CultureInfo.InvariantCulture);
			_upgradeMaterialNo = Convert.ToInt32( splitData[2]);
		}

		public int no						        { get { return _no;						 	} }
		public float upgradeMulti					{ get { return _upgradeMulti;			 	} }
		public int upgradeMaterialNo				{ get { return _upgradeMaterialNo;			} }
	}
				
	
	internal class TableFomulaReference  : GSingleton< TableFomulaReference  >
	{
		private Language _localize;

		private Dictionary<int, TableFomulaReferenceData> _sheet = new Dictionary<int, TableFomulaReferenceData>();
	
		public TableFomulaReference()
		{
			UnityEngine.TextAsset table = (UnityEngine.TextAsset)ResourceLoader.LoadResource("TableData/141_FomulaReference" , typeof(UnityEngine.TextAsset));

			string[] words = table.text.Split('\n');
			for (int line = 1; line < words.Length; ++line)
			{
				string[] splitData  = words[line].Split('\r');
				string[] splitData1 = splitData[0].Split('\t');
				if (splitData1.Length <= 1)
				continue;
		
				TableFomulaReferenceData data = new TableFomulaReferenceData(splitData1);
				// A repeated no throws ArgumentException and stops the load.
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
		
		public static TableFomulaReferenceData GetData(int tableNo)
		{			
				   return instance._sheet[tableNo];
		}
		
		/// <summary>
		/// Returns the live dictionary, not a copy.
		/// </summary>
		public static Dictionary<int, TableFomulaReferenceData> GetSheet()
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
			
			
		public static float GetUpgradeMulti( int tableNo )
		{						
			if(instance._sheet.ContainsKey( tableNo ) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo );							
			}
			
		    return instance._sheet[tableNo].upgradeMulti;
		}
			
			
		public static int GetUpgradeMaterialNo( int tableNo )
		{						
			if(instance._sheet.ContainsKey( tableNo ) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo );							
			}
			
		    return instance._sheet[tableNo].upgradeMaterialNo;
		}
		
	
	}
}
