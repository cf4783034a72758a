/*
 * Loads the area table resource into a dictionary of `TableAreaData` keyed by area number, using
 * the same parse loop as the other table singletons. Static getters expose each parsed column of a
 * row through `GSingleton<TableArea>.instance`. The list getters return a row's creature and item
 * lists, and the `...ByOrder` variants pick one element by zero-based position. Two helpers work
 * on top of those getters: one picks a drop number by position with a -1 fallback, and the other
 * builds a new list of an area's positive creature numbers.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
	class TableArea : GSingleton<TableArea> 
	{
		/// <summary>
		/// Nothing in this class assigns this field, so `localize` stays `Language.None` unless a
		/// subclass sets it.
		/// </summary>
		protected Language _localize = Language.None;
		Dictionary<int, TableAreaData> _sheet = new Dictionary<int, TableAreaData>();

		public TableArea()
		{
			TextAsset tablefile = (TextAsset)ResourceLoader.LoadResource(@"TableData/202_Area", typeof(TextAsset));
			// Splits on `\n` and starts the loop at 1, so the first line is a header. The carriage
			// return is then trimmed per line so `\r\n` files parse the same way.
			string[] lines = tablefile.text.Split('\n');
			for(int i=1; i<lines.Length; i++)
			{
				string[] row_1 = lines[i].Split('\r');
				string[] split = row_1[0].Split('\t');

				// Lines with no tab, such as an empty trailing line, are skipped rather than
				// passed to `TableAreaData`, which needs at least 31 columns.
				if (split.Length <= 1)
					continue;

				TableAreaData data = new TableAreaData(split);
				// A repeated area number makes `Add` throw, which aborts construction of the whole
				// table.
				_sheet.Add(data.no, data);
				
			}
		}
		public Language localize
		{
			get {return _localize;}
		}

		static public int GetTableCount()
		{
			return GSingleton<TableArea>.instance._sheet.Count;
		}
		
		static public TableAreaData GetData(int tableNo)
		{
			// No key check or log here; an unknown area number throws `KeyNotFoundException`
			// directly.
			return GSingleton<TableArea>.instance._sheet[tableNo];
		}
		
		static public Dictionary<int, TableAreaData> GetSheet()
		{
			// Returns the live dictionary, not a copy.
			return GSingleton<TableArea>.instance._sheet;
		}
		
		static public int GetNo(int tableNo)
		{
			if (!GSingleton<TableArea>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			
			return GSingleton<TableArea>.instance._sheet[tableNo].no;
		}
		
		/// <summary>
		/// This is a static overload taking an `int`, distinct from the parameterless instance
		/// `object.GetType()`, so `TableArea.GetType(n)` returns the area's `AreaType`.
		/// </summary>
		static public AreaType GetType(int tableNo)
		{
			if (!GSingleton<TableArea>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			
			return GSingleton<TableArea>.instance._sheet[tableNo].type;
		}
		
		static public List<int> GetCreatureNoList(int tableNo)
		{
			if (!GSingleton<TableArea>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableArea>.instance._sheet[tableNo].creatureNoList;
		}
		static public int GetCreatureNoByOrder(int tableNo, int order)
		{
			if (!GSingleton<TableArea>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			
			// The creature list only holds the columns that were not "-1". Position `order`
			// therefore counts present entries, not fixed column slots.
			return GSingleton<TableArea>.instance._sheet[tableNo].creatureNoList[order];
		}
		
		static public List<int> GetCreatureDropNoList(int tableNo)
		{
			if (!GSingleton<TableArea>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableArea>.instance._sheet[tableNo].creatureDropNoList;
		}
		static public int GetCreatureDropNoByOrder(int tableNo, int order)
		{
			if (!GSingleton<TableArea>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			
			// This list is filled independently of the creature list. Position `order` here need
			// not correspond to the same position in `creatureNoList` when some columns were "-1".
			return GSingleton<TableArea>.instance._sheet[tableNo].creatureDropNoList[order];
		}
		
		static public List<int> GetCreatureDropRateList(int tableNo)
		{
			if (!GSingleton<TableArea>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableArea>.instance._sheet[tableNo].creatureDropRateList;
		}
		static public int GetCreatureDropRateByOrder(int tableNo, int order)
		{
			if (!GSingleton<TableArea>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			
			// An unknown key is logged before the indexer throws. An `order` past the list's end
			// throws `ArgumentOutOfRangeException`.
			return GSingleton<TableArea>.instance._sheet[tableNo].creatureDropRateList[order];
		}

		static public List<int> GetItemDropNoList(int tableNo)
		{
			if (!GSingleton<TableArea>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableArea>.instance._sheet[tableNo].itemDropNoList;
		}
		static public int GetItemDropNoByOrder(int tableNo, int order)
		{
			if (!GSingleton<TableArea>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			
			return GSingleton<TableArea>.instance._sheet[tableNo].itemDropNoList[order];
		}
		
		static public List<int> GetItemDropRateList(int tableNo)
		{
			if (!GSingleton<TableArea>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableArea>.instance._sheet[tableNo].itemDropRateList;
		}
		static public int GetItemDropRateByOrder(int tableNo, int order)
		{
			if (!GSingleton<TableArea>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			
			return GSingleton<TableArea>.instance._sheet[tableNo].itemDropRateList[order];
		}
		
		static public int GetSpawnPointNo(int tableNo)
		{
			if (!GSingleton<TableArea>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			
			return GSingleton<TableArea>.instance._sheet[tableNo].spawnPointNo;
		}
		
		static public int GetConstructObjectSet(int tableNo)
		{
			if (!GSingleton<TableArea>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			
			return GSingleton<TableArea>.instance._sheet[tableNo].constructObjectSet;
		}
		
		static public int GetConsumableObjectSet(int tableNo)
		{
			if (!GSingleton<TableArea>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			
			return GSingleton<TableArea>.instance._sheet[tableNo].consumableObjectSet;
		}
		
		static public int GetConsumableObjectSpwanRate(int tableNo)
		{
			if (!GSingleton<TableArea>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			
			return GSingleton<TableArea>.instance._sheet[tableNo].consumableObjectSpwanRate;
		}
		
		static public int GetAreaBgmNo(int tableNo)
		{
			if (!GSingleton<TableArea>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			
			return GSingleton<TableArea>.instance._sheet[tableNo].areaBgmNo;
		}
		
		static public int GetFieldSkillList(int tableNo)
		{
			if (!GSingleton<TableArea>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			
			// Despite the getter's name, this returns a single `int` taken from one column, not a
			// list.
			return GSingleton<TableArea>.instance._sheet[tableNo].fieldSkillList;
		}
		
		static public int GetGoldChestRate(int tableNo)
		{
			if (!GSingleton<TableArea>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			
			return GSingleton<TableArea>.instance._sheet[tableNo].goldChestRate;
		}
		
		static public int GetGoldChestAmount(int tableNo)
		{
			if (!GSingleton<TableArea>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			
			return GSingleton<TableArea>.instance._sheet[tableNo].goldChestAmount;
		}
		
		static public int GetBlitzBonusDC(int tableNo)
		{
			if (!GSingleton<TableArea>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			
			return GSingleton<TableArea>.instance._sheet[tableNo].blitzBonusDC;
		}


		/// <summary>
		/// Unlike the other accessors this is an instance method, so it is called on
		/// `GSingleton&lt;TableArea&gt;.instance`. The loop amounts to a bounds-checked index. For
		/// a drop list `[501, 502]`, `creatureId` 1 returns 502, while `creatureId` 5 or -1 never
		/// matches an index and returns -1.
		/// </summary>
		public int GetDropCreatureIndexForTest(int areaNo, int creatureId)
		{
			int dropId = -1;

			// The list getter is re-evaluated on every iteration; each call repeats the key check
			// and dictionary lookup.
			for (int i = 0; i < TableArea.GetCreatureDropNoList(areaNo).Count; ++i)
			{
				if (i == creatureId)
				{
					dropId = TableArea.GetCreatureDropNoByOrder(areaNo, i);
					break;
				}
			}

			return dropId;
		}

		/// <summary>
		/// Builds a new list, so callers may modify the result without touching the table.
		/// </summary>
		static public List<int> GetEnemyCreatureListInArea(int areaNo)
		{	
			List<int> retList = new List<int>();
			
			for(int listId=0; listId < TableArea.GetCreatureNoList(areaNo).Count; listId++)
			{
				int creatureNo = 0;
				creatureNo = TableArea.GetCreatureNoByOrder(areaNo, listId);
				
				// Only positive numbers are kept. For a creature list `[101, 0, 102]` the result
				// is `[101, 102]`. Values stored as "-1" never reach here because the row parser
				// omits them.
				if(creatureNo > 0)
				{
					retList.Add(creatureNo);
				}
			}
			
			return retList;
		}
		
	}
}
