/*
 * Converts a server achievement record into a guild quest entry, keeping its function number, tier
 * and value, and looks up that tier's contents view type in TableGuildQuest.
 */
using creatures;

namespace Creatures
{
    public class GuildQuestData : DataStructBase
    {
        public AchieveFunction funcNo;      //FUNC_No
        public int tableNo;                 //Tier
        public int value;
        public ContentsType contentsViewType;

        public GuildQuestData(creatures.Response.Achievement data)
        {
            funcNo = (AchieveFunction) data.func_no;
            tableNo = data.tier;
            value = data.value;
            contentsViewType = TableGuildQuest.GetContentsView(tableNo);
        }
    }

}
