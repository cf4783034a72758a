/*
 * Holds one object table row: columns 0 to 3 are parsed as integers, with column 1 cast to
 * ObjectType without range checking, and columns 4 and 5 are kept as raw folder and prefab-name
 * text.
 */
using UnityEngine;
using System;

namespace  Creatures
{
	public class TableObjectData
	{
		protected int _no;
		protected ObjectType _type;
		protected int _activeRange;
		protected int _objectSkillNo;
		protected string _objectFolder;
		protected string _objectPrefabName;

		/// <summary>
		/// Needs at least six fields; extra ones are ignored. A non-numeric cell in columns 0 to 3
		/// throws FormatException.
		/// </summary>
		public TableObjectData(string[] splitData)
		{
			this._no = System.Convert.ToInt32(splitData[0]);
			this._type = (ObjectType)System.Convert.ToInt32(splitData[1]);
			this._activeRange = System.Convert.ToInt32(splitData[2]);
			this._objectSkillNo = System.Convert.ToInt32(splitData[3]);
			this._objectFolder = splitData[4];
			this._objectPrefabName = splitData[5];
		}

		public int no
		{
			get { return this._no; }
		}
		public ObjectType type
		{
			get { return this._type; }
		}
		public int activeRange
		{
			get { return this._activeRange; }
		}
		public int objectSkillNo
		{
			get { return this._objectSkillNo; }
		}
		public string objectFolder
		{
		get { return this._objectFolder; }
		}
		public string objectPrefabName
		{
			get { return this._objectPrefabName; }
		}
	}
}
