/*
 * Holds one wave-setting row converted from six tab-separated fields in fixed column order,
 * exposed through read-only getters.
 */
using UnityEngine;

namespace Creatures
{
	public class TableChallengeArenaWaveSettingData
		{
		protected int			_no;
		protected int			_waveBotSet;
		protected int			_fieldSkillLevel;
		protected int			_defaultKillScore;
		protected int			_waveClearRewardGold;
		protected int			_wavesMaxScore;

		public TableChallengeArenaWaveSettingData(string[] splitData)
			{
			// Needs at least six fields; each must parse as an int or Convert.ToInt32 throws
			// FormatException, and any fields past the sixth are ignored.
			_no = System.Convert.ToInt32(splitData[0]);
			_waveBotSet = System.Convert.ToInt32(splitData[1]);
			_fieldSkillLevel = System.Convert.ToInt32(splitData[2]);
			_defaultKillScore = System.Convert.ToInt32(splitData[3]);
			_waveClearRewardGold = System.Convert.ToInt32(splitData[4]);
			_wavesMaxScore = System.Convert.ToInt32(splitData[5]);
			}

		public int no					{ get { return _no; } }
		public int waveBotSet			{ get { return _waveBotSet; } }
		public int fieldSkillLevel		{ get { return _fieldSkillLevel; } }
		public int defaultKillScore		{ get { return _defaultKillScore; } }
		public int waveClearRewardGold	{ get { return _waveClearRewardGold; } }
		public int wavesMaxScore		{ get { return _wavesMaxScore; } }
		}
}
