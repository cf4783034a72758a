/*
 * Loads a tab-separated table from a text resource into a dictionary keyed by each row's no, and
 * exposes it through static accessors. The constructor fills the dictionary; every accessor reads
 * it through the instance that GSingleton supplies. The per-field getters log an unknown key but
 * still index the dictionary, so the call then throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Creatures;

namespace Creatures
{
	internal class TableCreatureItemUpgradeFormula : GSingleton<TableCreatureItemUpgradeFormula>
	{
		private Language _localize;
		/// <summary>
		/// Keyed by the row's no and filled only in the constructor. A duplicate no makes Add throw
		/// ArgumentException, which stops the rest of the load.
		/// </summary>
		private Dictionary<int, TableCreatureItemUpgradeFormulaData> _sheet = new Dictionary<int, TableCreatureItemUpgradeFormulaData>(); 
		
		public TableCreatureItemUpgradeFormula()
		{
			var textAsset = (TextAsset)ResourceLoader.LoadResource(@"TableData/164_CreatureItemUpgradeFormula", typeof(TextAsset));
			string[] data = textAsset.text.Split('\n');
			
			// Starts at 1 so the first line, the header row, is never parsed as data.
			for (int n=1; n < data.Length; n++)
			{	
				// Splitting on '\r' and keeping the first piece drops a Windows line ending.
				// Without it, the last column would carry a trailing carriage return into its
				// parse.
				string[] data2 = data[n].Split('\r');
				string[] splitData = data2[0].Split('\t');
				
				// A blank line, such as the one after a final newline, splits into a single empty
				// field and is skipped. Any row with two or more fields is passed to the row type.
				if(splitData.Length <= 1)
					continue;
				
				TableCreatureItemUpgradeFormulaData tableData = new TableCreatureItemUpgradeFormulaData(splitData) ;
				
				_sheet.Add(tableData.no, tableData);
			}
		}

		public Language localize
		{
			get
			{
				return _localize;
			}
		}
		
		public static int GetTableCount()
		{
			return TableCreatureItemUpgradeFormula.instance._sheet.Count;
		}
		
		public static TableCreatureItemUpgradeFormulaData GetData(int tableNo)
		{
			// Unlike the per-field getters, this does not log first. A missing key throws
			// KeyNotFoundException straight from the indexer.
			return TableCreatureItemUpgradeFormula.instance._sheet[tableNo];
		}
		
		public static Dictionary<int, TableCreatureItemUpgradeFormulaData> GetSheet()
		{
			// Returns the live dictionary, not a copy, so a caller that adds or removes entries
			// changes what every other accessor sees.
			return TableCreatureItemUpgradeFormula.instance._sheet;
		}
		
		public static int GetNo(int tableNo)
		{
			// The check only logs. Execution falls through to the indexer, which throws
			// KeyNotFoundException for the same missing key, and every getter below follows this
			// pattern.
			if(TableCreatureItemUpgradeFormula.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureItemUpgradeFormula.instance._sheet[tableNo].no;
		}
		
		/// <summary>
		/// Weapon, protection, accessory and rune each have a multiplier getter and a material id
		/// getter, all read from the row parsed at load time.
		/// </summary>
		public static float GetWeaponItemUpgradeMulti(int tableNo)
		{
			if(TableCreatureItemUpgradeFormula.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureItemUpgradeFormula.instance._sheet[tableNo].weaponItemUpgradeMulti;
		}
		
		public static int GetWeaponMaterialID(int tableNo)
		{
			if(TableCreatureItemUpgradeFormula.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureItemUpgradeFormula.instance._sheet[tableNo].weaponMaterialID;
		}
		
		public static float GetProtectionItemUpgradeMulti(int tableNo)
		{
			if(TableCreatureItemUpgradeFormula.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureItemUpgradeFormula.instance._sheet[tableNo].protectionItemUpgradeMulti;
		}
		
		public static int GetProtectionMaterialID(int tableNo)
		{
			if(TableCreatureItemUpgradeFormula.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureItemUpgradeFormula.instance._sheet[tableNo].protectionMaterialID;
		}
		
		public static float GetAccessoryItemUpgradeMulti(int tableNo)
		{
			if(TableCreatureItemUpgradeFormula.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureItemUpgradeFormula.instance._sheet[tableNo].accessoryItemUpgradeMulti;
		}
		
		public static int GetAccessoryMaterialID(int tableNo)
		{
			if(TableCreatureItemUpgradeFormula.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureItemUpgradeFormula.instance._sheet[tableNo].accessoryMaterialID;
		}
		
		public static float GetRuneItemUpgradeMulti(int tableNo)
		{
			if(TableCreatureItemUpgradeFormula.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureItemUpgradeFormula.instance._sheet[tableNo].runeItemUpgradeMulti;
		}
		
		/// <summary>
		/// Like the rest, this returns the value parsed when the table loaded. Edits to the
		/// resource only show up in a newly constructed instance.
		/// </summary>
		public static int GetRuneMaterialID(int tableNo)
		{
			if(TableCreatureItemUpgradeFormula.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureItemUpgradeFormula.instance._sheet[tableNo].runeMaterialID;
		}
	};
}
