using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 크리처 머리 위 체력 게이지.
	/// currentHP 는 게이지에 보이는 체력이며 전투 규칙(게이지 체력)이 읽는다.
	/// 게이지가 0 이 되면 등록된 사망 함수를 부른다.
	/// </summary>
	public class UIHealthGauge : MonoBehaviour
	{
		private float _currentHP = 0.0f;
		private int _maxHP = 1;
		private EventDelegate.Callback _dieFunc = null;
		private UISlider _slider = null;
		private UISprite _gaugeSprite = null;
		private UILabel _hpLabel = null;

		public float currentHP { get { return _currentHP; } }
		public int maxHP { get { return _maxHP; } }

		private void Awake()
		{
			_slider = FindComponentInChildren<UISlider>(gameObject);
			_gaugeSprite = FindComponentInChildren<UISprite>(gameObject);
			_hpLabel = FindComponentInChildren<UILabel>(gameObject);
		}

		public void SetDieFunc(EventDelegate.Callback func)
		{
			_dieFunc = func;
		}

		/// <summary>
		/// 게이지 초기화
		/// </summary>
		public void SetCharacterHealthBar(int hp, int maxHP, ElementalType elementalType, CreatureType creatureType)
		{
			_maxHP = maxHP > 0 ? maxHP : 1;
			_currentHP = Mathf.Clamp(hp, 0, _maxHP);

			if (null != _gaugeSprite)
				_gaugeSprite.color = GetElementalColor(elementalType);

			UpdateGaugeUI();
		}

		/// <summary>
		/// 게이지 체력을 바꾼다. 0 이 되는 순간 사망 함수를 부른다.
		/// </summary>
		public void SetGauge(int hp, CreatureActivatior creature)
		{
			float prevHP = _currentHP;
			_currentHP = Mathf.Clamp(hp, 0, _maxHP);
			UpdateGaugeUI();

			if (prevHP > 0.0f && _currentHP <= 0.0f && null != _dieFunc)
				_dieFunc();
		}

		/// <summary>
		/// 사망 처리된 게이지 (사망 함수는 부르지 않는다)
		/// </summary>
		public void SetHPGaugeToDie()
		{
			_currentHP = 0.0f;
			UpdateGaugeUI();
		}

		public void UpdateCharacterHealthBarMax(int maxHP, CreatureActivatior creature)
		{
			_maxHP = maxHP > 0 ? maxHP : 1;
			if (_currentHP > _maxHP)
				_currentHP = _maxHP;

			UpdateGaugeUI();
		}

		private void UpdateGaugeUI()
		{
			if (null != _slider)
				_slider.value = _currentHP / _maxHP;

			if (null != _hpLabel)
				_hpLabel.text = Mathf.FloorToInt(_currentHP).ToString();
		}

		private Color GetElementalColor(ElementalType elementalType)
		{
			switch (elementalType)
			{
				case ElementalType.Fire:	return new Color(1.0f, 0.35f, 0.2f);
				case ElementalType.Water:	return new Color(0.25f, 0.55f, 1.0f);
				case ElementalType.Forest:	return new Color(0.35f, 0.85f, 0.3f);
				case ElementalType.Light:	return new Color(1.0f, 0.9f, 0.4f);
				case ElementalType.Dark:	return new Color(0.6f, 0.3f, 0.85f);
			}

			return Color.white;
		}

		private static T FindComponentInChildren<T>(GameObject parent) where T : Component
		{
			T[] components = parent.GetComponentsInChildren<T>(true);
			return components.Length > 0 ? components[0] : null;
		}
	}
}
