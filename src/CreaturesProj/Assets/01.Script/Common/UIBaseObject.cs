/*
 * Base for UI groups that open with a fade or a punch scale and can host portrait or sprite slots.
 * Awake runs OnInit unless it has already run, and for the fade style finds or adds the UISprite
 * whose alpha the fade drives. OpenUI activates the object and plays the open style; CloseUI
 * deactivates it and can open another group in its place. The slot setters replace any prefab
 * under a slot's parent and record its component in _slots by slot number.
 */
namespace Creatures
{
	using System.Collections.Generic;
	using UnityEngine;

	public class UIBaseObject : MonoBehaviour
	{
		private void Awake()
		{
			// OnInit sets _isInitialize, so a group whose OnInit already ran is not initialized
			// twice.
			if (_isInitialize == false)
			{
				OnInit();
			}

			if (_openStyle == OPEN_STYLE.FADEIN)
			{
				if (this.gameObject.GetComponent<UISprite>() == null)
				{

					var panel = this.gameObject.GetComponent<UIPanel>();
					// With a UIPanel and no UISprite nothing is added, so _uiSprite stays null and
					// the fade tween runs without changing any alpha.
					if (panel == null)
					{
						_uiSprite = this.gameObject.AddComponent<UISprite>();
					}

				}
				else
				{
					_uiSprite = this.gameObject.GetComponent<UISprite>();
				}
			}
		}

		public virtual void OnInit()
		{
			_isInitialize = true;
		}

		public virtual void RefreshUI()
		{
		}

		public virtual void OpenUI(bool isApplyOpenStyle = true)
		{
			this.gameObject.SetActive(true);

			if (isApplyOpenStyle == true)
			{
				if (_openStyle == OPEN_STYLE.FADEIN)
				{
					FadeIn();
				}
				else if (_openStyle == OPEN_STYLE.PUNCHSCALE)
				{
					PunchScale();
				}
			}
		}

		public virtual void CloseUI(UIBaseObject nextSwitchingUIGroup = null)
		{
			this.gameObject.SetActive(false);

			if (nextSwitchingUIGroup != null)
				nextSwitchingUIGroup.OpenUI();
		}

		public bool IsActive()
		{
			return this.gameObject.activeSelf;
		}

		protected virtual void FadeIn()
		{
			if (_uiSprite != null)
			{
				Color _color = _uiSprite.color;

				_color.a = 0.5f;

				_uiSprite.color = _color;
			}

			// Alpha jumps to 0.5 first, then the tween moves it from 0.5 to 1 over _openTime, 0.25
			// s by default. iTween calls the update and complete handlers below by name, so
			// renaming them stops the fade.
			iTween.ValueTo(this.gameObject, iTween.Hash(
				"name", "uigroupfadein",
				"from", 0.5f,
				"to", 1f,
				"easetype", iTween.EaseType.linear,
				"time", _openTime,
				"onupdate", "OnUpdateUIGroupFadeIn",
				"oncomplete", "OnCompleteUIGroupFadeIn"
				));
		}

		private void OnUpdateUIGroupFadeIn(float alpha)
		{
			if (_uiSprite == null)
				return;

			Color _color = _uiSprite.color;

			_color.a = alpha;

			_uiSprite.color = _color;
		}

		/// <summary>
		/// Pins alpha at exactly 1 when the tween ends.
		/// </summary>
		private void OnCompleteUIGroupFadeIn()
		{
			if (_uiSprite != null)
			{
				Color _color = _uiSprite.color;

				_color.a = 1f;

				_uiSprite.color = _color;
			}
		}

		protected virtual void PunchScale()
		{
			// Punches the scale by 1.5 on each axis for 0.5 seconds.
			iTween.PunchScale(this.gameObject, new Vector3(1.5f, 1.5f, 1.5f), 0.5f);
		}

		public void SetSlotFromSprite(ItemType itemtype, int value, int slotNumber, string atlasName = null)
		{
			MakeSpriteSlot(slotNumber);

			// The slot number is the key in both _slotParents and _slots.
			SlotSprite slot = _slots[slotNumber] as SlotSprite;

			slot.SetSpriteSlot(itemtype, value);
		}

		public void SetPortraitFromTable(int creatureTableIndex, bool isSetCreaturePopupOpen, int creatureLevel, int slotNumber)
		{
			MakePortrait(slotNumber);

			IconPortrait slot = _slots[slotNumber] as IconPortrait;

			slot.SetPortraitFromTableIndex(creatureTableIndex, isSetCreaturePopupOpen, creatureLevel);
		}

		public void SetPortraitFromTableItem(int itemTableIndex, bool isSetItemPopupOpen, int slotNumber)
		{
			MakePortrait(slotNumber, true);

			ItemPortrait slot = _slots[slotNumber] as ItemPortrait;

			slot.SetPortraitFromTableIndex(itemTableIndex, isSetItemPopupOpen);
		}

		private void MakeSpriteSlot(int slotIndex)
		{
			RemoveSlot(slotIndex);

			GameObject obj = ResourceLoader.CreatePrefab("UI/", "SlotSprite.prefab", _slotParents[slotIndex].transform);
			_slots.Add(slotIndex, obj.GetComponent<SlotSprite>());
		}

		private void MakePortrait(int slotIndex, bool isItem = false)
		{
			RemoveSlot(slotIndex);

			if (isItem)
			{
				GameObject obj = ResourceLoader.CreatePrefab("UI/", "ItemPortrait.prefab", _slotParents[slotIndex].transform);
				_slots.Add(slotIndex, obj.GetComponent<ItemPortrait>());
			}
			else
			{
				GameObject obj = ResourceLoader.CreatePrefab("UI/", "Portrait.prefab", _slotParents[slotIndex].transform);
				_slots.Add(slotIndex, obj.GetComponent<IconPortrait>());
			}
		}

		/// <summary>
		/// A slot parent's children are only removed when the slot is registered in _slots.
		/// </summary>
		private void RemoveSlot(int slot)
		{
			if (_slots.ContainsKey(slot))
			{
				_slots.Remove(slot);
				UI.RemoveAllChildObject(_slotParents[slot].gameObject);
			}
		}


		protected UISprite _uiSprite;
		protected bool _isInitialize;
		protected OPEN_STYLE _openStyle = OPEN_STYLE.FADEIN;
		protected float _openTime = 0.25f;

		/// <summary>
		/// Maps each slot number to the parent object for its prefab; each slot setter needs an
		/// entry for the slot number it is given.
		/// </summary>
		protected Dictionary<int, GameObject> _slotParents = new Dictionary<int, GameObject>();
		/// <summary>
		/// Slot components created by the setters, kept sorted by slot number.
		/// </summary>
		protected SortedDictionary<int, SlotBase> _slots = new SortedDictionary<int, SlotBase>();
	}
}
