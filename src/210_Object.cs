/*
 * Loads the object table once into a dictionary of TableObjectData keyed by row number, and offers
 * static lookups by that number. No language overlay is applied, and nothing here assigns
 * _localize, so it stays None. Named getters log an unknown key and then index anyway, throwing
 * KeyNotFoundException. GetData skips the log.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures
{
	class TableObject : GSingleton<TableObject>
	{
		Language		_localize = Language.None;

		Dictionary< int, TableObjectData >	_sheet = new Dictionary< int, TableObjectData >();
		public Language localize { get { return _localize; } }

		public TableObject()
		{

			//load textasset
			TextAsset textAsset = (TextAsset)ResourceLoader.LoadResource("TableData/210_Object", typeof(TextAsset));

			//parse data
			string[] strArray = textAsset.text.Split(new Char[]{'\n'});
			for(int i = 1; i < strArray.Length; i++)
			{
				string[] str2 = strArray[i].Split(new Char[]{'\r'});
				string[] splitData = str2[0].Split(new Char[]{'\t'});

				if(splitData.Length <= 1)
					continue;

				TableObjectData tempData = new TableObjectData(splitData);
				// Add throws ArgumentException on a duplicate row number.
				_sheet.Add(tempData.no , tempData);
			}
		}

		public static int GetTableCount() { return instance._sheet.Count; }
		public static TableObjectData GetData( int tableNo ) { return instance._sheet[ tableNo ]; }
		public static Dictionary< int, TableObjectData > GetSheet() { return instance._sheet; }

		public static int GetNo( int tableNo )
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{ Debug.LogError( "The key is not valid : " + tableNo ); }
			return instance._sheet[ tableNo ].no;
		}

		/// <summary>
		/// A static overload that takes an int. Calling GetType() with no arguments on an instance
		/// still returns the runtime type.
		/// </summary>
		public static ObjectType GetType( int tableNo )
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{ Debug.LogError( "The key is not valid : " + tableNo ); }
			return instance._sheet[ tableNo ].type;
		}

		public static int GetActiveRange( int tableNo )
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{ Debug.LogError( "The key is not valid : " + tableNo ); }
			return instance._sheet[ tableNo ].activeRange;
		}

		public static int GetObjectSkillNo( int tableNo )
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{ Debug.LogError( "The key is not valid : " + tableNo ); }
			return instance._sheet[ tableNo ].objectSkillNo;
		}

		public static string GetObjectFolder( int tableNo )
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{ Debug.LogError( "The key is not valid : " + tableNo ); }
			return instance._sheet[ tableNo ].objectFolder;
		}

		public static string GetObjectPrefabName( int tableNo )
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{ Debug.LogError( "The key is not valid : " + tableNo ); }
			return instance._sheet[ tableNo ].objectPrefabName;
		}
	}
}
