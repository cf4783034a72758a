/*
 * Holds one guild's ranking entry as private fields behind read-write properties. The constructor
 * copies its arguments, except the two ability ids. Each ability id is kept only when
 * TableGuildAbility's sheet has that key, and is stored as 0 otherwise.
 */
namespace Creatures
{
	public class GuildRankingData : DataStructBase
	{
		private int _guildId;
		private int _guildRanking;
		private int _guildMark;
		private int _guildLevel;
		private string _guildName;
		private string _masterName;
		private bool _guildPublic;
		private int _guildMember;
		private int _guildAbility1st;
		private int _guildAbility2nd;

		public GuildRankingData(int guildId,
                                int guildRanking,
                                int guildMark,
                                int guildLevel,
								string guildName,
                                string masterName,
                                bool guildPublic,
                                int guildMember,
                                int guildAbility1st,
                                int guildAbility2nd)
		{
			_guildId = guildId;
            _guildRanking = guildRanking;
            _guildMark = guildMark;
            _guildLevel = guildLevel;
			_guildName = guildName;
            _masterName = masterName;
            _guildPublic = guildPublic;
            _guildMember = guildMember;

            // Each id is checked on its own, so one can survive while the other drops. With ids 4
            // and 99 and only 4 in the sheet, the result is 4 and 0.
            var settingDict = TableGuildAbility.GetSheet();
            if(settingDict.ContainsKey(guildAbility1st))
            {
                _guildAbility1st = guildAbility1st;
            }
            else
            {
                _guildAbility1st = 0;
            }

            if(settingDict.ContainsKey(guildAbility2nd))
            {
                _guildAbility2nd = guildAbility2nd;
            }
            else
            {
                _guildAbility2nd = 0;
            }
		}

        public int guildId
		{
			get { return _guildId; }
			set { _guildId = value; }
		}

		public int guildRanking
		{
			get { return _guildRanking; }
			set { _guildRanking = value; }
		}

        public int guildMark
        {
            get { return _guildMark; }
            set { _guildMark = value; }
        }

        public int guildLevel
        {
            get { return _guildLevel; }
            set { _guildLevel = value; }
        }

		public string guildName
		{
			get { return _guildName; }
			set { _guildName = value; }
		}

		public string masterName
		{
			get { return _masterName; }
			set { _masterName = value; }
		}

        public bool guildPublic
        {
            get { return _guildPublic; }
            set { _guildPublic = value; }
        }

        public int guildMember
        {
            get { return _guildMember; }
            set { _guildMember = value; }
        }

        /// <summary>
        /// Unlike the constructor, this setter stores any value without checking the sheet.
        /// </summary>
        public int guildAbility1st
        {
            get { return _guildAbility1st; }
            set { _guildAbility1st = value; }
        }

        /// <summary>
        /// This setter also skips the sheet check the constructor applies.
        /// </summary>
        public int guildAbility2nd
        {
            get { return _guildAbility2nd; }
            set { _guildAbility2nd = value; }
        }
	}
}
