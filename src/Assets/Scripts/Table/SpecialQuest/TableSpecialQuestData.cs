/*
 * Holds one special quest row read by fixed column positions 0 to 4, with the type column cast to
 * SpecialQuestFunction without a range check. ChangeLocalizeData replaces only questNameUI with
 * the first localized column; questName keeps its base-sheet text.
 */
namespace Creatures
{
	using System.Collections.Generic;
	using System;

	public class TableSpecialQuestData
	{		
		protected int _no;
		protected SpecialQuestFunction _questType;
		protected string _questSubType;
		protected string _questName;
		protected string _questNameUI;
		
		public TableSpecialQuestData(string[] splitData)
		{
			_no = Convert.ToInt32(splitData[0]);
			_questType = (SpecialQuestFunction)Convert.ToInt32(splitData[1]);
			_questSubType = splitData[2];
			_questName = splitData[3];
			_questNameUI = splitData[4];
		}		
		
		public int no { get { return _no; } }
		public SpecialQuestFunction questType { get { return _questType; } }
		public string questSubType { get { return _questSubType; } }
		public string questName { get { return _questName; } }
		public string questNameUI { get { return _questNameUI; } }		
		
		public void ChangeLocalizeData(List<string> localizeString)
		{	
			_questNameUI = localizeString[0];
		}
	}	
}
