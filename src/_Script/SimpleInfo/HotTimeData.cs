/*
 * Gathers hot-time bonus events into one record for display, with a type marker that tells which
 * fields are filled. The two dungeon constructors copy a region's bonuses from a server response
 * or from a local EventRegion. The PvP constructor copies ladder, gold, CP and BP bonuses and the
 * active flag. Any field a constructor does not set keeps its default of zero or false.
 */
namespace Creatures
{
    public class HotTimeData : DataStructBase
    {
        public enum HotTimeType { None, Dungeon, PvP }

        public HotTimeType _hotTimeType;
        public int _regionIndex;
        public int _apBonus;
        public int _expBonus;
        public int _goldBonus;
        public int _dropBonus;
        public int _crystalBonus;
        public int _startTime;
        public int _endTime;

        public int _ladderBonus;
        public int _cpBonus;
        public int _bpBonus;
        public bool _isActive;

        public HotTimeData(creatures.Response.EventRegion data)
        {
            _hotTimeType = HotTimeType.Dungeon;
            _regionIndex = data.region_index;
            _apBonus = data.action_point_bonus;
            _expBonus = data.exp_bonus;
            _goldBonus = data.gold_bonus;
            _dropBonus = data.drop_bonus;
            _crystalBonus = data.crystal_bonus;
            // In an unchecked context the int cast keeps only the low 32 bits of the time values.
            _startTime = (int)data.start_time;
            _endTime = (int)data.end_time;
        }

        public HotTimeData(EventRegion data)
        {
            _hotTimeType = HotTimeType.Dungeon;
            _regionIndex = data.regionIndex;
            _apBonus = data.apBonus;
            _expBonus = data.expBonus;
            _goldBonus = data.goldBonus;
            _dropBonus = data.dropBonus;
            _crystalBonus = data.crystalBonus;
            _startTime = (int)data.startTime;
            _endTime = (int)data.endTime;
        }

        /// <summary>
        /// Gold bonus is the only field shared with the dungeon path; region index and the
        /// dungeon-only bonuses stay 0.
        /// </summary>
        public HotTimeData(PvPHotTimeEvent data)
        {
            _hotTimeType = HotTimeType.PvP;
            _ladderBonus = data.ladderBonus;
            _goldBonus = data.goldBonus;
            _cpBonus = data.cpBonus;
            _bpBonus = data.bpBonus;
            _startTime = data.startTime;
            _endTime = data.endTime;
            _isActive = data.isActive;
        }
    }
}
