/*
 * Fills a popup panel describing one creature item, given only its table index. OnInit runs first
 * and binds every widget by its fixed child position. SetData then builds a preview ItemData and
 * pushes onto those widgets the grade-based backgrounds, name and type, rarity stars,
 * illustration, portrait, base option and up to three random-ability slots. The three slot lists
 * are parallel and share one index per slot, and later SetData calls reuse the same widgets.
 */
using System.Collections.Generic;

using UnityEngine;

using Creatures;

namespace Creatures
{
	internal class SelectTicketItemInfo : UIBaseObject
	{
		/// <summary>
		/// SetData reads keys 0 through 7, so the background parent must yield at least eight
		/// sprite children.
		/// </summary>
		Dictionary<int, UISprite>			_dicBgSprite = new Dictionary<int, UISprite>();
		UILabel 							_labelItemName;
		UILabel 							_labelItemType;
		UISprite 							_sprItemTypeIcon;
		/// <summary>
		/// Star objects. SetData walks them in enumeration order and activates only the one at
		/// position rarity minus one.
		/// </summary>
		Dictionary<int, GameObject>			_rarityStartList = new Dictionary<int,GameObject>();
		UISprite 							_sprIllust;
		ItemPortrait						_portrait;
		UILabel 							_labelLevel;
		UILabel 							_labelBaseOption;
		UILabel 							_labelBaseOptionValue;
		UILabel 							_labelGrade;
		UILabel 							_labelClassName;

		/// <summary>
		/// The icon, grade-label and button lists are filled in step by OnInit, three entries each,
		/// and entry i of every list belongs to the same ability slot.
		/// </summary>
		private List<UISprite> _itemOptIconList = new List<UISprite>();
		private List<UILabel> _itemGradeLabelList = new List<UILabel>();
		private List<UIButton> _itemButtonList = new List<UIButton>();
		GameObject							_abilityInfoParentGObj;
		
		public override void OnInit ()
		{
			// Every binding below depends on the child order under this object. Index 11 is not
			// read, and reordering children would bind the wrong widgets.
			Dictionary<int, GameObject> childList = UI.GetUIChildList<GameObject>(this.gameObject);
			
			GameObject bgParent = childList[0];
			_dicBgSprite = UI.GetUIChildList<UISprite>(bgParent);
			_labelItemName = childList[1].GetComponent<UILabel>();
			_labelItemType = childList[2].GetComponent<UILabel>();
			_sprItemTypeIcon = childList[3].GetComponent<UISprite>();
			GameObject rarityParent = childList[4];
			_rarityStartList = UI.GetUIChildList<GameObject>(rarityParent);
			_sprIllust = childList[5].GetComponent<UISprite>();
			
			Transform option = childList[6].transform;
			// The portrait is instantiated from a prefab as a child of the option slot rather than
			// found among existing children.
			_portrait = ResourceLoader.CreatePrefab("UI/", "ItemPortrait.prefab", option).GetComponent<ItemPortrait>();
			
			_labelLevel = childList[7].GetComponent<UILabel>();
			_labelBaseOption = childList[8].GetComponent<UILabel>();
			_labelBaseOptionValue = childList[9].GetComponent<UILabel>();
			_labelGrade = childList[10].GetComponent<UILabel>();
			_labelClassName = childList[12].GetComponent<UILabel>();

			UISprite optIconSprite = null;
			UIButton optButton = null;
			UILabel optGradeLabel = null;

			_abilityInfoParentGObj = childList[13];
			// Slot 0 takes the icon sprite and button at position 0 under the ability parent. Its
			// grade label is the first UILabel under that icon; slots 1 and 2 repeat this with
			// positions 1 and 2.
			optIconSprite = UI.GetUIChildList<UISprite>(_abilityInfoParentGObj)[0];
			optButton = UI.GetUIChildList<UIButton>(_abilityInfoParentGObj)[0];
			optGradeLabel = UI.GetUIChildList<UILabel>(optIconSprite.gameObject)[0];
			_itemOptIconList.Add(optIconSprite);
			_itemGradeLabelList.Add(optGradeLabel);
			_itemButtonList.Add(optButton);
			
			optIconSprite = UI.GetUIChildList<UISprite>(_abilityInfoParentGObj)[1];
			optButton = UI.GetUIChildList<UIButton>(_abilityInfoParentGObj)[1];
			optGradeLabel = UI.GetUIChildList<UILabel>(optIconSprite.gameObject)[0];
			_itemOptIconList.Add(optIconSprite);
			_itemGradeLabelList.Add(optGradeLabel);
			_itemButtonList.Add(optButton);
			
			optIconSprite = UI.GetUIChildList<UISprite>(_abilityInfoParentGObj)[2];
			optButton = UI.GetUIChildList<UIButton>(_abilityInfoParentGObj)[2];
			optGradeLabel = UI.GetUIChildList<UILabel>(optIconSprite.gameObject)[0];
			_itemOptIconList.Add(optIconSprite);
			_itemGradeLabelList.Add(optGradeLabel);
			_itemButtonList.Add(optButton);
			
			// The base initialisation runs only after all widget references are bound.
			base.OnInit();
		}
		
		public void SetData(int tableIndex)
		{
			// Clears the portrait before it is filled again from the new item data.
			_portrait.ResetSlot();
			
			// Builds a throwaway ItemData from the table index with every other argument fixed, so
			// the panel never depends on an existing inventory item.
			ItemData insItemData = new ItemData(-1, tableIndex, 1, 0, -1, 0, 0, false);
			
			//========================================================================================================
			
			_dicBgSprite[0].spriteName			= string.Format("img_contents_border_{0:D2}", UI.ToInt(TableCreatureItem.GetItemGradeType(tableIndex)));
			// All eight backgrounds use the grade as a two-digit number. A grade converting to 3
			// gives "img_creaturepopup_bg_03"; entries 2–3 and 4–6 share the same name.
			_dicBgSprite[1].spriteName			= string.Format("img_creaturepopup_bg_{0:D2}", UI.ToInt(TableCreatureItem.GetItemGradeType(tableIndex)));
			_dicBgSprite[2].spriteName			= string.Format("img_creaturepopup_pattern_{0:D2}", UI.ToInt(TableCreatureItem.GetItemGradeType(tableIndex)));
			_dicBgSprite[3].spriteName			= string.Format("img_creaturepopup_pattern_{0:D2}", UI.ToInt(TableCreatureItem.GetItemGradeType(tableIndex)));
			_dicBgSprite[4].spriteName			= string.Format("img_creaturepopup_{0:D2}", UI.ToInt(TableCreatureItem.GetItemGradeType(tableIndex)));
			_dicBgSprite[5].spriteName			= string.Format("img_creaturepopup_{0:D2}", UI.ToInt(TableCreatureItem.GetItemGradeType(tableIndex)));
			_dicBgSprite[6].spriteName			= string.Format("img_creaturepopup_{0:D2}", UI.ToInt(TableCreatureItem.GetItemGradeType(tableIndex)));
			_dicBgSprite[7].spriteName			= string.Format("img_illust_bg_{0:D2}", UI.ToInt(TableCreatureItem.GetItemGradeType(tableIndex)));
			
			_labelItemName.text = TableCreatureItem.GetName(tableIndex);
			_labelItemType.text = Localization.Get(TableCreatureItem.GetItemType(tableIndex).ToString());
			_sprItemTypeIcon.spriteName = Util.GameContents.GetCreatureItemTypeSpriteName(tableIndex);
			
			int rarity = TableCreatureItem.GetItemRarity(tableIndex);
			int rarityIndex = 0;
			Dictionary<int, GameObject>.Enumerator rarityEnumItr = _rarityStartList.GetEnumerator();
			while(rarityEnumItr.MoveNext())
			{
				// With rarity 3, only the third entry enumerated is shown. A rarity of 0, or one
				// above the star count, hides them all.
				if(rarity == rarityIndex + 1)
				{
					rarityEnumItr.Current.Value.SetActive(true);
					Util.GameContents.GetOneStarImgName(rarityEnumItr.Current.Value.transform);
				}
				else
					rarityEnumItr.Current.Value.SetActive(false);
				rarityIndex++;
			}
			
			string atlasFileName = TableCreatureItem.GetItemIllustAtlasName(tableIndex);
			string illustFileName = TableCreatureItem.GetIllustName(tableIndex);
			// The illustration may live in any atlas, so both the atlas and the sprite are swapped
			// together.
			Util.ATLAS.ChangeAtlasWithSprite(_sprIllust, atlasFileName, illustFileName);
			_portrait.SetPortraitFromItemData(insItemData, false, ItemPopupStyle.INFO, ITEMPOPUP_SIMPLEINFO_TYPE.INFO);
			// The level is fixed at 1 to match the preview item built above.
			_labelLevel.text = "1";
			_labelBaseOption.text = Util.GameContents.GetItemAbilityTypeName(insItemData.ItemBasicOptioin.type);
			_labelBaseOptionValue.text = insItemData.ItemBasicOptioin.GetOpitonValue(insItemData.ItemBasicOptioin.type).ToString();
			CreatureItemGrade itemGrade = TableCreatureItem.GetItemGradeType(insItemData.tableIndex);
			// The grade name is localised and wrapped in that grade's colour.
			_labelGrade.text = Util.Text.StringFormat( Util.GameContents.GetGradeColor(itemGrade), Localization.Get(itemGrade.ToString()));
			_labelClassName.text = Localization.Get(TableCreatureItem.GetItemRestrictType(insItemData.tableIndex).ToString());
			
			
			//========================================================================================================
			
			int intAbilityNum = TableCreatureItem.GetRandomItemAbility(insItemData.tableIndex);
			// A value of -1 means the item has no random ability. The whole ability block is
			// hidden and the method returns, leaving the slot widgets as they were.
			if(intAbilityNum == -1)
			{
				_abilityInfoParentGObj.SetActive(false);
				return;
			}
			
			_abilityInfoParentGObj.SetActive(true);

			// The length of this list decides how many slots can show. With two entries, slot 2 is
			// hidden by the check below.
			List<int> abilityProbTable = TableItemAbilityRate.GetCreatureItemOptionList(intAbilityNum);

			for (int loop = 0; loop < _itemOptIconList.Count; ++loop)
			{
				// Slots beyond the table's entries are hidden, and their button and grade label
				// are disabled.
				if (loop >= abilityProbTable.Count)
				{
					_itemOptIconList[loop].gameObject.SetActive(false);
					_itemButtonList[loop].enabled = false;
					_itemGradeLabelList[loop].enabled = false;
					continue;
				}

				string normalSpriteName = null;
				if (loop < (_itemOptIconList.Count))
				{
					normalSpriteName = TableItemAbilityRate.GetCreatureItemIconInfoByOrder(intAbilityNum, loop);
					// An icon named "None" hides the slot just like a missing entry, and skips the
					// tooltip and grade setup.
					if (normalSpriteName.Equals("None"))
					{
						_itemOptIconList[loop].gameObject.SetActive(false);
						_itemButtonList[loop].enabled = false;
						_itemGradeLabelList[loop].enabled = false;
						continue;
					}
					else
					{
						_itemOptIconList[loop].gameObject.SetActive(true);
						_itemOptIconList[loop].spriteName = normalSpriteName;
					}
				}
				if (loop < (_itemOptIconList.Count))
				{
					_itemButtonList[loop].enabled = true;
					_itemButtonList[loop].normalSprite = TableItemAbilityRate.GetCreatureItemIconInfoByOrder(intAbilityNum, loop);
					string tooltip = TableItemAbilityRate.GetCreatureItemOptionToolTipByOrder(intAbilityNum, loop);
					// Each click opens the global tooltip with this slot's text, passed as the
					// delegate's first parameter.
					EventDelegate tempEventDelegate = new EventDelegate(GlobalTooltip.instance, "TooltipOpen");
					tempEventDelegate.parameters[0].value = tooltip;
					// The old handler is removed first, so repeated SetData calls leave one
					// tooltip handler per button instead of stacking them.
					_itemButtonList[loop].onClick.Clear();
					EventDelegate.Add(_itemButtonList[loop].onClick, tempEventDelegate);
				
				}
				if (loop < (_itemGradeLabelList.Count))
				{
					GradeType gradeType = TableItemAbilityRate.GetCreatureItemOptionGradeByOrder(intAbilityNum, loop);
					// The label shows the enum name of the grade and is disabled when the slot has
					// no grade.
					if (gradeType != GradeType.None)
					{
						_itemGradeLabelList[loop].enabled = true;
						_itemGradeLabelList[loop].text = gradeType.ToString();
					}
					else
					{
						_itemGradeLabelList[loop].enabled = false;
					}
				}
			}
		}
	}
}
