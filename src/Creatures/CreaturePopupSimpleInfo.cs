/*
 * Fills a creature popup from a CreatureData. It works like the content-view panel but also tints
 * nine background sprites by grade, and it gets level and stat text from shared helpers. It also
 * shows skill descriptions as tooltips opened by clicking the skill titles rather than in labels.
 * OnInitialize must run first. OnSetSimpleInfo, reached through SetSimpleInfo, resets and redraws
 * the popup. EnableSkillInfo then reads the stored data to fill and show the skill panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

namespace Creatures
{
	public class CreaturePopupSimpleInfo : SimpleInfoBase
	{
		/// <summary>
		/// Keys into the base class's composition table; Background uses 0 and the other parts
		/// follow from 1.
		/// </summary>
		public enum Parts
		{
			Background = 0,
			Portrait,
			CostValueLabel,
			LevelValueLabel,
			SkillLevelValueLabel,
			HpValueLabel,
			AttackValueLabel,
			AnimationPortraitParent,
			DefenseValue,
			SkillInfoParent,
			Grade,
			Info_Button,
			DefenceValueLabel,
		}

		/// <summary>
		/// Keys into the skill panel's child dictionaries; there are no description labels because
		/// descriptions go to tooltips.
		/// </summary>
		public enum ChildParts
		{
			ActiveSkillTurn = 1,
			LeaderSkillTitle,
			ActiveSkillTitle,
			LeaderSkillIcon,
		}

		private IconPortrait _portrait;

		private UILabel _costValueLabel;
		private UILabel _levelValueLabel;
		private UILabel _skillLevelValueLabel;
		private UILabel _hpValueLabel;
		private UILabel _attackValueLabel;
		private UILabel _defenseValueLabel;

		private Transform _animationPortraitParent;
		private AnimationPortrait _animationCreature;

		private GameObject _skillInfoParent;

		private UILabel _creatureGrade;
		private UISprite _creatureGradeIcon;
		private UIButton _infoButton;
		private UILabel _defenceValueLabel;
		private UILabel _skillTurnCount;
		private UILabel _leaderSkillTitle;
		private UILabel _activeSkillTitle;
		private UISprite _leaderSkillIcon;

		private CreatureData _creatureData;
		/// <summary>
		/// The nine background sprites collected once in OnInitialize and renamed on every data
		/// change.
		/// </summary>
		private List<UISprite> _backList = new List<UISprite>();
		
		public UILabel levelValueLabel
		{
			get
			{
				return _levelValueLabel;
			}
		}
		
		public CreatureData creatureData
		{
			get
			{
				return _creatureData;
			}
		}
		
		protected override void OnInitialize()
		{
			Transform background = GetPart<Transform>(Parts.Background);
			// Takes entries 0 to 8 of the background's sprite children, so the background needs at
			// least nine; the child list is rebuilt on each pass.
			for (int index = 0; index < 9; index++)
			{
				_backList.Add(UI.GetUIChildList<UISprite>(background.gameObject)[index]);
			}

			Transform createPosition = GetPart<Transform>(Parts.Portrait);
			_portrait = ResourceLoader.CreatePrefab("UI/", "Portrait.prefab", createPosition).GetComponent<IconPortrait>();
			_costValueLabel  = GetPart<UILabel>(Parts.CostValueLabel);
			_levelValueLabel = GetPart<UILabel>(Parts.LevelValueLabel);
			_skillLevelValueLabel = GetPart<UILabel>(Parts.SkillLevelValueLabel);
			_hpValueLabel = GetPart<UILabel>(Parts.HpValueLabel);
			_attackValueLabel = GetPart<UILabel>(Parts.AttackValueLabel);
			_defenseValueLabel = GetPart<UILabel>(Parts.DefenseValue);
			_animationPortraitParent = GetPart<Transform>(Parts.AnimationPortraitParent);
			_skillInfoParent = GetPart<GameObject>(Parts.SkillInfoParent);
			
			// 레어리티
			if (composition.ContainsKey((int)Parts.Grade))
			{
				_creatureGrade = GetPart<UILabel>(Parts.Grade);
				_creatureGradeIcon = UI.GetUIChildList<UISprite>(_creatureGrade.gameObject)[0];
				_creatureGradeIcon.gameObject.SetActive(true);
			}
			
			// 성장형
			if (composition.ContainsKey((int)Parts.Info_Button))
			{
				_infoButton = GetPart<UIButton>(Parts.Info_Button);
			}
			
			// 성체 타입
			if (composition.ContainsKey((int)Parts.DefenceValueLabel))
			{
				_defenceValueLabel = GetPart<UILabel>(Parts.DefenceValueLabel);
			}
			
			Dictionary<int, UILabel> list = UI.GetUIChildList<UILabel>(_skillInfoParent);
			_leaderSkillTitle = list[(int)ChildParts.LeaderSkillTitle];
			_activeSkillTitle = list[(int)ChildParts.ActiveSkillTitle];
			_skillTurnCount = list[(int)ChildParts.ActiveSkillTurn];
			_leaderSkillIcon = UI.GetUIChildList<UISprite>(_skillInfoParent.gameObject)[(int)ChildParts.LeaderSkillIcon];
			_skillInfoParent.gameObject.SetActive(false);
			// Moves the popup and its children onto the parent's layer, so the popup must already
			// have a parent.
			Util.Layer.ChangeLayersRecursively(transform, transform.parent.gameObject.layer);
		}
		
		public void Refresh()
		{
			SetSimpleInfo(_creatureData);
		}
		
		protected override void OnSetSimpleInfo(DataStructBase data)
		{
			// The reset clears _creatureData, but data keeps the reference, so Refresh can pass
			// the field in.
			ResetSimpleInfo();
			
			_creatureData = (CreatureData)data;
			if (_creatureData == null)
				return;
			
			if (null == _portrait)
				return;
			
			for (int index = 0; index < _backList.Count; index++)
			{
				// The grade's number from UI.ToInt is appended after "img_creaturepopup_0"; a
				// value of 2 gives "img_creaturepopup_02" for all nine sprites.
				_backList[index].spriteName = string.Format("img_creaturepopup_0{0}", UI.ToInt(TableCreature.GetGradeType(_creatureData.tableIndex)));
			}
			
			_portrait.SetPortrait(_creatureData);
			
			_costValueLabel.text = TableCreature.GetCost(_creatureData.tableIndex).ToString();
			// Level and stat strings come from shared helpers, called here with both flags false.
			_levelValueLabel.text = Util.GameContents.GetCreatureBaseLevelString(_creatureData, false, false);
			
			_hpValueLabel.text = Util.GameContents.GetCreatureBaseHpString(_creatureData, false, false);
			_attackValueLabel.text = Util.GameContents.GetCreatureBaseAttackString(_creatureData, false, false);
			_defenseValueLabel.text = Util.GameContents.GetCreatureBaseDefenseString(_creatureData, false, false);
			
			if (null != _creatureGrade)
			{
				CreatureGrade grade = TableCreature.GetGradeType(_creatureData.tableIndex);
				// The color tag for the grade comes from GetGradeColor.
				_creatureGrade.text = Util.Text.StringFormat(
					Util.GameContents.GetGradeColor(grade),
					Localization.Get(grade.ToString())
					);
				_creatureGradeIcon.spriteName = Util.GameContents.GetOneSmallStarImgName(TableCreature.GetRarity(_creatureData.tableIndex), _creatureData.transcendenceLevel);
			}

			if (null == _animationCreature)
			{
				// Created on the first creature and reused for later ones.
				_animationCreature = ResourceLoader.CreatePrefab("UI/", "AnimationPortrait.prefab", _animationPortraitParent).GetComponent<AnimationPortrait>();
			}
			_animationCreature.SetPortrait(_creatureData);

			int grownUpType = -1;
			string infoString = string.Empty;
			if (null != _infoButton)
			{
				grownUpType = TableCreature.GetGrownUpType(_creatureData.tableIndex);
				// Cleared on every call so handlers never accumulate; a grown-up type of -1 leaves
				// the button with none.
				_infoButton.onClick.Clear();
				if (grownUpType != -1)
				{
					infoString = TableCratureGrownUp.GetDescription(grownUpType);
					var onClick = new EventDelegate(MonoSingleton<GlobalTooltip>.instance, "OpenTooltipGrownUp");
					onClick.parameters[0].value = infoString;
					EventDelegate.Add(_infoButton.onClick, onClick);
				}
			}

			if (null != _defenceValueLabel)
			{
				// Shows the localized creature type name.
				_defenceValueLabel.text = Localization.Get(TableCreature.GetType(_creatureData.tableIndex).ToString());
			}
		}
		
		public void SetAnimationPortraitCreatureScale(Vector3 scale)
		{
			// Needs the animated portrait, which exists only after data has been set once.
			_animationCreature.SetCreaturePrefabScale(scale);
		}
		
		public void EnableSkillInfo()
		{
			// Uses the stored creature, so data must have been set first.
			int leaderSkillId = TableCreature.GetLeaderSkill(_creatureData.tableIndex);
			int activeSkillId = TableCreature.GetUnitSkill(_creatureData.tableIndex);

			// Both skill titles must carry a UIButton; their handlers are cleared so repeated
			// calls leave at most one tooltip each.
			_leaderSkillTitle.GetComponent<UIButton>().onClick.Clear();
			_activeSkillTitle.GetComponent<UIButton>().onClick.Clear();

			if(0 < leaderSkillId)
			{
				_leaderSkillTitle.text = Util.Text.StringFormat(Localization.Get("LSkill"), " [ffffff]", TableCreatureSkill.GetName(leaderSkillId));

				EventDelegate onClickLeaderSkill = new EventDelegate(MonoSingleton<GlobalTooltip>.instance, "OpenSkillTooltip");
				StringBuilder leaderSkillDesc = new StringBuilder();
				// The leader skill description is filled with value, multiplier and ratio at level
				// 1 with no upgrade.
				leaderSkillDesc.AppendFormat(TableCreatureSkill.GetDescription(leaderSkillId), Util.GameContents.GetSkillValue(leaderSkillId, 1, 0), Util.GameContents.GetSkillMulti(leaderSkillId, 1, 0), Util.GameContents.GetSkillRatio(leaderSkillId, 1, 0));
				
				int duelSkillId = TableCreatureSkill.GetDuelSkillEffNo(leaderSkillId);
				// A linked duel effect adds its own description on a new line, computed the same
				// way.
				if (duelSkillId > 0)
				{
					leaderSkillDesc.Append("\n"); 
					leaderSkillDesc.AppendFormat(TableCreatureSkill.GetDescription(duelSkillId), Util.GameContents.GetSkillValue(duelSkillId, 1, 0), Util.GameContents.GetSkillMulti(duelSkillId, 1, 0), Util.GameContents.GetSkillRatio(duelSkillId, 1, 0));
				}
				
				onClickLeaderSkill.parameters[0].value = leaderSkillDesc.ToString();
				// The tooltip's second parameter gets 40 for both skill tooltips.
				onClickLeaderSkill.parameters[1].value = 40;
				EventDelegate.Add(_leaderSkillTitle.GetComponent<UIButton>().onClick, onClickLeaderSkill);
				_leaderSkillIcon.spriteName = TableCreatureSkill.GetDurationIconName(leaderSkillId);
				_leaderSkillIcon.gameObject.SetActive(true);
			}
			else
			{
				_leaderSkillTitle.text = Localization.Get("LSkillNameNone");
				_leaderSkillIcon.gameObject.SetActive(false);
			}

			if(0 < activeSkillId)
			{
				_activeSkillTitle.text = Util.Text.StringFormat(Localization.Get("ASkill"), " [ffffff]", TableCreatureSkill.GetName(activeSkillId), " Lv", _creatureData.skillLevel.ToString());
				if (_creatureData.skillUpgradeLevel > 0)
					_activeSkillTitle.text += "[ee37e2](+" + _creatureData.skillUpgradeLevel.ToString() + ")";
				
				EventDelegate onClickActiveSkill = new EventDelegate(MonoSingleton<GlobalTooltip>.instance, "OpenSkillTooltip");
				StringBuilder activeSkillDesc = new StringBuilder();
				activeSkillDesc.AppendFormat(TableCreatureSkill.GetDescription(activeSkillId), Util.GameContents.GetSkillValue(activeSkillId, _creatureData.skillLevel, _creatureData.skillUpgradeLevel), Util.GameContents.GetSkillMulti(activeSkillId, _creatureData.skillLevel, _creatureData.skillUpgradeLevel), Util.GameContents.GetSkillRatio(activeSkillId, _creatureData.skillLevel, _creatureData.skillUpgradeLevel));
				
				// A chained skill adds its description on a new line, using the creature's skill
				// level and upgrade level.
				int chainedSkillId = TableCreatureSkill.GetChainedSkillNo(activeSkillId);
				if (chainedSkillId > 0)
				{
					activeSkillDesc.Append("\n"); 
					activeSkillDesc.AppendFormat(TableCreatureSkill.GetDescription(chainedSkillId), Util.GameContents.GetSkillValue(chainedSkillId, _creatureData.skillLevel, _creatureData.skillUpgradeLevel), Util.GameContents.GetSkillMulti(chainedSkillId, _creatureData.skillLevel, _creatureData.skillUpgradeLevel), Util.GameContents.GetSkillRatio(chainedSkillId, _creatureData.skillLevel, _creatureData.skillUpgradeLevel));
				}
				
				onClickActiveSkill.parameters[0].value = activeSkillDesc.ToString();
				onClickActiveSkill.parameters[1].value = 40;
				EventDelegate.Add(_activeSkillTitle.GetComponent<UIButton>().onClick, onClickActiveSkill);

				int energy = TableCreatureSkill.GetMaxEnergy(activeSkillId);
				_skillTurnCount.text = energy.ToString();
			}
			else
			{
				// With no active skill, the title has no click handler because it was cleared
				// above.
				_activeSkillTitle.text = Localization.Get("ASkillNameNone");
				_skillTurnCount.text = "0";
			}

			_skillInfoParent.SetActive(true);
		}

		/// <summary>
		/// Clears data, the value labels and the portrait, and empties the animated portrait but
		/// keeps it; the background sprites, grade label and skill labels are left for the next
		/// call to overwrite.
		/// </summary>
		public void ResetSimpleInfo()
		{
			_creatureData = null;

			_levelValueLabel.text = null;

			_costValueLabel.text = null;
			_skillLevelValueLabel.text = null;

			_hpValueLabel.text = null;
			_attackValueLabel.text = null;
			_defenseValueLabel.text = null;

			_portrait.ResetSlot();

			if (null != _animationCreature)
			{
				_animationCreature.SetPortrait(null);
			}
		}
	}
}
