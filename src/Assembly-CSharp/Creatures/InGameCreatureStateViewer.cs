using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 크리처 상태 표시 (EffectUI/ngui_creatureStateViewer_player|enemy 에 붙는다)
	/// : 체력 게이지와 버프 아이콘 (자식 "BuffIcon" 아래 슬롯마다 UISprite 아이콘, UILabel 남은 턴)
	/// </summary>
	public class InGameCreatureStateViewer : MonoBehaviour
	{
		private UIHealthGauge _healthGauge = null;
		private List<GameObject> _buffSlots = new List<GameObject>();
		private bool _isShowBuffIcon = true;

		public UIHealthGauge healthGague
		{
			get
			{
				if (null == _healthGauge)
				{
					_healthGauge = FindComponentInChildren<UIHealthGauge>(gameObject);
					if (null == _healthGauge)
						_healthGauge = gameObject.AddComponent<UIHealthGauge>();
				}

				return _healthGauge;
			}
		}

		private void Awake()
		{
			Transform buffRoot = transform.FindChild("BuffIcon");
			if (null == buffRoot)
				return;

			for (int i = 0; i < buffRoot.childCount; i++)
			{
				_buffSlots.Add(buffRoot.GetChild(i).gameObject);
				buffRoot.GetChild(i).gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// 버프 아이콘 슬롯 설정
		/// </summary>
		public void SetBuffIcon(int slot, int duration, int skillId)
		{
			if (slot < 0 || slot >= _buffSlots.Count)
				return;

			GameObject slotObject = _buffSlots[slot];
			UISprite icon = FindComponentInChildren<UISprite>(slotObject);
			if (null != icon)
				icon.spriteName = TableCreatureSkill.GetDurationIconName(skillId);

			UILabel label = FindComponentInChildren<UILabel>(slotObject);
			if (null != label)
				label.text = duration.ToString();

			slotObject.SetActive(_isShowBuffIcon);
		}

		public void ReleaseBuffIcon(int slot)
		{
			if (slot < 0 || slot >= _buffSlots.Count)
				return;

			_buffSlots[slot].SetActive(false);
		}

		public void SetShowBuffIcon(bool isShow)
		{
			_isShowBuffIcon = isShow;

			Transform buffRoot = transform.FindChild("BuffIcon");
			if (null != buffRoot)
				buffRoot.gameObject.SetActive(isShow);
		}

		private static T FindComponentInChildren<T>(GameObject parent) where T : Component
		{
			T[] components = parent.GetComponentsInChildren<T>(true);
			return components.Length > 0 ? components[0] : null;
		}
	}
}
