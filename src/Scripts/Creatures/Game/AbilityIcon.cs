using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 체력 게이지에 붙은 어빌리티 아이콘 상태.
	/// 게이지 프리팹 안의 어빌리티 이름(AbilityType) 자식을 켜고 끈다.
	/// </summary>
	public class AbilityIcon : CreatureBase
	{
		private Dictionary<AbilityType, bool> _iconStates = new Dictionary<AbilityType, bool>();

		public void Initialize()
		{
			_iconStates.Clear();
		}

		public void SetAbilityIconState(AbilityType abilityType, bool isEnable)
		{
			_iconStates[abilityType] = isEnable;
			UpdateIcon(abilityType);
		}

		public void SetAbilityIconState_ALL(bool isEnable)
		{
			List<AbilityType> keys = new List<AbilityType>(_iconStates.Keys);
			for (int i = 0; i < keys.Count; i++)
			{
				_iconStates[keys[i]] = isEnable;
				UpdateIcon(keys[i]);
			}
		}

		private void UpdateIcon(AbilityType abilityType)
		{
			CreatureHealthGauge gauge = GetCreatureHPGauge();
			if (null == gauge || null == gauge.healthGaugeObject)
				return;

			Transform icon = gauge.healthGaugeObject.transform.FindChild(abilityType.ToString());
			if (null != icon)
				icon.gameObject.SetActive(_iconStates[abilityType]);
		}
	}
}
