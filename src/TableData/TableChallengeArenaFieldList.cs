/*
 * Parses a tab-separated table into row objects keyed by their no value and exposes static lookups
 * on the shared instance. TableChallengeArenaFieldListData turns one row's fields into three
 * integers and two lists, leaving out optional cells marked "-1". TableChallengeArenaFieldList
 * reads the asset in its constructor, builds one data object per row and stores it in a
 * dictionary. Each getter finds a row by key and either returns a field or indexes one of the two
 * lists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	public class TableChallengeArenaFieldListData
		{
		protected int			_no;
		protected int			_battleFieldNo;
		protected int			_activeFieldSkill;
		protected List<int>		_fieldSkillNoList		= new List<int>();
		protected List<int>		_fieldSkillRatioList	= new List<int>();

		public TableChallengeArenaFieldListData(string[] splitData)
			{
			// Needs at least 13 fields, else indexing throws; a non-numeric cell makes
			// Convert.ToInt32 throw FormatException.
			_no = System.Convert.ToInt32(splitData[0]);
			_battleFieldNo = System.Convert.ToInt32(splitData[1]);
			_activeFieldSkill = System.Convert.ToInt32(splitData[2]);
			// Columns 3 to 12 hold up to five pairs of skill number then ratio, and a cell of
			// exactly "-1" is left out. For example 101, 50, -1, -1, 102, 30 with the rest -1
			// gives [101, 102] and [50, 30]. Each list is filtered on its own, so index i pairs
			// across the two lists only while both cells of each pair are set or both are -1.
			if (splitData[3] != "-1")	_fieldSkillNoList.Add(System.Convert.ToInt32(splitData[3]));
			if (splitData[4] != "-1")	_fieldSkillRatioList.Add(System.Convert.ToInt32(splitData[4]));
			if (splitData[5] != "-1")	_fieldSkillNoList.Add(System.Convert.ToInt32(splitData[5]));
			if (splitData[6] != "-1")	_fieldSkillRatioList.Add(System.Convert.ToInt32(splitData[6]));
			if (splitData[7] != "-1")	_fieldSkillNoList.Add(System.Convert.ToInt32(splitData[7]));
			if (splitData[8] != "-1")	_fieldSkillRatioList.Add(System.Convert.ToInt32(splitData[8]));
			if (splitData[9] != "-1")	_fieldSkillNoList.Add(System.Convert.ToInt32(splitData[9]));
			if (splitData[10] != "-1")	_fieldSkillRatioList.Add(System.Convert.ToInt32(splitData[10]));
			if (splitData[11] != "-1")	_fieldSkillNoList.Add(System.Convert.ToInt32(splitData[11]));
			if (splitData[12] != "-1")	_fieldSkillRatioList.Add(System.Convert.ToInt32(splitData[12]));
			}

		public int no					{ get { return _no; } }
		public int battleFieldNo		{ get { return _battleFieldNo; } }
		public int activeFieldSkill		{ get { return _activeFieldSkill; } }
		public List<int> fieldSkillNoList		{ get { return _fieldSkillNoList; } }
		public List<int> fieldSkillRatioList	{ get { return _fieldSkillRatioList; } }
		}

	internal class TableChallengeArenaFieldList : GSingleton<TableChallengeArenaFieldList>
		{
		Language _localize;
		Dictionary<int, TableChallengeArenaFieldListData> _sheet = new Dictionary<int, TableChallengeArenaFieldListData>();

		public TableChallengeArenaFieldList()
			{
			TextAsset txt	= (TextAsset)ResourceLoader.LoadResource ("TableData/220_ChallengeArenaFieldList", typeof(TextAsset));
			string text		= txt.text;
			string[] line	= text.Split('\n');
			for (int i = 1; i < line.Length; i++)
				{
				string[] col = line[i].Split('\r');
				string[] splitData = col[0].Split('	');
				if (splitData.Length <= 1)
					continue;
				TableChallengeArenaFieldListData data = new TableChallengeArenaFieldListData(splitData);
				// A repeated no makes Add throw, stopping the load.
				_sheet.Add(data.no, data);
				}
			}

		public Language localize {get{return _localize;}}

		public static int	GetTableCount ()							{ return instance._sheet.Count;				}
		public static TableChallengeArenaFieldListData	GetData (int tableNo)	{ return instance._sheet[tableNo];			}

		public static Dictionary<int, TableChallengeArenaFieldListData> GetSheet ()
			{
			// Hands out the live dictionary rather than a copy.
			return instance._sheet;
			}

		public static int GetNo (int tableNo)
			{
			if (!instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			return instance._sheet[tableNo].no;
			}

		public static int GetBattleFieldNo (int tableNo)
			{
			if (!instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			return instance._sheet[tableNo].battleFieldNo;
			}

		public static int GetActiveFieldSkill (int tableNo)
			{
			// An unknown key is logged and then the indexer throws KeyNotFoundException.
			if (!instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			return instance._sheet[tableNo].activeFieldSkill;
			}

		public static List<int> GetFieldSkillNoList(int tableNo)
			{
			if (!instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			return instance._sheet[tableNo].fieldSkillNoList;
			}

		public static int GetFieldSkillNoByOrder(int tableNo, int order)
			{
			if (!instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			// order is zero-based; the list holds fewer than five entries when cells were -1.
			return instance._sheet[tableNo].fieldSkillNoList[order];
			}

		public static List<int> GetFieldSkillRatioList(int tableNo)
			{
			if (!instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			return instance._sheet[tableNo].fieldSkillRatioList;
			}

		public static int GetFieldSkillRatioByOrder(int tableNo, int order)
			{
			if (!instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			return instance._sheet[tableNo].fieldSkillRatioList[order];
			}
		}
}
