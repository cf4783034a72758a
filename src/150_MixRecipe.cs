/*
 * Loads the mix recipe table once into a dictionary of TableMixRecipeData keyed by row number. It
 * then overlays the result name and banner name from a per-language text resource.
 * ReloadStringSheet performs the overlay and records the applied language in _localize. GetData,
 * GetSheet, GetMixResultName and GetBannerName compare that value against StringTableLoader's
 * current language and reload first when they differ, so a language switch shows up on the next
 * such call; the other getters read fields that are never localized. Named getters log an unknown
 * key and then still index, throwing KeyNotFoundException.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures
{
	class TableMixRecipe : GSingleton<TableMixRecipe>
	{
		/// <summary>
		/// Starts at None, so the first non-None language always differs and triggers a load.
		/// </summary>
		private Language		_localize = Language.None;
		/// <summary>
		/// For each row number, holds the localized cells after the number column. Cleared on each
		/// reload.
		/// </summary>
		private Dictionary<int , List<string> >			_stringSheet = new Dictionary<int , List<string> >();
		private Dictionary< int, TableMixRecipeData >	_sheet = new Dictionary< int, TableMixRecipeData >();
		public Language localize { get { return this._localize; } }

		public TableMixRecipe()
		{
			//load textasset
			TextAsset textAsset = (TextAsset)ResourceLoader.LoadResource("TableData/150_MixRecipe", typeof(TextAsset));

			//parse data
			string[] strArray = textAsset.text.Split(new Char[]{'\n'});
			// Row 0 is the header. Line handling is the same as for the localized file below.
			for(int i = 1; i < strArray.Length; i++)
			{
				string[] str2 = strArray[i].Split(new Char[]{'\r'});
				string[] splitData = str2[0].Split(new Char[]{'\t'});

				if(splitData.Length <= 1)
					continue;

				TableMixRecipeData tempData = new TableMixRecipeData(splitData);
				this._sheet.Add(tempData.no , tempData);
			}
			// Applies the current language right away. If it is None, the names stay as the text
			// in columns 1 and 6 of the base table.
			ReloadStringSheet(StringTableLoader.instance.curLanguage);
		}

		public static int GetTableCount() { return instance._sheet.Count; }		
		public static TableMixRecipeData GetData( int tableNo ) {
			// The reload check runs before the row is returned, so its two name fields match the
			// current language.
			if(instance.localize != StringTableLoader.instance.curLanguage)
			{
				instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			}
			return instance._sheet[ tableNo ]; 
		}	
		public static Dictionary< int, TableMixRecipeData > GetSheet() {
			if(instance.localize != StringTableLoader.instance.curLanguage)
			{
				instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			}
			return instance._sheet; 
		}

		public static int GetNo( int tableNo )
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{ Debug.LogError( "The key is not valid : " + tableNo ); }

			return instance._sheet[ tableNo ].no;
		}

		public static string GetMixResultName( int tableNo )
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{ Debug.LogError( "The key is not valid : " + tableNo ); }
			// The reload runs after the key check, even for a missing key. The name is read only
			// after the overlay.
			if(instance.localize != StringTableLoader.instance.curLanguage)
			{
				instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			}
			return instance._sheet[ tableNo ].mixResultName;
		}

		public static MixRecipeType GetRecipeType( int tableNo )
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{ Debug.LogError( "The key is not valid : " + tableNo ); }

			return instance._sheet[ tableNo ].recipeType;
		}

		public static int GetBannerList( int tableNo )
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{ Debug.LogError( "The key is not valid : " + tableNo ); }

			return instance._sheet[ tableNo ].bannerList;
		}

		public static string GetBannerAtlas( int tableNo )
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{ Debug.LogError( "The key is not valid : " + tableNo ); }

			return instance._sheet[ tableNo ].bannerAtlas;
		}

		public static string GetBannerImage( int tableNo )
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{ Debug.LogError( "The key is not valid : " + tableNo ); }

			return instance._sheet[ tableNo ].bannerImage;
		}

		public static string GetBannerName( int tableNo )
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{ Debug.LogError( "The key is not valid : " + tableNo ); }
			if(instance.localize != StringTableLoader.instance.curLanguage)
			{
				instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			}
			return instance._sheet[ tableNo ].bannerName;
		}

		public static List<int> GetMixMaterialList( int tableNo )
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{ Debug.LogError( "The key is not valid : " + tableNo ); }

			return instance._sheet[ tableNo ].mixMaterialList;
		}

		public static int GetMixMaterialByOrder( int tableNo, int order )
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{ Debug.LogError( "The key is not valid : " + tableNo ); }

			return instance._sheet[ tableNo ].mixMaterialList[order];
		}

		public static List<int> GetRequireCreatureLevelList( int tableNo )
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{ Debug.LogError( "The key is not valid : " + tableNo ); }

			return instance._sheet[ tableNo ].requireCreatureLevelList;
		}

		public static int GetRequireCreatureLevelByOrder( int tableNo, int order )
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{ Debug.LogError( "The key is not valid : " + tableNo ); }

			return instance._sheet[ tableNo ].requireCreatureLevelList[order];
		}

		public static List<int> GetRequireUpgradeTierList( int tableNo )
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{ Debug.LogError( "The key is not valid : " + tableNo ); }

			return instance._sheet[ tableNo ].requireUpgradeTierList;
		}

		public static int GetRequireUpgradeTierByOrder( int tableNo, int order )
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{ Debug.LogError( "The key is not valid : " + tableNo ); }

			return instance._sheet[ tableNo ].requireUpgradeTierList[order];
		}

		public static int GetMixResult( int tableNo )
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{ Debug.LogError( "The key is not valid : " + tableNo ); }

			return instance._sheet[ tableNo ].mixResult;
		}

		public static int GetNeededMixCost( int tableNo )
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{ Debug.LogError( "The key is not valid : " + tableNo ); }

			return instance._sheet[ tableNo ].neededMixCost;
		}

		public void ReloadStringSheet(Language nation)
		{
			// None never loads anything, and asking for the same language twice does nothing, so
			// calling this from the getters is cheap when nothing has changed.
			if(nation == Language.None) { return; }
			if(_localize == nation) { return; }
			_localize = nation;
			this._stringSheet.Clear();

			// The resource name ends with the Language member's name, as produced by ToString().
			string nameSheet = "TableDataLocalize/150_MixRecipe_" + nation.ToString();
			//load textasset
			TextAsset textAsset = (TextAsset)ResourceLoader.LoadResource(nameSheet, typeof(TextAsset));

			//parse data
			string[] strArray = textAsset.text.Split(new Char[]{'\n'});
			for(int i = 1; i < strArray.Length; i++)
			{
				string[] str2 = strArray[i].Split(new Char[]{'\r'});
				string[] splitData = str2[0].Split(new Char[]{'\t'});

				if(splitData.Length <= 1)
					continue;

				int tableNo = System.Convert.ToInt32(splitData[0]);
				List<string> localizeString = new List<string>();
				// Keeps every cell after column 0, in order. ChangeLocalizeData reads entries 0
				// and 1, the result name and the banner name.
				for(int cntSplit = 1; cntSplit < splitData.Length; cntSplit++)
				{
					localizeString.Add(splitData[cntSplit]);
				}
				this._stringSheet.Add(tableNo , localizeString);
				// A localized row whose number is not in the base table throws
				// KeyNotFoundException here. Base rows missing from the localized file keep
				// whatever names they had before.
				_sheet[tableNo].ChangeLocalizeData(localizeString);
			}
		}
	}
}
