/*
 * Slides a skill tooltip panel in and out horizontally with iTween, filling in the skill name,
 * formatted description and level as it opens. A three-value state gates every call: Doing blocks
 * both opening and closing while a slide runs, and the iTween completion callbacks set Open or
 * Close. Opening while already open closes the panel instead, so repeated taps toggle it. During
 * the skill-use tutorial step it also moves, hides or restores the tutorial arrow, depending on
 * whether the shown portrait is the tutorial's target.
 */
using UnityEngine;
using System;
using System.Text;

using static Util;

namespace Creatures
{
	public class CreatureSkillTooltip : MonoBehaviour
	{
		public SkillTooltipState skillTooltipState
		{
			get
			{
				return _skillTooltipState;
			}
			
			set
			{
				_skillTooltipState = value;
			}
		}
		
		private Vector2 _useSkillBtnLocalSize = Vector2.zero;
		private UIButton _useSkillBtn;
		private UILabel _skillToolTipLabel;
		private UILabel _skillNameLabel;
		private UILabel _skillLevel;
		private Vector3 _tutorialSkillPos  = Vector3.zero;
		private SkillTooltipState _skillTooltipState;
		private float _originXPos;
		private float _closeXPos;
		
		private InGamePortrait _curretPortrait;
		private Vector3 _portraitShowPos = Vector3.zero;
		
		private void Awake()
		{
			// Children are matched by a substring of their name. If several children match the
			// same number, the last one wins, and an unmatched slot stays null.
			for(int i=0; i<transform.childCount; ++i)
			{
				if(transform.GetChild(i).name.Contains("01"))
				{
					_useSkillBtn = transform.GetChild(i).GetComponent<UIButton>();
					_useSkillBtnLocalSize = _useSkillBtn.GetComponent<UISprite>().localSize;
				}
				
				if(transform.GetChild(i).name.Contains("02"))
				{
					_skillToolTipLabel = transform.GetChild(i).GetComponent<UILabel>();
				}
				
				if(transform.GetChild(i).name.Contains("03"))
				{
					_skillNameLabel = transform.GetChild(i).GetComponent<UILabel>();
				}
				if(transform.GetChild(i).name.Contains("04"))
				{
					_skillLevel = transform.GetChild(i).GetComponent<UILabel>();
				}
			}
			
			// The starting local x is taken as the closed position, so the panel must sit at its
			// hidden spot when it awakes.
			_closeXPos = transform.localPosition.x;
		}
		
		public void SetEnableState(bool state)
		{
			_useSkillBtn.isEnabled = state;
		}
		
		public void OpenSkillTooltip(int skillId, int skillLevel, int skillUpgradeLevel, EventDelegate.Callback func, EventDelegate.Callback move, InGamePortrait portrait)
		{
			if(_skillTooltipState == SkillTooltipState.Doing)
			{
				return;
			}
			
			// A second open while open stops any tween and closes the panel without showing the
			// new skill.
			if(_skillTooltipState == SkillTooltipState.Open)
			{
				iTween.Stop(gameObject);
				CloseSkillToolTip();
				return;
			}
			
			_skillTooltipState = SkillTooltipState.Doing;
			// The button is cleared first so handlers from an earlier open don't pile up. A click
			// then runs func, then move, then the close.
			_useSkillBtn.onClick.Clear();
			EventDelegate.Add(_useSkillBtn.onClick, func);
			EventDelegate.Add(_useSkillBtn.onClick, move);
			EventDelegate.Add(_useSkillBtn.onClick, CloseSkillToolTip);
			
			// Display Skill Name
			_skillNameLabel.text = TableCreatureSkill.GetName(skillId);
			
			// Display Skill Description
			StringBuilder sb = new StringBuilder();
			// The description is a composite format string. Its {0}, {1} and {2} receive the
			// value, multiplier and ratio for this level.
			sb.AppendFormat(TableCreatureSkill.GetDescription(skillId),
				Util.GameContents.GetSkillValue(skillId, skillLevel, skillUpgradeLevel),
				Util.GameContents.GetSkillMulti(skillId, skillLevel, skillUpgradeLevel),
				Util.GameContents.GetSkillRatio(skillId, skillLevel, skillUpgradeLevel)
			);
			
			// A chained skill is described on a new line using the same level and upgrade level as
			// the main skill.
			int chainedSkillNo = TableCreatureSkill.GetChainedSkillNo(skillId);
			if(chainedSkillNo > 0)
			{
				sb.Append("\n");
				sb.AppendFormat(TableCreatureSkill.GetDescription(chainedSkillNo),
					Util.GameContents.GetSkillValue(chainedSkillNo, skillLevel, skillUpgradeLevel),
					Util.GameContents.GetSkillMulti(chainedSkillNo, skillLevel, skillUpgradeLevel),
					Util.GameContents.GetSkillRatio(chainedSkillNo, skillLevel, skillUpgradeLevel)
				);
			}
			
			_skillToolTipLabel.text = sb.ToString();
			
			// Display Skill Level
			_skillLevel.text = Text.StringFormat( "Lv ", skillLevel.ToString());
			
			// Tapping the panel itself runs only move and close, so it dismisses the tooltip
			// without using the skill.
			GetComponent<UIButton>().onClick.Clear();
			EventDelegate.Add(GetComponent<UIButton>().onClick, move);
			EventDelegate.Add(GetComponent<UIButton>().onClick, CloseSkillToolTip);
			
			Vector3 vec = transform.localPosition;
			// The open position is x = 0 in the parent's local space; y and z are kept.
			vec.x = 0.0f;
			_curretPortrait = portrait;
			 
			// iTween calls the completion method by its string name on this object, so renaming
			// OnCompleteShowSkillTooltip silently breaks the state change to Open.
			iTween.MoveTo(gameObject, iTween.Hash("position", vec, "time", 0.2f, "islocal",true, "oncompletetarget", gameObject, "oncomplete", "OnCompleteShowSkillTooltip"));
			
			if(GameHandler.tutorial.tutorialState == TutorialState.PreprareUseSkill)
			{
				if(GameHandler.tutorial.tutorialArrowAlpha != null && GameHandler.tutorial.tutorialArrowAlpha.isShow)
				{
					if(GameHandler.tutorial.tutorialTargetPortrait == _curretPortrait)
					{
						Vector3 arrowTransform = _useSkillBtn.transform.position;
						// The tween has not moved the panel yet. The arrow x is therefore computed
						// ahead as the open x (0) plus the button's local offset.
						arrowTransform.x = (vec.x + _useSkillBtn.transform.localPosition.x);
						GameHandler.tutorial.MoveTutorialArrow(arrowTransform, 35.0f);
						_portraitShowPos = _curretPortrait.transform.position;
					}
					else
					{
						GameHandler.tutorial.HideTutorialArrow();
						
						Debug.Log("OpenToolTip : B");
					}
				}
			}
		}
		
		public void CloseSkillToolTip()
		{
			if(_skillTooltipState == SkillTooltipState.Doing)
			{
				return;
			}
			_skillTooltipState = SkillTooltipState.Doing;
			
			Vector3 vec = transform.localPosition;
			vec.x = _closeXPos;
			
			iTween.MoveTo(gameObject, iTween.Hash("position", vec, "time", 0.2f, "islocal",true, "oncompletetarget", gameObject, "oncomplete", "OnCompleteCloseSkillToolTip"));
			
			// When the panel closes, the arrow returns to the target portrait. It is shown again
			// if another portrait's tooltip had hidden it, or moved back if it was pointing at the
			// button.
			if(GameHandler.tutorial.tutorialState == TutorialState.PreprareUseSkill)
			{
				if(_curretPortrait != GameHandler.tutorial.tutorialTargetPortrait)
				{
					GameHandler.tutorial.ShowTutorialArrow(GameHandler.tutorial.targetPortraitPos, 0.0f, 0.0f);
				}
				else
				{
					GameHandler.tutorial.MoveTutorialArrow(GameHandler.tutorial.targetPortraitPos, 0.0f);
					_portraitShowPos = Vector3.zero;
				}
			}
		}
		
		public bool IsOpen()
		{
			if(_skillTooltipState == SkillTooltipState.Open)
			{
				return true;
			}
			
			return false;
		}
		
		private void OnCompleteShowSkillTooltip()
		{
			_skillTooltipState = SkillTooltipState.Open;
		}
		
		/// <summary>
		/// Like the show callback, this is reached only through the "oncomplete" string in
		/// CloseSkillToolTip.
		/// </summary>
		private void OnCompleteCloseSkillToolTip()
		{
			_skillTooltipState = SkillTooltipState.Close;
		}
	}
}
