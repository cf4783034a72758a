/*
 * Fills a compact item panel with the portrait, grade-coloured name, current/max level, basic
 * stat, and one ability slot whose icon doubles as a tooltip button. OnInitialize resolves the
 * parts once from composition and creates the portrait prefab; the preview arrow and current-value
 * label exist only in some layouts. Each SetSimpleInfo call first runs ResetSimpleInfo, then
 * either hides and blanks everything for null data or fills the panel from the item and its
 * tables.
 */
using UnityEngine;
using System.Text;

namespace Creatures
{
	public class ItemSimpleInfo : SimpleInfoBase
	{
		public enum ItemSimpleType
		{
			Now,
			Select,
		}
		
		private ItemSimpleType _type = ItemSimpleType.Now;
		public ItemSimpleType type
		{
			get { return _type; }
			set { _type = value; }
		}
		#region Type Define
		/// <summary>
		/// Numbering starts at 1. Option1Arrow and CurOption1ValueLabel are optional; every other
		/// part is fetched unconditionally.
		/// </summary>
		enum Parts
		{
			Portrait = 1,
			NameLabel,
			LevelTitleLabel,
			LevelValueLabel,

			Option1TypeLabel,
			Option1ValueLabel,
			
			Option2Icon,
			Option2ValueLabel,
			
			JobLabel,
			
			Option1Arrow,
			CurOption1ValueLabel,
			
			NowItemStateLabel,
		}

		#endregion

		#region Private Fields
		private ItemPortrait _portrait	= null;
		
		private UILabel _nameLabel		= null;
		
		private UILabel _levelTitleLabel	= null;
		private UILabel _levelValueLabel	= null;
		
		private UILabel _option1TypeLabel	= null;
		private UILabel _option1ValueLabel	= null;
		
		private UISprite _option2Icon		= null;
		private UIButton _option2Btn		= null;
		private UILabel _option2GradeLabel	= null;
		private UILabel _option2ValueLabel	= null;
		
		private UILabel _jobLabel			= null;

		// [컨텐츠/데이터] 각성 프리뷰 시 미리보기 정보 추가 표시
		private UISprite _option1Arrow 		= null;
		private UISprite _option2Arrow 		= null;
		private UILabel _curOption1ValueLabel 	= null;
		private UILabel _curOption2ValueLabel 	= null;

		private ItemData _itemData			= null;
		#endregion

		public ItemData itemData
		{
			get { return _itemData; }
		}

		#region Override Method
		
		protected override void OnInitialize( )
		{
			var portraitHolder = GetPart<Transform>(Parts.Portrait);
			_portrait = ResourceLoader.CreatePrefab("UI/", "ItemPortrait.prefab", portraitHolder).GetComponent<ItemPortrait>();
			
			_nameLabel = GetPart<UILabel>(Parts.NameLabel);
			
			_levelTitleLabel = GetPart<UILabel>(Parts.LevelTitleLabel);
			_levelValueLabel = GetPart<UILabel>(Parts.LevelValueLabel);
			
			_option1TypeLabel = GetPart<UILabel>(Parts.Option1TypeLabel);
			_option1ValueLabel = GetPart<UILabel>(Parts.Option1ValueLabel);
			// [컨텐츠/데이터] 각성 프리뷰 시 미리보기 정보 추가 표시
			if (composition.ContainsKey((int)Parts.Option1Arrow))
				_option1Arrow = GetPart<UISprite>(Parts.Option1Arrow);
			// Optional parts stay null when absent, and ResetSimpleInfo checks for null before
			// touching them.
			if (composition.ContainsKey((int)Parts.CurOption1ValueLabel))
				_curOption1ValueLabel = GetPart<UILabel>(Parts.CurOption1ValueLabel);

			_option2Icon = GetPart<UISprite>(Parts.Option2Icon);
			// The same part is read as both a sprite and a button, so the ability icon itself
			// opens the tooltip.
			_option2Btn = GetPart<UIButton>(Parts.Option2Icon);
			// The ability's grade label is the first UILabel under the icon.
			_option2GradeLabel = UI.GetUIChildList<UILabel>(_option2Icon.gameObject)[0];
			_option2ValueLabel = GetPart<UILabel>(Parts.Option2ValueLabel);
			
			_jobLabel = GetPart<UILabel>(Parts.JobLabel);
		}
		
		protected override void OnSetSimpleInfo(DataStructBase data)
		{
			ResetSimpleInfo();

			_itemData = (ItemData)data;

			// Null data hides the portrait, blanks the text and disables the whole ability slot;
			// the job label was already cleared by the reset.
			if(_itemData == null)
			{
				_portrait.gameObject.SetActive(false);
				_nameLabel.text = string.Empty;

				_levelValueLabel.text = string.Empty;

				_option1TypeLabel.text = string.Empty;
				_option1ValueLabel.text = string.Empty;
				
				_levelTitleLabel.enabled = false;
				_option2Icon.enabled = false;
				_option2GradeLabel.enabled = false;
				_option2ValueLabel.enabled = false;
				return;
			}
			
			_portrait.gameObject.SetActive(true);
			// Stops after the reset when the portrait reports State.NONE.
			if(_portrait.state == ItemPortrait.State.NONE)
			{
				return;
			}

			// Icon, Line ... 
			_portrait.SetItemPortrait(_itemData);

			// 이름 + 등급
			_nameLabel.text = Util.GameContents.GetItemGradeColorName(_itemData.tableIndex);

			// 아이템 레벨
			_levelTitleLabel.enabled = true;
			int nCurLevel = _itemData.level;
			int nMaxLevel = TableCreatureItem.GetItemMaxLevel(_itemData.tableIndex);
			// For example, level 3 with a maximum of 10 shows "3/10".
			SetLevelLabel(nCurLevel, nMaxLevel);

			// 기본 특성치
			string statTypeKey = Util.GameContents.GetItemAbilityTypeName(_itemData.ItemBasicOptioin.type);
			_option1TypeLabel.text = Localization.Get(statTypeKey);
			_option1ValueLabel.text = _itemData.ItemBasicOptioin.GetOpitonValue(_itemData.ItemBasicOptioin.type).ToString();

			// With an ability, all four slot widgets are enabled. The icon and button share the
			// ability's duration icon, and the tooltip joins the ability name, " : " and its
			// description.
			if(_itemData.abilityData != null)
			{
				// 능력치
				_option2Icon.enabled = true;
				_option2Btn.enabled = true;
				_option2GradeLabel.enabled = true;
				_option2ValueLabel.enabled = true;

				_option2Icon.spriteName = TableAbility.GetDurationIconName(_itemData.abilityData.abilityTableIndex);
				_option2Btn.normalSprite = TableAbility.GetDurationIconName(_itemData.abilityData.abilityTableIndex);
				// Cleared before adding the handler, so repeated fills keep only one tooltip
				// handler.
				_option2Btn.onClick.Clear();

				EventDelegate etDg = new EventDelegate(MonoSingleton<GlobalTooltip>.instance, "TooltipOpen");
				string tooltipText = Util.GameContents.GetAbilityDescription(_itemData.abilityData.abilityTableIndex);
				tooltipText = Util.Text.StringFormat(TableAbility.GetName(_itemData.abilityData.abilityTableIndex), " : ", tooltipText);
				etDg.parameters[0].value = tooltipText;
				EventDelegate.Add(_option2Btn.onClick, etDg);
				
				_option2GradeLabel.text = _itemData.abilityData.gradeType.ToString();
				_option2ValueLabel.text = TableAbility.GetName(_itemData.abilityData.abilityTableIndex);
			}
			else
			{
				// Without an ability, the icon, button, grade label and value label are all
				// disabled.
				_option2Icon.enabled = false;
				_option2Btn.enabled = false;
				_option2GradeLabel.enabled = false;
				_option2ValueLabel.enabled = false;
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
		/// Clears the item and most text and hides the preview arrows. The option1 type label keeps
		/// its text until the next fill sets it.
		/// </summary>
		public void ResetSimpleInfo()
		{
			_itemData = null;
			
			_nameLabel.text			= null;

			_levelValueLabel.text		= null;

			_option1ValueLabel.text	= null;
			_option2ValueLabel.text	= null;

			_jobLabel.text			= null;

			// [컨텐츠/데이터] 각성 프리뷰 시 미리보기 정보 추가 표시
			if (_option1Arrow != null)
				_option1Arrow.gameObject.SetActive(false);
			if (_option2Arrow != null)
				_option2Arrow.gameObject.SetActive(false);
			if (_curOption1ValueLabel != null)
				_curOption1ValueLabel.text = null;
			if (_curOption2ValueLabel != null)
				_curOption2ValueLabel.text = null;

			_portrait.ResetSlot();
		}
	}
}
