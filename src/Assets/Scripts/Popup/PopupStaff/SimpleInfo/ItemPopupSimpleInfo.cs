/*
 * Fills an item detail panel with a portrait, grade-coloured backgrounds, current/max level,
 * grade, basic stat, job restriction and an option area. OnInitialize resolves every part once
 * from composition, creating the portrait prefab and collecting five background sprites and three
 * random-option slots. Each SetSimpleInfo or Refresh resets the panel and then either blanks it
 * for null data or fills it from the item and its tables. _itempopupSimpleInfoType picks the
 * option layout: EVOLUTION_RESULT shows the ability name, INFO shows up to three random-option
 * icons with tooltips, and any other value shows the ability name with its description.
 * SetSimpleInfoType must be called before data is set for the chosen layout to apply.
 */
using System.Collections.Generic;
using System.Text;

using UnityEngine;

namespace Creatures
{
	public class ItemPopupSimpleInfo : SimpleInfoBase
	{
		#region Type Define
		/// <summary>
		/// Read on every fill, so changing it has no effect until the next SetSimpleInfo or
		/// Refresh.
		/// </summary>
		public ITEMPOPUP_SIMPLEINFO_TYPE _itempopupSimpleInfoType;
		/// <summary>
		/// Keys into composition. Only Background and Grade are checked for presence; every other
		/// part is fetched unconditionally.
		/// </summary>
		enum Parts
		{
			Background = 0,
			Portrait,
			LevelValueLabel,
			BasicStatLabel,
			Grade,
			JobValueLabel,
			OptionValue,
			WeaponOptionParent,
			NoOption,
		}
		#endregion

		#region Private Fields
		private ItemPortrait _portrait = null;
		/// <summary>
		/// Three parallel lists with one entry per random-option slot: index i in each list refers
		/// to the same slot.
		/// </summary>
		private List<UISprite> _weaponRandOptIconList = new List<UISprite>();
		private List<UILabel> _weaponRandOptGradeLabelList = new List<UILabel>();
		private List<UIButton> _weaponRandOptionButtonList = new List<UIButton>();
		#endregion
		
		#region Parts
		private UILabel _levelTitleLabel = null;
		private UILabel _levelValueLabel = null;
		private UILabel _itemGrade = null;
		private UISprite _itemGradeIcon = null;
		private UILabel _basicStatValueLabel = null;
		private UILabel _basicStatTypeLabel = null;
		private GameObject _Option1Parent = null;

		private UISprite _optionTypeIcon = null;
		private UILabel _optionGradeLabel = null;
		private UILabel _optionValueLabel = null;

		private GameObject _WaponOption2IconParent = null;

		private UILabel _jobNameLabel = null;
		private UIButton _infoButton = null;		//! 아이템 이름 옆 물음표 버튼
		#endregion

		#region Properties
		public UILabel levelValueLabel { get { return _levelValueLabel; } }
		public ItemData itemData { get { return _itemData; } }
		#endregion

		/// <summary>
		/// Item currently shown; null after ResetSimpleInfo or after null data is set.
		/// </summary>
		private ItemData _itemData = null;
		private GameObject _noOptionGObject = null;
		/// <summary>
		/// Background sprites, all given the same grade-based sprite name on each fill.
		/// </summary>
		private List<UISprite> _simpleinfoBgList = new List<UISprite>();
		#region Override Method
		
		protected override void OnInitialize( )
		{
			// When the Background part exists, its first five UISprite children are taken in
			// order.
			if(composition.ContainsKey((int)Parts.Background))
			{
				GameObject nodeObject = GetPart<GameObject>(Parts.Background);
				_simpleinfoBgList.Add(UI.GetUIChildList<UISprite>(nodeObject)[0]);
				_simpleinfoBgList.Add(UI.GetUIChildList<UISprite>(nodeObject)[1]);
				_simpleinfoBgList.Add(UI.GetUIChildList<UISprite>(nodeObject)[2]);
				_simpleinfoBgList.Add(UI.GetUIChildList<UISprite>(nodeObject)[3]);
				_simpleinfoBgList.Add(UI.GetUIChildList<UISprite>(nodeObject)[4]);
			}

			var portraitHolder = GetPart<Transform>(Parts.Portrait);
			// The portrait is instantiated under the Portrait part once, at initialization.
			_portrait = ResourceLoader.CreatePrefab("UI/", "ItemPortrait.prefab", portraitHolder).GetComponent<ItemPortrait>();

			_levelValueLabel = GetPart<UILabel>(Parts.LevelValueLabel);
			_levelTitleLabel = UI.GetUIChildList<UILabel>(_levelValueLabel.gameObject)[0];

			// When Grade is absent, _itemGrade stays null and all grade display is skipped.
			if(composition.ContainsKey((int)Parts.Grade))
			{
				_itemGrade = GetPart<UILabel>(Parts.Grade);
				_itemGradeIcon = UI.GetUIChildList<UISprite>(_itemGrade.gameObject)[0];
				_itemGradeIcon.gameObject.SetActive(true);
			}

			_basicStatValueLabel = GetPart<UILabel>(Parts.BasicStatLabel);
			_basicStatTypeLabel = UI.GetUIChildList<UILabel>(_basicStatValueLabel.gameObject)[0];

			_jobNameLabel = GetPart<UILabel>(Parts.JobValueLabel);

			_Option1Parent = GetPart<GameObject>(Parts.OptionValue);
			_optionTypeIcon = UI.GetUIChildList<UISprite>(_Option1Parent)[0];
			_optionGradeLabel = UI.GetUIChildList<UILabel>(_optionTypeIcon.gameObject)[0];
			// Takes the second UILabel found under the option parent as the value label.
			_optionValueLabel = UI.GetUIChildList<UILabel>(_Option1Parent)[1];
			
			_WaponOption2IconParent = GetPart<GameObject>(Parts.WeaponOptionParent);
			{
				UISprite optSprite = null;
				UIButton optButton = null;
				UILabel optGradeLabel = null;
				optSprite = UI.GetUIChildList<UISprite>(_WaponOption2IconParent)[0];
				optButton = UI.GetUIChildList<UIButton>(_WaponOption2IconParent)[0];
				optGradeLabel = UI.GetUIChildList<UILabel>(optSprite.gameObject)[0];
				_weaponRandOptIconList.Add(optSprite);		_weaponRandOptionButtonList.Add(optButton);		_weaponRandOptGradeLabelList.Add(optGradeLabel);
				optSprite = UI.GetUIChildList<UISprite>(_WaponOption2IconParent)[1];
				optButton = UI.GetUIChildList<UIButton>(_WaponOption2IconParent)[1];
				optGradeLabel = UI.GetUIChildList<UILabel>(optSprite.gameObject)[0];
				_weaponRandOptIconList.Add(optSprite);		_weaponRandOptionButtonList.Add(optButton);		_weaponRandOptGradeLabelList.Add(optGradeLabel);
				optSprite = UI.GetUIChildList<UISprite>(_WaponOption2IconParent)[2];
				optButton = UI.GetUIChildList<UIButton>(_WaponOption2IconParent)[2];
				optGradeLabel = UI.GetUIChildList<UILabel>(optSprite.gameObject)[0];
				_weaponRandOptIconList.Add(optSprite);		_weaponRandOptionButtonList.Add(optButton);		_weaponRandOptGradeLabelList.Add(optGradeLabel);
			}

			// Runs after the portrait prefab is created, so the new portrait also moves to the
			// parent's layer.
			Util.Layer.ChangeLayersRecursively(this.transform, this.transform.parent.gameObject.layer);
			// 아이템 옵션에 'N/A' 표시가 되지 않고 비어있도록 수정
			_noOptionGObject = GetPart<GameObject>(Parts.NoOption);
			// Hidden until a fill finds no option to show.
			_noOptionGObject.SetActive(false);
		}

		/// <summary>
		/// The current item is passed in before ResetSimpleInfo clears the field, so the same item
		/// is redrawn.
		/// </summary>
		public void Refresh()
		{
			SetSimpleInfo(_itemData);
		}

		protected override void OnSetSimpleInfo(DataStructBase data)
		{
			ResetSimpleInfo();

			_itemData = (ItemData)data;

			// Null data blanks the text and hides both option areas; the portrait was already
			// reset.
			if(_itemData == null)
			{
				if(null != _itemGrade)
					_itemGrade.text = string.Empty;

				_levelTitleLabel.enabled = false;

				_basicStatTypeLabel.text = string.Empty;
				_basicStatValueLabel.text = string.Empty;
				
				_jobNameLabel.text = string.Empty;

				_Option1Parent.SetActive(false);
				_WaponOption2IconParent.SetActive(false);

				return;
			}

			// Stops after the reset when the portrait reports State.NONE, leaving the remaining
			// labels as they were.
			if(_portrait.state == ItemPortrait.State.NONE)
			{
				return;
			}

			int nLevel = 0;
			for(int i = 0; i < _simpleinfoBgList.Count; i++)
			{
				// Every background gets the same name built from the grade's int with two digits;
				// a value of 3 gives "img_creaturepopup_03".
				nLevel = UI.ToInt(TableCreatureItem.GetItemGradeType(_itemData.tableIndex));
				_simpleinfoBgList[i].spriteName = string.Format("img_creaturepopup_{0:D2}", nLevel);
			}

			_portrait.SetPortraitFromItemData(_itemData, false, ItemPopupStyle.INFO, ITEMPOPUP_SIMPLEINFO_TYPE.INFO);


			// 아이템 레벨
			int nCurLevel = _itemData.level;
			// For example, level 5 with a table maximum of 20 shows "5/20".
			int nMaxLevel = TableCreatureItem.GetItemMaxLevel(_itemData.tableIndex);
			_levelTitleLabel.enabled = true;
			SetLevelLabel(nCurLevel, nMaxLevel);

			// 등급
			if(null != _itemGrade)
			{
				CreatureItemGrade nGrade = TableCreatureItem.GetItemGradeType(_itemData.tableIndex);
				// Grade name is localized and passed with the grade colour to StringFormat; the
				// star icon comes from the item rarity.
				_itemGrade.text = Util.Text.StringFormat(Util.GameContents.GetGradeColor(nGrade), Localization.Get(nGrade.ToString()));

				_itemGradeIcon.spriteName = Util.GameContents.GetOneSmallStarImgName(TableCreatureItem.GetItemRarity(_itemData.tableIndex), 0);
			}

			// 기본 특성치
			string statTypeKey = Util.GameContents.GetItemAbilityTypeName(_itemData.ItemBasicOptioin.type);
			_basicStatTypeLabel.text = Localization.Get(statTypeKey);
			// Shows the basic option's value for its own type.
			_basicStatValueLabel.text = _itemData.ItemBasicOptioin.GetOpitonValue(_itemData.ItemBasicOptioin.type).ToString();
			_jobNameLabel.text = Localization.Get(TableCreatureItem.GetItemRestrictType(_itemData.tableIndex).ToString());
			// Evolution result shows a single ability panel with only the ability name.
			if(_itempopupSimpleInfoType == ITEMPOPUP_SIMPLEINFO_TYPE.EVOLUTION_RESULT)
			{
				_Option1Parent.SetActive(true);
				_WaponOption2IconParent.SetActive(false);

				if (_itemData.abilityData != null)
				{
					//표시하는 지속능력치 전용 아이콘
					_optionTypeIcon.spriteName = TableAbility.GetDurationIconName(_itemData.abilityData.abilityTableIndex);

					// 영구 능력치
					_optionGradeLabel.text = _itemData.abilityData.gradeType.ToString();
					_optionValueLabel.text = TableAbility.GetName(_itemData.abilityData.abilityTableIndex);

					_noOptionGObject.SetActive(false);
				}
				else
				{
					_Option1Parent.SetActive(false);		// 능력치가 없으면 능력치 Panel 을 숨겨준다.

					_noOptionGObject.SetActive(true);
				}
			}
			else if(_itempopupSimpleInfoType == ITEMPOPUP_SIMPLEINFO_TYPE.INFO)
			{
				_Option1Parent.SetActive(false);
				// The table returns -1 when the item has no random ability. In that case only the
				// no-option object shows and the method returns.
				int nRandomItemAbilityIdx = TableCreatureItem.GetRandomItemAbility(_itemData.tableIndex);
				if(nRandomItemAbilityIdx == -1)	//! 랜덤 능력이 없을 경우
				{
					_WaponOption2IconParent.SetActive(false);

					_noOptionGObject.SetActive(true);
					return;
				}
				
				// 아이템 옵션에 'N/A' 표시가 되지 않도록 수정
				_WaponOption2IconParent.SetActive(true);
				_noOptionGObject.SetActive(false);

				List<int> optionIdList = TableItemAbilityRate.GetCreatureItemOptionList(nRandomItemAbilityIdx);
				// Only the count of optionIdList is used; icons come by order from the table. With
				// 2 options, slot 2 is hidden and disabled.
				for(var i = 0; i < _weaponRandOptIconList.Count; ++i)
				{
					if(i >= optionIdList.Count)	//! 옵션이 없는 칸을 처리
					{
						_weaponRandOptIconList[i].gameObject.SetActive(false);
						_weaponRandOptionButtonList[i].enabled = false;
						_weaponRandOptGradeLabelList[i].enabled = false;
						continue;
					}
					if(i < _weaponRandOptIconList.Count)
					{
						string abilityName = TableItemAbilityRate.GetCreatureItemIconInfoByOrder(nRandomItemAbilityIdx, i);
						// An icon name of "None" hides and disables that slot.
						if(abilityName.Equals("None"))
						{
							_weaponRandOptIconList[i].gameObject.SetActive(false);
							_weaponRandOptionButtonList[i].enabled = false;
							_weaponRandOptGradeLabelList[i].enabled = false;
							continue;
						}
						_weaponRandOptIconList[i].gameObject.SetActive(true);
						_weaponRandOptIconList[i].spriteName = abilityName;
					}

					if(i < _weaponRandOptionButtonList.Count)
					{
						_weaponRandOptionButtonList[i].enabled = true;
						_weaponRandOptionButtonList[i].normalSprite = TableItemAbilityRate.GetCreatureItemIconInfoByOrder(nRandomItemAbilityIdx, i);

						string toolTipString = TableItemAbilityRate.GetCreatureItemOptionToolTipByOrder(nRandomItemAbilityIdx, i);

						// Binds GlobalTooltip's TooltipOpen by name, with the tooltip text as its
						// first parameter. Clearing onClick first stops handlers piling up across
						// refreshes.
						EventDelegate openTooltipDelegate = new EventDelegate(MonoSingleton<GlobalTooltip>.instance, "TooltipOpen");
						openTooltipDelegate.parameters[0].value = toolTipString;
						_weaponRandOptionButtonList[i].onClick.Clear();
						EventDelegate.Add(_weaponRandOptionButtonList[i].onClick, openTooltipDelegate);
					}

					if(i < _weaponRandOptGradeLabelList.Count)
					{
						// GradeType.None hides the slot's grade label.
						GradeType etype = TableItemAbilityRate.GetCreatureItemOptionGradeByOrder(nRandomItemAbilityIdx, i);
						if(etype != GradeType.None)
						{
							_weaponRandOptGradeLabelList[i].enabled = true;
							_weaponRandOptGradeLabelList[i].text = etype.ToString();
						}
						else
						{
							_weaponRandOptGradeLabelList[i].enabled = false;
						}
					}
				}
			}
			else
			{
				// 아이템 : 능력치, 2개
				_Option1Parent.SetActive(true);
				// Other layouts show the ability name and description joined as "Name :
				// description".
				_WaponOption2IconParent.SetActive(false);

				if(_itemData.abilityData != null)
				{
					//표시하는 지속능력치 전용 아이콘
					_optionTypeIcon.spriteName = TableAbility.GetDurationIconName(_itemData.abilityData.abilityTableIndex);


					_optionGradeLabel.text = _itemData.abilityData.gradeType.ToString();

					// 효과 상세 내용 표시
					StringBuilder sb = new StringBuilder();
					sb.Append(TableAbility.GetName(_itemData.abilityData.abilityTableIndex));
					sb.Append(" : ");
					sb.Append(Util.GameContents.GetAbilityDescription(_itemData.abilityData.abilityTableIndex));

					_optionValueLabel.text = sb.ToString();
					_noOptionGObject.SetActive(false);
				}
				else
				{
					_Option1Parent.SetActive(false);		// 능력치가 없으면 능력치 Panel 을 숨겨준다.

					_noOptionGObject.SetActive(true);
				}
			}
		}

		#endregion

		/// <summary>
		/// Writes "current/max" into the level value label.
		/// </summary>
		public void SetLevelLabel(int currentLevel, int maxLevel)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(currentLevel);
			sb.Append("/");
			sb.Append(maxLevel);

			_levelValueLabel.text = sb.ToString();
		}
		
		/// <summary>
		/// Clears the item, level text and portrait slot. The other labels are left for the
		/// following fill to overwrite.
		/// </summary>
		public void ResetSimpleInfo()
		{
			_itemData = null;

			_levelValueLabel.text = null;

			_portrait.ResetSlot();
		}

		public void SetSimpleInfoType(ITEMPOPUP_SIMPLEINFO_TYPE type)
		{
			_itempopupSimpleInfoType = type;
		}
	}
}
