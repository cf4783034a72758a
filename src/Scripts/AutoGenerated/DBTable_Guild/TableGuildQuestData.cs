/*
 * Holds one guild quest row parsed from twelve tab-separated fields. Name and description start as
 * the base-table text, and they are the only fields ChangeLocalizeData replaces later.
 */
using System.Collections.Generic;

namespace Creatures
{
	public class TableGuildQuestData
	{
		protected int _no;

		protected string _name;

		protected int _tier;

		protected GuildQuestFunction _questFunction;

		protected int _linkedGuildQuestNo;

		protected int _functionValue;

		protected ItemType _guildRewardType;

		protected int _rewardNo;

		protected int _rewardAmount;

		protected int _guildExpValue;

		protected string _description;

		protected ContentsType _contentsView;


		public TableGuildQuestData(string[] splitData)
		{
			// The column order is fixed: 0 number, 1 name, 2 tier, 3 quest function, 4 linked
			// quest number, 5 function value, 6 reward item type, 7 reward number, 8 reward
			// amount, 9 guild experience, 10 description, 11 contents view.
			_no = System.Convert.ToInt32(splitData[0]);
			_name = splitData[1];
			_tier = System.Convert.ToInt32(splitData[2]);
			// The enum casts from the parsed integers are unchecked, so undefined values are kept
			// as they are.
			_questFunction = (GuildQuestFunction)System.Convert.ToInt32(splitData[3]);
			_linkedGuildQuestNo = System.Convert.ToInt32(splitData[4]);
			_functionValue = System.Convert.ToInt32(splitData[5]);
			_guildRewardType = (ItemType)System.Convert.ToInt32(splitData[6]);
			_rewardNo = System.Convert.ToInt32(splitData[7]);
			_rewardAmount = System.Convert.ToInt32(splitData[8]);
			_guildExpValue = System.Convert.ToInt32(splitData[9]);
			_description = splitData[10];
			_contentsView = (ContentsType)System.Convert.ToInt32(splitData[11]);
		}

		public int no{ get{ return _no; } }

		public string name{ get{ return _name; } }

		public int tier{ get{ return _tier; } }

		public GuildQuestFunction questFunction{ get{ return _questFunction; } }

		public int linkedGuildQuestNo{ get{ return _linkedGuildQuestNo; } }

		public int functionValue{ get{ return _functionValue; } }

		public ItemType guildRewardType{ get{ return _guildRewardType; } }

		public int rewardNo{ get{ return _rewardNo; } }

		public int rewardAmount{ get{ return _rewardAmount; } }

		public int guildExpValue{ get{ return _guildExpValue; } }

		public string description{ get{ return _description; } }

		public ContentsType contentsView{ get{ return _contentsView; } }


		/// <summary>
		/// Expects at least two entries, the localized name then the description. Extra entries are
		/// ignored, and a shorter list throws ArgumentOutOfRangeException.
		/// </summary>
		public void ChangeLocalizeData(List<string> localizeString)
		{
			_name = localizeString[0];
			_description = localizeString[1];
		}
	}
}
