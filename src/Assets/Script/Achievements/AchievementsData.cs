/*
 * Wraps one server achievement record, casting its function number to AchieveFunction, using its
 * tier as the table key and looking up the content-view type from that key.
 */
using creatures;
using Creatures;
using UnityEngine;

namespace Creatures
{
    /// <summary>
    /// 서버에서 가져온 업적을 바탕으로 만들어진 정보
    /// </summary>
    public class AchievementsData : DataStructBase
    {
        public AchieveFunction funcNo;
        public int tableNo;
        public int value;
        public ContentsType contentsViewType;

        public AchievementsData(creatures.Response.Achievement data)
        {
            funcNo = (AchieveFunction)data.func_no;
            tableNo = data.tier;
            value = data.value;
            contentsViewType = TableAchievement.GetContentsView(tableNo);
        }
    }
}
