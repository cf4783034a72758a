using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Creatures
{
	/// <summary>
	/// 던전 결과/소탕 결과 팝업의 덱 크리처 한 칸: 초상화, 레벨, 경험치 게이지, 얻은 경험치, 레벨업 연출
	/// </summary>
	public class RewardCreatureLevelup : MonoBehaviour
	{
		enum Parts
		{
			Portrait = 1,
			LevelLabel,
			ExpGauge,
			AcquireExpLabel,
			LevelUpEffect,
		}

		Dictionary<int, GameObject> _parts;

		CreatureData _creatureData;
		int _acquireExp;
		int _loopValue = 1;

		int _targetLevel;
		int _targetExp;
		bool _isPrepareLevelUp;
		bool _isCompleteLevelup;

		public CreatureData creatureData { get { return _creatureData; } }
		public bool isCompleteLevelup { get { return _isCompleteLevelup; } }

		void Awake()
		{
			InitParts();
		}

		void InitParts()
		{
			if (null == _parts)
			{
				_parts = UI.GetUIChildList<GameObject>(gameObject);
			}
		}

		T GetPart<T>(Parts part) where T : Component
		{
			GameObject go;
			if (_parts.TryGetValue((int)part, out go) && null != go)
			{
				return go.GetComponent<T>();
			}
			return null;
		}

		public void Init()
		{
			InitParts();

			_creatureData = null;
			_acquireExp = 0;
			_loopValue = 1;
			_isPrepareLevelUp = false;
			_isCompleteLevelup = false;

			GameObject effect;
			if (_parts.TryGetValue((int)Parts.LevelUpEffect, out effect) && null != effect)
			{
				effect.SetActive(false);
			}
		}

		/// <summary>
		/// 보여줄 크리처: 내 크리처 데이터, 없으면 전투에 나갔던 크리처의 데이터
		/// </summary>
		public void InitializeCreatureData(CreatureData data, CreatureActivatior creature)
		{
			InitParts();

			if (null == data && null != creature)
			{
				data = creature.GetCreatureGameData().creaturedata;
			}

			_creatureData = data;
			if (null == _creatureData)
			{
				gameObject.SetActive(false);
				return;
			}

			gameObject.SetActive(true);
			_isCompleteLevelup = false;

			UISprite portrait = GetPart<UISprite>(Parts.Portrait);
			if (null != portrait)
			{
				Util.ATLAS.ChangeAtlasWithSprite(portrait, TableCreature.GetIngamePotraitAtlasName(_creatureData.tableIndex), TableCreature.GetInGamePortraitName(_creatureData.tableIndex));
			}

			SetLevelAndExp(_creatureData.level, _creatureData.curLevelExp);
		}

		/// <summary>
		/// 얻은 경험치를 표시하고, 게이지가 한 프레임에 오르는 양을 받아둔다
		/// </summary>
		public void SetAcquireCreatureExp(ref double loopCalcValue, int acquireExp)
		{
			_acquireExp = acquireExp;
			_loopValue = (int)loopCalcValue;
			if (_loopValue <= 0)
			{
				_loopValue = 1;
			}

			UILabel expLabel = GetPart<UILabel>(Parts.AcquireExpLabel);
			if (null != expLabel)
			{
				expLabel.text = "+" + acquireExp;
			}
		}

		/// <summary>
		/// 서버가 알려준 전투 뒤의 레벨과 경험치
		/// </summary>
		public void PrepareLevelUp(creatures.Creature creature, int dungeonNo = -1)
		{
			_targetLevel = creature.level;
			_targetExp = creature.exp;
			_isPrepareLevelUp = true;
			_isCompleteLevelup = false;
		}

		/// <summary>
		/// 게이지를 전투 전 레벨/경험치에서 전투 뒤 레벨/경험치까지 올린다
		/// </summary>
		public IEnumerator RunLevelUpDirection()
		{
			if (null == _creatureData || false == _isPrepareLevelUp)
			{
				_isCompleteLevelup = true;
				yield break;
			}

			int level = _creatureData.level;
			int exp = _creatureData.curLevelExp;

			while (level < _targetLevel || (level == _targetLevel && exp < _targetExp))
			{
				int nextExp = TableCreature.GetExpFromExpTable(_creatureData.tableIndex, level, _creatureData.transcendenceLevel);
				if (nextExp <= 0)
				{
					// 최고 레벨
					break;
				}

				exp += _loopValue;
				if (level < _targetLevel)
				{
					if (exp >= nextExp)
					{
						exp = 0;
						level += 1;
						ShowLevelUpEffect();
					}
				}
				else if (exp > _targetExp)
				{
					exp = _targetExp;
				}

				SetLevelAndExp(level, exp);
				yield return null;
			}

			SetLevelAndExp(_targetLevel, _targetExp);
			_isCompleteLevelup = true;
		}

		void ShowLevelUpEffect()
		{
			GameObject effect;
			if (_parts.TryGetValue((int)Parts.LevelUpEffect, out effect) && null != effect)
			{
				effect.SetActive(true);
			}
		}

		void SetLevelAndExp(int level, int exp)
		{
			UILabel levelLabel = GetPart<UILabel>(Parts.LevelLabel);
			if (null != levelLabel)
			{
				levelLabel.text = level.ToString();
			}

			UISprite gauge = GetPart<UISprite>(Parts.ExpGauge);
			if (null != gauge)
			{
				int nextExp = TableCreature.GetExpFromExpTable(_creatureData.tableIndex, level, _creatureData.transcendenceLevel);
				gauge.fillAmount = (nextExp <= 0) ? 1f : Mathf.Clamp01((float)exp / nextExp);
			}
		}
	}
}
