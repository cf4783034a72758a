/*
 * Pools the combo-count popups. Each pooled entry is one prefab instance that holds three variant
 * children, and each variant keeps its own object, sound source, DamageFontCombo and count label
 * in slots 0 to 2. CreateCachingObject builds these entries under _parent with every variant
 * hidden. GetUnUseObjectIndex treats an entry as free only while all three variants are inactive,
 * and grows the pool when none is free. OnInitialize records the label font size of the first
 * entry, and callers can combine it with the 30 step and the 210 cap.
 */
using UnityEngine;
namespace Creatures
{
	public class CachingObjectPoolComboFont : CachingObjectPool<AnimFontComboObject>
	{
		private int _comboCountBaseSize;

		private int _comboCountAddFontSize = 30;

		private int _comboCountMaxFontSize = 210;

		public int comboCountBaseSize
		{
			get
			{
				return _comboCountBaseSize;
			}
		}

		public int comboCountAddFontSize
		{
			get
			{
				return _comboCountAddFontSize;
			}
		}

		public int comboCountMaxFontSize
		{
			get
			{
				return _comboCountMaxFontSize;
			}
		}

		protected override void OnInitialize()
		{
			if (base.cachingObjects.Count > 0)
			{
				// The base size is read from the first label of entry 0 only when the pool already
				// holds entries; otherwise it stays 0.
				_comboCountBaseSize = base.cachingObjects[0]._comboCountLabel[0].fontSize;
			}
		}

		public override AnimFontComboObject CreateCachingObject()
		{
			AnimFontComboObject animFontComboObject = new AnimFontComboObject();
			GameObject gameObject = ResourceLoader.CreatePrefab("EffectNGUI/Common/", "ui_damage_font_combo_new");
			gameObject.transform.parent = _parent;
			// A variant child that is not found leaves its slot unassigned, and the setup block
			// below is skipped for it.
			Transform transform = gameObject.transform.FindChild("ui_damage_font_combo_01");
			if (transform != null)
			{
				animFontComboObject._gObject[0] = transform.gameObject;
			}
			if (animFontComboObject._gObject[0] != null)
			{
				// Variants start hidden so that GetUnUseObjectIndex counts a new entry as free.
				animFontComboObject._gObject[0].SetActive(false);
				animFontComboObject._soundSource[0] = animFontComboObject._gObject[0].GetComponent<SoundSource>();
				Transform transform2 = animFontComboObject._gObject[0].transform.FindChild("ui_damage_font_combo_count");
				if (transform2 != null)
				{
					// DamageFontCombo is attached to the count node at runtime. When its timer
					// ends it deactivates this node's parent, which is the variant object, and
					// that is how a slot becomes free again.
					animFontComboObject._damageFontCombo[0] = transform2.gameObject.AddComponent<DamageFontCombo>();
					// This is the same txt_combo_count label that DamageFontCombo.SetComoCountData
					// looks up for itself.
					animFontComboObject._comboCountLabel[0] = transform2.FindChild("txt_combo_count").GetComponent<UILabel>();
				}
			}
			transform = gameObject.transform.FindChild("ui_damage_font_combo_02");
			if (transform != null)
			{
				animFontComboObject._gObject[1] = transform.gameObject;
			}
			if (animFontComboObject._gObject[1] != null)
			{
				animFontComboObject._gObject[1].SetActive(false);
				animFontComboObject._soundSource[1] = animFontComboObject._gObject[1].GetComponent<SoundSource>();
				Transform transform3 = animFontComboObject._gObject[1].transform.FindChild("ui_damage_font_combo_count");
				if (transform3 != null)
				{
					animFontComboObject._damageFontCombo[1] = transform3.gameObject.AddComponent<DamageFontCombo>();
					animFontComboObject._comboCountLabel[1] = transform3.FindChild("txt_combo_count").GetComponent<UILabel>();
				}
			}
			transform = gameObject.transform.FindChild("ui_damage_font_combo_03");
			if (transform != null)
			{
				animFontComboObject._gObject[2] = transform.gameObject;
			}
			if (animFontComboObject._gObject[2] != null)
			{
				animFontComboObject._gObject[2].SetActive(false);
				animFontComboObject._soundSource[2] = animFontComboObject._gObject[2].GetComponent<SoundSource>();
				Transform transform4 = animFontComboObject._gObject[2].transform.FindChild("ui_damage_font_combo_count");
				if (transform4 != null)
				{
					animFontComboObject._damageFontCombo[2] = transform4.gameObject.AddComponent<DamageFontCombo>();
					animFontComboObject._comboCountLabel[2] = transform4.FindChild("txt_combo_count").GetComponent<UILabel>();
				}
			}
			return animFontComboObject;
		}

		public override int GetUnUseObjectIndex()
		{
			int result = -1;
			int num = 0;
			for (int i = 0; i < base.cachingObjects.Count; i++)
			{
				num = 0;
				// The count of inactive variants must reach 3 before the entry can be reused, so
				// one visible variant keeps the whole entry busy.
				for (int j = 0; j < 3; j++)
				{
					if (!base.cachingObjects[i]._gObject[j].activeSelf)
					{
						num++;
					}
				}
				if (num == 3)
				{
					result = i;
					break;
				}
			}
			// When nothing is free, a new entry is appended and its index is returned. For
			// example, with 4 busy entries the new one gets index 4 and a warning is logged.
			if (result == -1)
			{
				AnimFontComboObject item = CreateCachingObject();
				base.cachingObjects.Add(item);
				result = base.cachingObjects.Count - 1;
				Debug.LogWarning("CachingObjectPoolFont.cs> Create New AnimFontComboObject");
			}
			return result;
		}
	}
}
