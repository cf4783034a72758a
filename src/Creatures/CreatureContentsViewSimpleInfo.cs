/*
 * Fills a creature detail panel from a CreatureData. OnInitialize looks up the panel's parts once
 * and spawns the portrait prefab. Each SetSimpleInfo call then reaches OnSetSimpleInfo, which
 * clears the panel through ResetSimpleInfo and writes cost, level, stats, grade, growth info and
 * an animated portrait. The skill panel stays hidden until EnableSkillInfo fills it from the data
 * stored by the last OnSetSimpleInfo, and Refresh replays that stored data. OnInitialize must run
 * before any other member, because every later step uses the fields it sets.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

namespace Creatures
{
	public class CreatureContentsViewSimpleInfo : SimpleInfoBase
	{
		/// <summary>
		/// Keys into the base class's composition table, cast to int for lookup, starting at 1.
		/// </summary>
		public enum Parts
		{
			Portrait = 1,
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
		/// Keys into the dictionaries UI.GetUIChildList builds for the skill panel: LeaderSkillIcon
		/// is read from the sprite dictionary, the rest from the label dictionary.
		/// </summary>
		public enum ChildParts
		{
			LeaderSkillDesc = 1,
			ActiveSkillDesc,
			ActiveSkillTurn,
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
		/// <summary>
		/// Null until the first OnSetSimpleInfo with data, then created once and reused for every
		/// later creature.
		/// </summary>
		private AnimationPortrait _animationCreature;

		private GameObject _skillInfoParent;

		/// <summary>
		/// The grade, info button and defence label fields stay null when the panel has no such
		/// part, and each use below checks for null first.
		/// </summary>
		private UILabel _creatureGrade;
		private UISprite _creatureGradeIcon;
		private UIButton _infoButton;
		private UILabel _defenceValueLabel;
		private UILabel _skillTurnCount;
		private UILabel _leaderSkillTitle;
		private UILabel _activeSkillTitle;
		private UILabel _leaderSkillDesc;
		private UILabel _activeSkillDesc;
		private UISprite _leaderSkillIcon;

		private CreatureData _creatureData;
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
			Transform createPosition = GetPart<Transform>(Parts.Portrait);
			// The portrait prefab is instantiated as a child of the Portrait part, so it exists
			// before any data arrives.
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
				// The grade label's first child sprite becomes the star icon and is switched on
				// here; OnSetSimpleInfo only sets its sprite name.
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
			
			// A ChildParts number missing from the skill panel's children makes the dictionary
			// lookup throw, stopping initialization.
			Dictionary<int, UILabel> list = UI.GetUIChildList<UILabel>(_skillInfoParent);
			_leaderSkillTitle = list[(int)ChildParts.LeaderSkillTitle];
			_activeSkillTitle = list[(int)ChildParts.ActiveSkillTitle];
			_leaderSkillDesc = list[(int)ChildParts.LeaderSkillDesc];
			_activeSkillDesc = list[(int)ChildParts.ActiveSkillDesc];
			_skillTurnCount = list[(int)ChildParts.ActiveSkillTurn];
            _leaderSkillIcon = UI.GetUIChildList<UISprite>(_skillInfoParent.gameObject)[(int)ChildParts.LeaderSkillIcon];
			// Hidden here and shown only by EnableSkillInfo.
			_skillInfoParent.gameObject.SetActive(false);
			// Puts this panel and its children, including the spawned portrait, on the parent's
			// layer; the panel must already have a parent.
			Util.Layer.ChangeLayersRecursively(transform, transform.parent.gameObject.layer);
		}

		public void Refresh()
		{
			// Passes the stored data back through SetSimpleInfo to redraw the panel, for example
			// after the creature's values change.
			SetSimpleInfo(_creatureData);
		}
		
		protected override void OnSetSimpleInfo(DataStructBase data)
		{
			// ResetSimpleInfo nulls _creatureData, but the data argument still holds the
			// reference, which is why Refresh can pass the field in.
			ResetSimpleInfo();
			
			// data must be a CreatureData or null; null leaves the panel in its cleared state.
			_creatureData = (CreatureData)data;
			if (_creatureData == null)
				return;
			
			if (null == _portrait)
				return;
			
			_portrait.SetPortraitFromCreatureData(_creatureData, true, CreaturePopupStyle.LAYOUT_INFO);
			_costValueLabel.text = TableCreature.GetCost(_creatureData.tableIndex).ToString();
			int currentLevel = _creatureData.level;
			int currentTransLevel = _creatureData.transcendenceLevel;
			// Transcendence raises the cap: a table max of 30 with transcendence 2 gives 32.
			int maxLevel = TableCreature.GetMaxLevel(_creatureData.tableIndex) + _creatureData.transcendenceLevel;
			SetLevelLabel(currentLevel, currentTransLevel, maxLevel);

			// The color tag is prefixed to each stat only for transcended creatures; the same tag
			// marks transcendence in the level and skill labels.
			_hpValueLabel.text = ((_creatureData.transcendenceLevel > 0) ? "[ee37e2]" : string.Empty) + TableCreature.GetCreatureHP(_creatureData, true, false, true).ToString();
			_attackValueLabel.text = ((_creatureData.transcendenceLevel > 0) ? "[ee37e2]" : string.Empty) + TableCreature.GetCreatureAttack(_creatureData, true, false, true).ToString();
			_defenseValueLabel.text = ((_creatureData.transcendenceLevel > 0) ? "[ee37e2]" : string.Empty) + TableCreature.GetCreatureDef(_creatureData, true, false, true).ToString();

			if (null != _creatureGrade)
			{
				CreatureGrade grade = TableCreature.GetGradeType(_creatureData.tableIndex);
				string gradeColor = string.Empty;

				// Only these four grades get a color tag; any other grade leaves gradeColor empty
				// and the name shows untagged.
				if (grade == CreatureGrade.GradeNormal)
					gradeColor = "[ffd003]";
				else if (grade == CreatureGrade.GradeHero)
					gradeColor = "[22d4ff]";
				else if (grade == CreatureGrade.GradeUnique)
					gradeColor = "[ee37e2]";
				else if (grade == CreatureGrade.GradeLegend)
					gradeColor = "[ea6f10]";

				_creatureGrade.text = Util.Text.StringFormat(gradeColor,
					Localization.Get(TableCreature.GetGradeType(_creatureData.tableIndex).ToString())
					);

                _creatureGradeIcon.spriteName = Util.GameContents.GetOneSmallStarImgName(TableCreature.GetRarity(_creatureData.tableIndex), _creatureData.transcendenceLevel);
			}
			
			if (0 < _creatureData.plusLevel)
			{
				// Bonus is the per-level upgrade amount times plusLevel, floored: 2.5 × 3 = 7.5
				// gives +7, which is added to the stat text as "(+7)" in its own color tag.
				int plusHp = Mathf.FloorToInt(TableCreature.GetUpgradeHp(_creatureData.tableIndex) * _creatureData.plusLevel);
				int plusAtk = Mathf.FloorToInt(TableCreature.GetUpgradeAtk(_creatureData.tableIndex) * _creatureData.plusLevel);
				int plusDef = Mathf.FloorToInt(TableCreature.GetUpgradeDef(_creatureData.tableIndex) * _creatureData.plusLevel);

				_hpValueLabel.text = Util.Text.StringFormat(_hpValueLabel.text, "[b4fe90](+", plusHp.ToString(), ")");
				_attackValueLabel.text = Util.Text.StringFormat(_attackValueLabel.text, "[b4fe90](+", plusAtk.ToString(), ")");
				_defenseValueLabel.text = Util.Text.StringFormat(_defenseValueLabel.text, "[b4fe90](+", plusDef.ToString(), ")");
			}

			if (null == _animationCreature)
			{
				// The loader path and parent match the portrait created in OnInitialize; only the
				// prefab differs.
				_animationCreature = ResourceLoader.CreatePrefab("UI/", "AnimationPortrait.prefab", _animationPortraitParent).GetComponent<AnimationPortrait>();
			}
			_animationCreature.SetPortrait(_creatureData);

			int grownUpType = -1;
			string infoString = string.Empty;
			if (null != _infoButton)
			{
				grownUpType = TableCreature.GetGrownUpType(_creatureData.tableIndex);
				// Handlers are cleared on every call so showing another creature never stacks
				// tooltips; a grown-up type of -1 leaves the button with none.
				_infoButton.onClick.Clear();
				if (grownUpType != -1)
				{
					infoString = TableCratureGrownUp.GetDescription(grownUpType);
					var onClick = new EventDelegate(MonoSingleton<GlobalTooltip>.instance, "OpenTooltipGrownUp");
					// The tooltip method's first parameter receives the growth description.
					onClick.parameters[0].value = infoString;
					EventDelegate.Add(_infoButton.onClick, onClick);
				}
			}

			if (null != _defenceValueLabel)
			{
				// Shows "growth type / stat distribution" for the same grown-up type.
				grownUpType = TableCreature.GetGrownUpType(_creatureData.tableIndex);
				if (grownUpType != -1)
				{
					StringBuilder grownUpInfo = new StringBuilder();
					grownUpInfo.Append(TableCratureGrownUp.GetGrownUpType(grownUpType));
					grownUpInfo.Append(" / ");
					grownUpInfo.Append(TableCratureGrownUp.GetStatDistributionType(grownUpType));
					_defenceValueLabel.text = grownUpInfo.ToString();
				}
			}
		}

		public void SetAnimationPortraitCreatureScale(Vector3 scale)
		{
			// Needs the animated portrait, which exists only after data has been set once.
			_animationCreature.SetCreaturePrefabScale(scale);
		}

		public void EnableSkillInfo()
		{
			// Uses the stored creature, so OnSetSimpleInfo must have been called with data first.
			int leaderSkillId = TableCreature.GetLeaderSkill(_creatureData.tableIndex);
			int activeSkillId = TableCreature.GetUnitSkill(_creatureData.tableIndex);

			if(0 < leaderSkillId)
			{
				_leaderSkillTitle.text = Util.Text.StringFormat(Localization.Get("LSkill"), " [ffffff]", TableCreatureSkill.GetName(leaderSkillId));
                // The description is a format string filled with value, multiplier and ratio,
                // computed for the leader skill at level 1 with no upgrade.
                _leaderSkillDesc.text = string.Format(TableCreatureSkill.GetDescription(leaderSkillId), Util.GameContents.GetSkillValue(leaderSkillId, 1, 0), Util.GameContents.GetSkillMulti(leaderSkillId, 1, 0), Util.GameContents.GetSkillRatio(leaderSkillId, 1, 0));
                _leaderSkillIcon.spriteName = TableCreatureSkill.GetDurationIconName(leaderSkillId);
                _leaderSkillIcon.gameObject.SetActive(true);
			}
			else
			{
				_leaderSkillTitle.text = Localization.Get("LSkillNameNone");
				_leaderSkillDesc.text = Localization.Get("LSkillContentNone");
                _leaderSkillIcon.gameObject.SetActive(false);
			}

			if(0 < activeSkillId)
			{
				_activeSkillTitle.text = Util.Text.StringFormat(Localization.Get("ASkill"), " [ffffff]", TableCreatureSkill.GetName(activeSkillId), " Lv", _creatureData.skillLevel.ToString());
                if (_creatureData.skillUpgradeLevel > 0)
                    _activeSkillTitle.text += "[ee37e2](+" + _creatureData.skillUpgradeLevel.ToString() + ")";
                // Unlike the leader skill, the active skill's numbers use the creature's own skill
                // level and upgrade level.
                _activeSkillDesc.text = string.Format(TableCreatureSkill.GetDescription(activeSkillId), Util.GameContents.GetSkillValue(activeSkillId, _creatureData.skillLevel, _creatureData.skillUpgradeLevel), Util.GameContents.GetSkillMulti(activeSkillId, _creatureData.skillLevel, _creatureData.skillUpgradeLevel), Util.GameContents.GetSkillRatio(activeSkillId, _creatureData.skillLevel, _creatureData.skillUpgradeLevel));
                int energy = TableCreatureSkill.GetMaxEnergy(activeSkillId);
                // The skill's max energy is what the turn label shows.
                _skillTurnCount.text = energy.ToString();
            }
			else
			{
				_activeSkillTitle.text = Localization.Get("ASkillNameNone");
				_activeSkillDesc.text = Localization.Get("LSkillContentNone");
                _skillTurnCount.text = "0";
			}

			_skillInfoParent.SetActive(true);
		}

		public void SetLevelLabel(int currentLevel, int currentTransLevel, int maxLevel)
		{
			StringBuilder levelStr = new StringBuilder();
			// A transcended creature shows its raised cap plus the bonus, e.g. max 32 and
			// transcendence 2 give "32(+2)" with the color tag; otherwise level 15 of 30 gives
			// "15/30".
			if (currentTransLevel > 0)
			{
				levelStr.Append(maxLevel);
				levelStr.Append("[ee37e2](+");
				levelStr.Append(currentTransLevel);
				levelStr.Append(")");
			}
			else
			{
				levelStr.Append(currentLevel + currentTransLevel);
				levelStr.Append("/");
				levelStr.Append(maxLevel);
			}
			_levelValueLabel.text = levelStr.ToString();
		}

		public void ResetSimpleInfo()
		{
			// Grade, growth and skill labels are not cleared here; the next OnSetSimpleInfo or
			// EnableSkillInfo overwrites them.
			_creatureData = null;

			_levelValueLabel.text = null;

			_costValueLabel.text = null;
			_skillLevelValueLabel.text = null;

			_hpValueLabel.text = null;
			_attackValueLabel.text = null;
			_defenseValueLabel.text = null;

			// Needs OnInitialize to have created the portrait.
			_portrait.ResetSlot();

			if (null != _animationCreature)
			{
				// The animated portrait is emptied but kept for reuse rather than destroyed.
				_animationCreature.SetPortrait(null);
			}
		}
	}
}
