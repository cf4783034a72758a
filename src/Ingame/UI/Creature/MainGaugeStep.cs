/*
 * Two classes each hold one gauge step's current and maximum HP plus display colors, and apply a
 * running damage total to that step. Damage is subtracted from hp and clamped at zero, and
 * whatever the step could not absorb is written back into the ref argument. GetSimulationHP only
 * computes the result, while SetCurrentHP also stores it in hp.
 */
using UnityEngine;

namespace Creatures
{
    public class MainGaugeStep
    {
        private int _hp;
        private int _maxHP;
        /// <summary>
        /// default(Color) has all components zero, so the color is transparent black until a caller
        /// sets it.
        /// </summary>
        private Color _gaugeColor = default(Color);

        public MainGaugeStep(int curGaugeHP, int stepMaxHP)
        {
            _hp = curGaugeHP;
            _maxHP = stepMaxHP;
        }
        public int hp
        {
            get { return _hp; }
            set { _hp = value; }
        }
        public int maxHP
        {
            get { return _maxHP; }
            set { _maxHP = value; }
        }

        public Color gaugeColor
        {
            get { return _gaugeColor; }
            set { _gaugeColor = value; }
        }

        // 실제로 체력 갱신이 되는 함수가 아니다.
        // 체력 갱신 연출이 완료되는 시점에 재확인하여 강제 동기화 시키는 용도로 사용됨
        public int GetSimulationHP(ref int totalDamage)
        {
            int returnValue = _hp;

            returnValue -= totalDamage;
            // Example with hp 30: damage 50 returns 0 and leaves totalDamage at 20; damage 30
            // returns 0 with totalDamage 0; damage 10 returns 20 with totalDamage 0.
            if (returnValue <= 0)
            {
                returnValue = 0;
                totalDamage = totalDamage - _hp;
            }
            else
            {
                totalDamage = 0;
            }
            return returnValue;

        }

        /// <summary>
        /// Same arithmetic as GetSimulationHP, but the clamped result is also kept in _hp and
        /// returned.
        /// </summary>
        public int SetCurrentHP(ref int totalDamage)
        {
            int returnValue = _hp;

            returnValue -= totalDamage;
            if (returnValue <= 0)
            {
                returnValue = 0;
                totalDamage = totalDamage - _hp;
                _hp = 0;
            }
            else
            {
                totalDamage = 0;
                _hp = returnValue;
            }
            return _hp;

        }

    }

	/// <summary>
	/// Same HP and damage logic as MainGaugeStep, with separate background and sub colors in place
	/// of a single gauge color.
	/// </summary>
	public class BgGaugeStep
	{
		private int _hp;
		private int _maxHP;
		private Color _gaugeColorBg = default(Color);
		private Color _gaugeColorSub = default(Color);

		public BgGaugeStep(int curGaugeHP, int stepMaxHP)
		{
			_hp = curGaugeHP;
			_maxHP = stepMaxHP;
		}
		public int hp
		{
			get { return _hp; }
			set { _hp = value; }
		}
		public int maxHP
		{
			get { return _maxHP; }
			set { _maxHP = value; }
		}

		public Color gaugeColorBg
		{
			get { return _gaugeColorBg; }
			set { _gaugeColorBg = value; }
		}

		public Color gaugeColorSub
		{
			get { return _gaugeColorSub; }
			set { _gaugeColorSub = value; }
		}

		// 실제로 체력 갱신이 되는 함수가 아니다.
		// 체력 갱신 연출이 완료되는 시점에 재확인하여 강제 동기화 시키는 용도로 사용됨
		public int GetSimulationHP(ref int totalDamage)
		{
			int returnValue = _hp;

			returnValue -= totalDamage;
			if (returnValue <= 0)
			{
				returnValue = 0;
				totalDamage = totalDamage - _hp;
			}
			else
			{
				totalDamage = 0;
			}
			return returnValue;

		}

		public int SetCurrentHP(ref int totalDamage)
		{
			int returnValue = _hp;

			returnValue -= totalDamage;
			if (returnValue <= 0)
			{
				returnValue = 0;
				// The remainder is computed from the old _hp, so _hp must be zeroed only after
				// this line.
				totalDamage = totalDamage - _hp;
				_hp = 0;
			}
			else
			{
				totalDamage = 0;
				_hp = returnValue;
			}
			return _hp;

		}
	}
}
