/*
 * Turns one tab-split row of the mix rate table into typed values: four leading integers, plus two
 * lists built from sixty repeating cells. Each cell is parsed with Convert.ToInt32, and a cell
 * holding exactly "-1" is treated as empty and left out of its list. TableMixRate builds one
 * instance per row and stores it under no, and its getters hand these properties back directly.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace  Creatures
{
	/// <summary>
	/// Built only from parsed text. It has no setters, but its two lists are exposed by reference.
	/// </summary>
	public class TableMixRateData
	{
		/// <summary>
		/// Row number from column 0. TableMixRate uses it as the dictionary key, so it must be
		/// unique across the file.
		/// </summary>
		protected int _no;
		protected int _seedRarity;
		protected int _seedGachaType;
		protected int _creatureLvMax;
		/// <summary>
		/// Grades from columns 4-5, 10-11, ... 58-59, in column order, with at most twenty entries.
		/// Each value is cast to CreatureGrade without checking that it is a defined member.
		/// </summary>
		protected List<CreatureGrade> _creatureGradeList = new List<CreatureGrade>();
		/// <summary>
		/// Rarities from the four cells after each grade pair (6-9, 12-15, ... 60-63), in column
		/// order, with at most forty entries.
		/// </summary>
		protected List<int> _getCreatureRarityList = new List<int>();

		/// <summary>
		/// Needs at least 64 fields (indexes 0 to 63), else IndexOutOfRangeException; extra fields
		/// are ignored. From column 4 the cells repeat in ten groups of six: two grade cells, then
		/// four rarity cells. Skipped "-1" cells compact the lists, so positions shift. For
		/// example, if column 5 is "-1" and column 10 is "3", creatureGradeList[1] is grade 3,
		/// taken from the second group. Only the exact text "-1" is skipped. " -1" with a space
		/// fails the check and is parsed, since Convert.ToInt32 allows surrounding whitespace, so
		/// -1 is added.
		/// </summary>
		public TableMixRateData(string[] splitData)
		{
			// A non-numeric cell here or in any list column throws FormatException, which aborts
			// the whole table load in TableMixRate.
			this._no = System.Convert.ToInt32(splitData[0]);
			this._seedRarity = System.Convert.ToInt32(splitData[1]);
			this._seedGachaType = System.Convert.ToInt32(splitData[2]);
			this._creatureLvMax = System.Convert.ToInt32(splitData[3]);
			// First group: columns 4 and 5 are grades, and columns 6 to 9 are rarities.
			if (splitData[4] != "-1")
			{
				this._creatureGradeList.Add((CreatureGrade)System.Convert.ToInt32(splitData[4]));
			}
			if (splitData[5] != "-1")
			{
				this._creatureGradeList.Add((CreatureGrade)System.Convert.ToInt32(splitData[5]));
			}
			if (splitData[6] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[6]));
			}
			if (splitData[7] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[7]));
			}
			if (splitData[8] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[8]));
			}
			if (splitData[9] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[9]));
			}
			// Second group begins. Each later group starts six columns further on, at 16, 22, 28
			// and so on.
			if (splitData[10] != "-1")
			{
				this._creatureGradeList.Add((CreatureGrade)System.Convert.ToInt32(splitData[10]));
			}
			if (splitData[11] != "-1")
			{
				this._creatureGradeList.Add((CreatureGrade)System.Convert.ToInt32(splitData[11]));
			}
			if (splitData[12] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[12]));
			}
			if (splitData[13] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[13]));
			}
			if (splitData[14] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[14]));
			}
			if (splitData[15] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[15]));
			}
			if (splitData[16] != "-1")
			{
				this._creatureGradeList.Add((CreatureGrade)System.Convert.ToInt32(splitData[16]));
			}
			if (splitData[17] != "-1")
			{
				this._creatureGradeList.Add((CreatureGrade)System.Convert.ToInt32(splitData[17]));
			}
			if (splitData[18] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[18]));
			}
			if (splitData[19] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[19]));
			}
			if (splitData[20] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[20]));
			}
			if (splitData[21] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[21]));
			}
			if (splitData[22] != "-1")
			{
				this._creatureGradeList.Add((CreatureGrade)System.Convert.ToInt32(splitData[22]));
			}
			if (splitData[23] != "-1")
			{
				this._creatureGradeList.Add((CreatureGrade)System.Convert.ToInt32(splitData[23]));
			}
			if (splitData[24] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[24]));
			}
			if (splitData[25] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[25]));
			}
			if (splitData[26] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[26]));
			}
			if (splitData[27] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[27]));
			}
			if (splitData[28] != "-1")
			{
				this._creatureGradeList.Add((CreatureGrade)System.Convert.ToInt32(splitData[28]));
			}
			if (splitData[29] != "-1")
			{
				this._creatureGradeList.Add((CreatureGrade)System.Convert.ToInt32(splitData[29]));
			}
			if (splitData[30] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[30]));
			}
			if (splitData[31] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[31]));
			}
			if (splitData[32] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[32]));
			}
			if (splitData[33] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[33]));
			}
			if (splitData[34] != "-1")
			{
				this._creatureGradeList.Add((CreatureGrade)System.Convert.ToInt32(splitData[34]));
			}
			if (splitData[35] != "-1")
			{
				this._creatureGradeList.Add((CreatureGrade)System.Convert.ToInt32(splitData[35]));
			}
			if (splitData[36] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[36]));
			}
			if (splitData[37] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[37]));
			}
			if (splitData[38] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[38]));
			}
			if (splitData[39] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[39]));
			}
			if (splitData[40] != "-1")
			{
				this._creatureGradeList.Add((CreatureGrade)System.Convert.ToInt32(splitData[40]));
			}
			if (splitData[41] != "-1")
			{
				this._creatureGradeList.Add((CreatureGrade)System.Convert.ToInt32(splitData[41]));
			}
			if (splitData[42] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[42]));
			}
			if (splitData[43] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[43]));
			}
			if (splitData[44] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[44]));
			}
			if (splitData[45] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[45]));
			}
			if (splitData[46] != "-1")
			{
				this._creatureGradeList.Add((CreatureGrade)System.Convert.ToInt32(splitData[46]));
			}
			if (splitData[47] != "-1")
			{
				this._creatureGradeList.Add((CreatureGrade)System.Convert.ToInt32(splitData[47]));
			}
			if (splitData[48] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[48]));
			}
			if (splitData[49] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[49]));
			}
			if (splitData[50] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[50]));
			}
			if (splitData[51] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[51]));
			}
			if (splitData[52] != "-1")
			{
				this._creatureGradeList.Add((CreatureGrade)System.Convert.ToInt32(splitData[52]));
			}
			if (splitData[53] != "-1")
			{
				this._creatureGradeList.Add((CreatureGrade)System.Convert.ToInt32(splitData[53]));
			}
			if (splitData[54] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[54]));
			}
			if (splitData[55] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[55]));
			}
			if (splitData[56] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[56]));
			}
			if (splitData[57] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[57]));
			}
			// Last group: grades at columns 58 and 59, rarities at 60 to 63.
			if (splitData[58] != "-1")
			{
				this._creatureGradeList.Add((CreatureGrade)System.Convert.ToInt32(splitData[58]));
			}
			if (splitData[59] != "-1")
			{
				this._creatureGradeList.Add((CreatureGrade)System.Convert.ToInt32(splitData[59]));
			}
			if (splitData[60] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[60]));
			}
			if (splitData[61] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[61]));
			}
			if (splitData[62] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[62]));
			}
			if (splitData[63] != "-1")
			{
				this._getCreatureRarityList.Add(System.Convert.ToInt32(splitData[63]));
			}
		}

		public int no
		{
			get { return this._no; }
		}
		public int seedRarity
		{
			get { return this._seedRarity; }
		}
		public int seedGachaType
		{
			get { return this._seedGachaType; }
		}
		public int creatureLvMax
		{
			get { return this._creatureLvMax; }
		}
		/// <summary>
		/// Returns the stored list itself, so a caller that adds or removes entries changes the
		/// cached row for every later reader.
		/// </summary>
		public List<CreatureGrade> creatureGradeList
		{
			get { return this._creatureGradeList; }
		}
		/// <summary>
		/// Shared the same way as creatureGradeList. Each cell is skipped independently, so this
		/// list's length need not be twice the grade list's.
		/// </summary>
		public List<int> getCreatureRarityList
		{
			get { return this._getCreatureRarityList; }
		}
	}
}
