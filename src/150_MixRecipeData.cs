/*
 * Holds one parsed row of the mix recipe table: scalar fields, three requirement lists, and the
 * result and cost. Cells equal to "-1" are left out of their list. ChangeLocalizeData later
 * overwrites the two display names with localized text.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace  Creatures
{
	public class TableMixRecipeData
	{
		protected int _no;
		protected string _mixResultName;
		protected MixRecipeType _recipeType;
		protected int _bannerList;
		protected string _bannerAtlas;
		protected string _bannerImage;
		protected string _bannerName;
		protected List<int> _mixMaterialList = new List<int>();
		protected List<int> _requireCreatureLevelList = new List<int>();
		protected List<int> _requireUpgradeTierList = new List<int>();
		protected int _mixResult;
		protected int _neededMixCost;

		/// <summary>
		/// Needs at least 24 fields. Columns 7 to 21 are five triples of material, required
		/// creature level and required upgrade tier; columns 22 and 23 are the result and cost.
		/// Each cell is skipped on its own, so the three lists can differ in length, and index i
		/// need not refer to the same triple. For example, with columns 7, 8 and 9 as "101", "-1"
		/// and "2", mixMaterialList gets 101, requireCreatureLevelList gets nothing and
		/// requireUpgradeTierList gets 2.
		/// </summary>
		public TableMixRecipeData(string[] splitData)
		{
			this._no = System.Convert.ToInt32(splitData[0]);
			// Base-table text, replaced by the localized name whenever a language is loaded.
			this._mixResultName = splitData[1];
			this._recipeType = (MixRecipeType)System.Convert.ToInt32(splitData[2]);
			this._bannerList = System.Convert.ToInt32(splitData[3]);
			this._bannerAtlas = splitData[4];
			this._bannerImage = splitData[5];
			this._bannerName = splitData[6];
			if (splitData[7] != "-1")
			{
				this._mixMaterialList.Add(System.Convert.ToInt32(splitData[7]));
			}
			if (splitData[8] != "-1")
			{
				this._requireCreatureLevelList.Add(System.Convert.ToInt32(splitData[8]));
			}
			if (splitData[9] != "-1")
			{
				this._requireUpgradeTierList.Add(System.Convert.ToInt32(splitData[9]));
			}
			if (splitData[10] != "-1")
			{
				this._mixMaterialList.Add(System.Convert.ToInt32(splitData[10]));
			}
			if (splitData[11] != "-1")
			{
				this._requireCreatureLevelList.Add(System.Convert.ToInt32(splitData[11]));
			}
			if (splitData[12] != "-1")
			{
				this._requireUpgradeTierList.Add(System.Convert.ToInt32(splitData[12]));
			}
			if (splitData[13] != "-1")
			{
				this._mixMaterialList.Add(System.Convert.ToInt32(splitData[13]));
			}
			if (splitData[14] != "-1")
			{
				this._requireCreatureLevelList.Add(System.Convert.ToInt32(splitData[14]));
			}
			if (splitData[15] != "-1")
			{
				this._requireUpgradeTierList.Add(System.Convert.ToInt32(splitData[15]));
			}
			if (splitData[16] != "-1")
			{
				this._mixMaterialList.Add(System.Convert.ToInt32(splitData[16]));
			}
			if (splitData[17] != "-1")
			{
				this._requireCreatureLevelList.Add(System.Convert.ToInt32(splitData[17]));
			}
			if (splitData[18] != "-1")
			{
				this._requireUpgradeTierList.Add(System.Convert.ToInt32(splitData[18]));
			}
			if (splitData[19] != "-1")
			{
				this._mixMaterialList.Add(System.Convert.ToInt32(splitData[19]));
			}
			if (splitData[20] != "-1")
			{
				this._requireCreatureLevelList.Add(System.Convert.ToInt32(splitData[20]));
			}
			if (splitData[21] != "-1")
			{
				this._requireUpgradeTierList.Add(System.Convert.ToInt32(splitData[21]));
			}
			// These two cells are read unconditionally, so "-1" here is stored as -1 rather than
			// skipped.
			this._mixResult = System.Convert.ToInt32(splitData[22]);
			this._neededMixCost = System.Convert.ToInt32(splitData[23]);
		}

		public int no
		{
			get { return this._no; }
		}
		public string mixResultName
		{
			get { return this._mixResultName; }
		}
		public MixRecipeType recipeType
		{
			get { return this._recipeType; }
		}
		public int bannerList
		{
			get { return this._bannerList; }
		}
		public string bannerAtlas
		{
			get { return this._bannerAtlas; }
		}
		public string bannerImage
		{
			get { return this._bannerImage; }
		}
		public string bannerName
		{
			get { return this._bannerName; }
		}
		public List<int> mixMaterialList
		{
			get { return this._mixMaterialList; }
		}
		public List<int> requireCreatureLevelList
		{
			get { return this._requireCreatureLevelList; }
		}
		public List<int> requireUpgradeTierList
		{
			get { return this._requireUpgradeTierList; }
		}
		public int mixResult
		{
			get { return this._mixResult; }
		}
		public int neededMixCost
		{
			get { return this._neededMixCost; }
		}
		/// <summary>
		/// Called by TableMixRecipe.ReloadStringSheet. Needs at least two entries, else
		/// ArgumentOutOfRangeException; any further entries are ignored.
		/// </summary>
		public void ChangeLocalizeData(List<string> localizeString)
		{
			this._mixResultName = localizeString[0];
			this._bannerName = localizeString[1];
		}
	}
}
