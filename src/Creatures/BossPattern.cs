using System.Collections.Generic;

namespace Creatures
{
	/// <summary>
	/// 빅보스 행동 패턴 (130_BossPattern).
	/// 패턴 하나 = 쓸 스킬 번호(없으면 -1) 와 이동 (16 제자리, 17 AI 이동, 그 밖에는 타일 번호).
	/// 보스 턴이 끝날 때마다 다음 패턴을 고르고 (Normal 순서, Shuffle 확률), 페이즈 조건이 맞으면 다른 패턴 표로 바뀐다 (레이지).
	/// </summary>
	public class BossPattern
	{
		public const int MOVE_AI = 17;			//AI 이동

		/// <summary>
		/// 지금 패턴
		/// </summary>
		public class BigBossPatternData
		{
			public int _skillIndex = -1;		//쓸 스킬 번호 (없으면 -1)
			public int _moveTileId = MOVE_AI;	//이동
		}

		private int _tableNo = -1;
		private int _patternOrder = -1;
		private int _turnCount = 0;
		private bool _isInitialize = false;
		private bool _isEnableBigBossRage = false;
		private BigBossPatternData _currentBigBossPatternData = new BigBossPatternData();

		public bool isInitialize { get { return _isInitialize; } }
		public bool isEnableBigBossRage { get { return _isEnableBigBossRage; } }
		public BigBossPatternData currentBigBossPatternData { get { return _currentBigBossPatternData; } }

		/// <summary>
		/// 보스 크리처의 패턴 표로 시작한다.
		/// </summary>
		public void InitBossPattern(int creatureTableIndex)
		{
			_tableNo = TableCreature.GetBigBossPatternNo(creatureTableIndex);
			_patternOrder = -1;
			_turnCount = 0;
			_isEnableBigBossRage = false;
			_currentBigBossPatternData = new BigBossPatternData();
			_isInitialize = _tableNo > 0 && TableBossPattern.GetSheet().ContainsKey(_tableNo);

			if (_isInitialize)
				SelectNextPattern();
		}

		/// <summary>
		/// 지금 패턴을 보스에 건다 : 다음 이동, 쓸 스킬, 레이지 표시
		/// </summary>
		public void ApplyPatternToBigBoss(CreatureActivatior bigBoss)
		{
			if (!_isInitialize || null == bigBoss)
				return;

			bigBoss.nextTileId = _currentBigBossPatternData._moveTileId;

			if (_currentBigBossPatternData._skillIndex > 0)
				bigBoss.GetCreatureskill().SetCreatureSkillIndex(_currentBigBossPatternData._skillIndex);

			if (null != GameHandler.dungeonUI && null != GameHandler.dungeonUI.bossPortrait)
				GameHandler.dungeonUI.bossPortrait.EnableBigBossRageUI(_isEnableBigBossRage);
		}

		/// <summary>
		/// 보스 턴이 끝남 : 페이즈 조건을 보고 다음 패턴을 고른다.
		/// </summary>
		public void UpdatePatternSet(int hp, int maxHp)
		{
			if (!_isInitialize)
				return;

			++_turnCount;

			if (IsPhaseChange(hp, maxHp))
			{
				int nextTableNo = TableBossPattern.GetPhaseChangeNo(_tableNo);
				bool isRage = TableBossPattern.GetPhaseRage(_tableNo) > 0;

				if (nextTableNo > 0 && TableBossPattern.GetSheet().ContainsKey(nextTableNo))
				{
					_tableNo = nextTableNo;
					_patternOrder = -1;
					_turnCount = 0;
				}

				if (isRage && !_isEnableBigBossRage)
				{
					_isEnableBigBossRage = true;
					GameHandler.direction.PrintRaidBossBerserkWarning();
				}
			}

			SelectNextPattern();
		}

		/// <summary>
		/// 보스가 죽으면 레이지를 멈춘다.
		/// </summary>
		public void StopBossRage()
		{
			_isEnableBigBossRage = false;

			if (null != GameHandler.dungeonUI && null != GameHandler.dungeonUI.bossPortrait)
				GameHandler.dungeonUI.bossPortrait.EnableBigBossRageUI(false);
		}

		private bool IsPhaseChange(int hp, int maxHp)
		{
			float value = TableBossPattern.GetPhaseChangeValue(_tableNo);

			switch (TableBossPattern.GetPhaseChange(_tableNo))
			{
				case PatternChange.HpRemain:
					return maxHp > 0 && (hp * 100.0f / maxHp) <= value;

				case PatternChange.TurnCount:
					return _turnCount >= value;

				case PatternChange.ChanceRate:
					return Util.RANDOM.IsProbabilityOK_INT((int)value, 100);

				case PatternChange.StartArea:
					return GameHandler.data.GetcurrentAreaNo() == (int)value;
			}

			return false;
		}

		/// <summary>
		/// Normal 은 순서대로, Shuffle 은 비율로 고른다.
		/// </summary>
		private void SelectNextPattern()
		{
			List<int> patternList = TableBossPattern.GetPatternList(_tableNo);
			List<int> rateList = TableBossPattern.GetPattenRateList(_tableNo);
			List<int> moveList = TableBossPattern.GetPatternMoveList(_tableNo);

			_currentBigBossPatternData = new BigBossPatternData();
			if (patternList.Count == 0)
				return;

			if (TableBossPattern.Gettype(_tableNo) == BossPatternType.Shuffle && rateList.Count > 0)
			{
				int totalRate = 0;
				for (int i = 0; i < patternList.Count && i < rateList.Count; i++)
					totalRate += rateList[i];

				int randomValue = Util.RANDOM.GetRandomInGame(0, totalRate > 0 ? totalRate : 1);
				_patternOrder = 0;
				for (int i = 0; i < patternList.Count && i < rateList.Count; i++)
				{
					if (randomValue < rateList[i])
					{
						_patternOrder = i;
						break;
					}
					randomValue -= rateList[i];
				}
			}
			else
			{
				_patternOrder = (_patternOrder + 1) % patternList.Count;
			}

			_currentBigBossPatternData._skillIndex = patternList[_patternOrder] > 0 ? patternList[_patternOrder] : -1;
			_currentBigBossPatternData._moveTileId = _patternOrder < moveList.Count ? moveList[_patternOrder] : MOVE_AI;
		}
	}
}
