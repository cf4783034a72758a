/*
 * Converts a server achievement record into quest fields; its tier becomes tableNo, which also
 * selects the contents view from TableDailyQuest.
 */
namespace Creatures
{
	public class QuestData : DataStructBase
	{
		public AchieveFunction funcNo;
		public int tableNo;
		public int value;
		public ContentsType contentsViewType;

		public QuestData(creatures.Response.Achievement data)
		{
			funcNo = (AchieveFunction)data.func_no;
			tableNo = data.tier;
			value = data.value;
			contentsViewType = TableDailyQuest.GetContentsView(tableNo);
		}
	}
}
