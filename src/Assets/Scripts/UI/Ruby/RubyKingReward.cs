/*
 * Displays one reward in one of two slots. OnInit hides the sprite on the child at index 0 and
 * registers that child as slot 0, then registers the child at index 1 as slot 1. SetData draws
 * creatures and creature items as portraits in slot 1 and every other item type as a sprite in
 * slot 0. OnInit must run first so that the slots exist.
 */
using System.Collections.Generic;

using UnityEngine;

using creatures;

namespace Creatures
{
	public class RubyKingReward : UIBaseObject
	{
		private enum Construction
		{
			RewardBg = 0,
			Slot_Reward = 1,
		}

		public RubyKingReward() { }

		public override void OnInit()
		{
			if (_isInitialize)
				return;
			
			base.OnInit();

			GameObject goParam = null;

			Dictionary<int, GameObject> uiDic = UI.GetUIChildList<GameObject>(gameObject);

			if (uiDic.TryGetValue((int)Construction.RewardBg, out goParam))
			{
				// 보상 아이콘
				var sprTmp = goParam.GetComponent<UISprite>();
				if (sprTmp != null)
				{
					sprTmp.enabled = false;
				}

				_slotParents.Add(0, goParam);
			}
			
			if (uiDic.TryGetValue((int)Construction.Slot_Reward, out goParam))
			{
				// 보상 포장
				_slotParents.Add(1, goParam);
			}
		}

		public void SetData(creatures.Response.EventReward eventReward)
		{
			// The numeric item_type is cast to ItemType, and any value other than Creature or
			// CreatureItem falls through to the sprite slot.
			switch((ItemType)eventReward.item_type)
			{
				case ItemType.Creature:
				{
					SetPortraitFromTable(eventReward.item_value, true, -1, (int)Construction.Slot_Reward);
					break;
				}
				case ItemType.CreatureItem:
				{
					SetPortraitFromTableItem(eventReward.item_value, true, (int)Construction.Slot_Reward);
					break;
				}
				default:
				{
					// Gold, Ruby, ActionPoint BattlePoint, CreaturePoint 보상.
					SetSlotFromSprite((ItemType)eventReward.item_type, eventReward.item_value   //Item 종류, 값
						, (int)Construction.RewardBg
						);
					break;
				}
			}
		}
	}
}
