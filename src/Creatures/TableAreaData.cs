/*
 * Turns one tab-split row of the area table into fields and lists. Column 0 is the area number and
 * column 1 the area type. Columns 2–21 form four repeating groups of five values, routed into five
 * lists: creature number, creature drop number, creature drop rate, item drop number and item drop
 * rate. Columns 22–30 are single integers. Each list entry is skipped when its column text is
 * exactly "-1", so the five lists can end up with different lengths.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
	public class TableAreaData
	{
		protected int				_no;
		protected AreaType			_type;
		/// <summary>
		/// Initialised here so the lists are empty rather than null when every column for them is
		/// "-1".
		/// </summary>
		protected List<int>			_creatureNoList = new List<int>();
		protected List<int>			_creatureDropNoList = new List<int>();
		protected List<int>			_creatureDropRateList = new List<int>();
		protected List<int>			_itemDropNoList = new List<int>();
		protected List<int>			_itemDropRateList = new List<int>();
		protected int				_spawnPointNo;
		protected int				_constructObjectSet;
		protected int				_consumableObjectSet;
		protected int				_consumableObjectSpwanRate;
		protected int				_areaBgmNo;
		protected int				_fieldSkillList;
		protected int				_goldChestRate;
		protected int				_goldChestAmount;
		protected int				_blitzBonusDC;

		/// <summary>
		/// Requires at least 31 columns; a shorter row throws `IndexOutOfRangeException` at the
		/// first missing index.
		/// </summary>
		public TableAreaData(string[] splitData)
		{ 
			_no = System.Convert.ToInt32(splitData[0]);
			// The cast does not check the range, so any integer becomes an `AreaType` value even
			// if no named member matches it.
			_type = (AreaType)System.Convert.ToInt32(splitData[1]);

			// The test is an exact text match, so only "-1" itself is skipped; text such as "-01"
			// still parses to -1 and is added.
			if (splitData[2] != "-1")
				_creatureNoList.Add(System.Convert.ToInt32(splitData[2]));
			if (splitData[3] != "-1")
				_creatureDropNoList.Add(System.Convert.ToInt32(splitData[3]));
			if (splitData[4] != "-1")
				_creatureDropRateList.Add(System.Convert.ToInt32(splitData[4]));
			if (splitData[5] != "-1")
				_itemDropNoList.Add(System.Convert.ToInt32(splitData[5]));
			if (splitData[6] != "-1")
				_itemDropRateList.Add(System.Convert.ToInt32(splitData[6]));
			// Column 7 starts the second group of five, following the same order as columns 2–6.
			// Skipping is per column, so if column 3 is "-1" but column 8 holds 7,
			// `creatureDropNoList[0]` is 7 while `creatureNoList[0]` comes from column 2.
			if (splitData[7] != "-1")
				_creatureNoList.Add(System.Convert.ToInt32(splitData[7]));
			if (splitData[8] != "-1")
				_creatureDropNoList.Add(System.Convert.ToInt32(splitData[8]));
			if (splitData[9] != "-1")
				_creatureDropRateList.Add(System.Convert.ToInt32(splitData[9]));
			if (splitData[10] != "-1")
				_itemDropNoList.Add(System.Convert.ToInt32(splitData[10]));
			if (splitData[11] != "-1")
				_itemDropRateList.Add(System.Convert.ToInt32(splitData[11]));
			// Third group of five, columns 12–16.
			if (splitData[12] != "-1")
				_creatureNoList.Add(System.Convert.ToInt32(splitData[12]));
			if (splitData[13] != "-1")
				_creatureDropNoList.Add(System.Convert.ToInt32(splitData[13]));
			if (splitData[14] != "-1")
				_creatureDropRateList.Add(System.Convert.ToInt32(splitData[14]));
			if (splitData[15] != "-1")
				_itemDropNoList.Add(System.Convert.ToInt32(splitData[15]));
			if (splitData[16] != "-1")
				_itemDropRateList.Add(System.Convert.ToInt32(splitData[16]));
			// Fourth and last group, columns 17–21. Each list therefore holds at most four
			// entries.
			if (splitData[17] != "-1")
				_creatureNoList.Add(System.Convert.ToInt32(splitData[17]));
			if (splitData[18] != "-1")
				_creatureDropNoList.Add(System.Convert.ToInt32(splitData[18]));
			if (splitData[19] != "-1")
				_creatureDropRateList.Add(System.Convert.ToInt32(splitData[19]));
			if (splitData[20] != "-1")
				_itemDropNoList.Add(System.Convert.ToInt32(splitData[20]));
			if (splitData[21] != "-1")
				_itemDropRateList.Add(System.Convert.ToInt32(splitData[21]));

			// From here on no "-1" filtering is applied; these columns are stored as parsed,
			// including -1.
			_spawnPointNo = System.Convert.ToInt32(splitData[22]);
			_constructObjectSet = System.Convert.ToInt32(splitData[23]);
			_consumableObjectSet = System.Convert.ToInt32(splitData[24]);
			_consumableObjectSpwanRate = System.Convert.ToInt32(splitData[25]);
			_areaBgmNo = System.Convert.ToInt32(splitData[26]);
			_fieldSkillList = System.Convert.ToInt32(splitData[27]);
			_goldChestRate = System.Convert.ToInt32(splitData[28]);
			_goldChestAmount = System.Convert.ToInt32(splitData[29]);
			_blitzBonusDC = System.Convert.ToInt32(splitData[30]);
		}

		public int no
		{
			get {return _no;}
		}
		public AreaType type
		{
			get {return _type;}
		}
		/// <summary>
		/// Returns the internal list itself, so edits by callers persist in the loaded table.
		/// </summary>
		public List<int> creatureNoList
		{
			get {return _creatureNoList;}
		}
		public List<int> creatureDropNoList
		{
			get {return _creatureDropNoList;}
		}
		public List<int> creatureDropRateList
		{
			get {return _creatureDropRateList;}
		}
		public List<int> itemDropNoList
		{
			get {return _itemDropNoList;}
		}
		public List<int> itemDropRateList
		{
			get {return _itemDropRateList;}
		}
		public int spawnPointNo
		{
			get {return _spawnPointNo;}
		}
		public int constructObjectSet
		{
			get {return _constructObjectSet;}
		}
		public int consumableObjectSet
		{
			get {return _consumableObjectSet;}
		}
		public int consumableObjectSpwanRate
		{
			get {return _consumableObjectSpwanRate;}
		}
		public int areaBgmNo
		{
			get {return _areaBgmNo;}
		}
		public int fieldSkillList
		{
			get {return _fieldSkillList;}
		}
		public int goldChestRate
		{
			get {return _goldChestRate;}
		}
		public int goldChestAmount
		{
			get {return _goldChestAmount;}
		}
		public int blitzBonusDC
		{
			get {return _blitzBonusDC;}
		}
	}
}
