/*
 * Shows floating combat text (damage numbers, heals, skill-charge values, warnings,
 * expected-combat previews and combo counts) under NGUI font roots found in the scene. Initialize
 * must run before any other call: it finds the two roots, builds the offset lists, fills three
 * object pools and creates the hidden combo background. Pooled fonts are taken with
 * GetUnUseObjectIndex, then positioned, given data, activated and started, while one-off texts are
 * new prefab instances parented to the damage root. Combo counts and multi-hit skill damage are
 * spread over time by coroutines. The combo background is scaled and faded by iTween value tweens
 * that call back into this component by method name.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Creatures
{
	public class DamageFontHandler : MonoBehaviour
	{
		/// <summary>
		/// Parent of the pooled damage and combo fonts, the combo background and every one-off
		/// text; PauseAllDamageFont and ResumeAllDamageFont walk its direct children. Set in
		/// Initialize and cleared in OnDestroy.
		/// </summary>
		private          Transform                _fontRootDamage          = null;
		/// <summary>
		/// Parent used only by the expect-combat font pool.
		/// </summary>
		private          Transform                _fontRootExpectCombo     = null;

		/// <summary>
		/// Subtracted from Y to drop heal and skill-charge texts below the given position.
		/// </summary>
		public          float                     _baseDamagePosGap        = 20.0f;   // 기본 데미지 폰트 간격.
		public          float                     _showAttackDamageDelay   = 0.25f;   // 일반공격시 데미지 보이는 시간.
		public          float                     _showPierceDamageGapY    = 10.0f;

		/// <summary>
		/// Play time passed to heal and skill-charge texts.
		/// </summary>
		public          float                     _baseDamageFontEffectTime = 0.75f;  // 기본 데미지 폰트 보이는 시간
		/// <summary>
		/// True from the moment the combo background is shown until a hide starts; it turns false
		/// at the start of the fade, while the object is still visible.
		/// </summary>
		private          bool                     _isEnableComboDirectionBG = false;
		/// <summary>
		/// Combo font size, reset to the pool's base size at the start of each combo sequence and
		/// grown as the combo colour changes.
		/// </summary>
		private          int                      _enlargeFontSize = 0;
		/// <summary>
		/// Created once in Initialize; if creation fails, the transform and panel fields below stay
		/// null.
		/// </summary>
		private          GameObject               _comboDirectionBg;
		private          Transform                _comboDirectionBgTransform;
		private          UIPanel                  _comboDirectionBgUIPanel;

		public readonly string                    _healFontColorString     = "[d3fd00]";
		public readonly string                    _skillChargedValueFontColorString = "[00ffba]";

		public          float                     _criticalFontRate        = 1.5f;

		//! EXPECT COMBAT. 
		private readonly int                       _MAXCOUNT_EXPECTCOMBAT_DAMAGE = 8;
		/// <summary>
		/// Holds _MAXCOUNT_EXPECTCOMBAT_DAMAGE (8) entries under _fontRootExpectCombo.
		/// </summary>
		private          CachingObjectPoolExpectCombatFont _cachingObjectPoolExpectCombatFont = new CachingObjectPoolExpectCombatFont();
		//! COMBO.
		private readonly int                      _MAXCOUNT_ANIMFONT_COMBO = 7;
		/// <summary>
		/// Each combo entry holds parallel arrays of objects, sounds and fonts;
		/// ShowComboCountCoroutine picks slot 0, 1 or 2 by combo number.
		/// </summary>
		private          CachingObjectPoolComboFont  _cachingObjectPoolCombo  = new CachingObjectPoolComboFont();
		//! 데미지 폰트.
		private readonly int                      _MAXCOUNT_ANIMFONT_DAMAGE = 30;
		/// <summary>
		/// Shared by attack, counter and skill damage; 30 entries under _fontRootDamage.
		/// </summary>
		private          CachingObjectPoolDamageFont _cachingObjectPoolDamageFont = new CachingObjectPoolDamageFont();


		/// <summary>
		/// Filled by Initialize with -10, 0, 10, 20 and 30, identical to the Y list. Both lists are
		/// read with the same random index, so a multi-hit font is shifted by the same amount on X
		/// and Y.
		/// </summary>
		private          List<int>                _fontXPosList            = new List<int>();
		private          List<int>                _fontYPosList            = new List<int>();

		public bool isEnableComboDirectionBG
		{
			get
			{
				return _isEnableComboDirectionBG;
			}
		}

		public Transform comboDirectionBgTransform
		{
			get
			{
				return _comboDirectionBgTransform;
			}
		}

		public float baseDamagePosGap
		{
			get
			{
				return _baseDamagePosGap;
			}
		}

		public float baseDamageFontEffectTime
		{
			get
			{
				return _baseDamageFontEffectTime;
			}
		}

		public Transform fontRootDamage
		{
			get
			{
				return _fontRootDamage;
			}
		}

		#region MonoBehaviour
		/// <summary>
		/// Only drops the root references; pooled objects and the combo background are not
		/// destroyed here.
		/// </summary>
		private void OnDestroy()
		{
			_fontRootDamage = null;
			_fontRootExpectCombo = null;
		}
		#endregion

		//! 초기화. 
		public void Initialize()
		{
			// Each lookup needs the named object to exist. A missing one throws a null reference
			// here, before any pool is built.
			_fontRootDamage      = GameObject.Find("UI Root").transform.FindChild("NguiPrefabRoot").FindChild("FontRootDamage");
			_fontRootExpectCombo = GameObject.Find("UI Root").transform.FindChild("NguiPrefabRoot").FindChild("FontRootExpectCombo");

			// Steps i = -10, 0, 10, 20, 30, giving five entries per list.
			for(int i=-10; i<40; i+=10)
			{
				_fontXPosList.Add(i);
				_fontYPosList.Add(i);
			}
			
			// The pools need the roots found above, so this must follow the lookups.
			_cachingObjectPoolExpectCombatFont.Initialize(_MAXCOUNT_EXPECTCOMBAT_DAMAGE, _fontRootExpectCombo);
			_cachingObjectPoolCombo.Initialize(_MAXCOUNT_ANIMFONT_COMBO, _fontRootDamage);

			// The background starts hidden under the damage root; EnableComboDirectionBG shows it.
			_comboDirectionBg = ResourceLoader.CreatePrefab("EffectNGUI/Common/", "ui_damage_combo_bg_01", _fontRootDamage);
			if(null!=_comboDirectionBg)
			{
				_comboDirectionBgTransform = _comboDirectionBg.transform;
				_comboDirectionBgUIPanel = _comboDirectionBg.GetComponent<UIPanel>();
				_comboDirectionBg.SetActive(false);
			}

			_cachingObjectPoolDamageFont.Initialize(_MAXCOUNT_ANIMFONT_DAMAGE, _fontRootDamage);
		}

		//! 모든 데미지 폰트 멈추기.
		public void PauseAllDamageFont()
		{
			// Freezes tweens on every direct child of the damage root, pooled or one-off alike;
			// ResumeAllDamageFont undoes this.
			for(int i = 0;i < _fontRootDamage.childCount; i++)
				iTween.Pause(_fontRootDamage.GetChild(i).gameObject, false);
		}
	
		//! 모든 데미지 폰트 재개하기.
		public void ResumeAllDamageFont()
		{
			for(int i=0; i<_fontRootDamage.childCount; i++)
				iTween.Resume(_fontRootDamage.GetChild(i).gameObject);
		}

		/// <summary>
		/// Warning 텍스트 출력.
		/// </summary>
		/// <param name="keyText"></param>
		/// <param name="textColor"></param>
		/// <param name="playTime"></param>
		public GameObject PrintWarningText(Vector3 position, string keyText, Color textColor, float playTime, int fontSize)
		{
			// Not pooled: a new instance is made on every call and handed back to the caller.
			GameObject fontTextObject     = ResourceLoader.CreatePrefab("EffectNGUI/Common/", "ui_font_basic");
			DamageFontBasic damageFontBasic = fontTextObject.AddComponent<DamageFontBasic>();

			fontTextObject.transform.parent        = _fontRootDamage;
			fontTextObject.transform.localPosition = Vector3.zero;
			fontTextObject.transform.localScale    = new Vector3(1f, 1f, 1f);
			// Applied after parenting, so position is read in the damage root's local space.
			fontTextObject.transform.localPosition = position;
			damageFontBasic.SetWarningText(keyText, textColor, playTime, false);
			damageFontBasic.SetFontSize(fontSize);
			damageFontBasic.RunText();

			return fontTextObject;
		}
		
		/// <summary>
		/// normal 텍스트 출력
		/// </summary>
		/// <param name="text"></param>
		/// <param name="playTime"></param>
		public GameObject PrintNormalText(Vector3 position, string text, string colorString, float playTime = 0f, bool isContinue = false)
		{
			// Same prefab as the warning text but with a fixed size of 18 instead of a
			// caller-chosen size.
			GameObject fontTextObject     = ResourceLoader.CreatePrefab("EffectNGUI/Common/", "ui_font_basic");
			DamageFontBasic damageFontBasic = fontTextObject.AddComponent<DamageFontBasic>();

			fontTextObject.transform.parent = _fontRootDamage;
			fontTextObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			fontTextObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			fontTextObject.transform.localPosition = position;
			damageFontBasic.SetNormalText(text, colorString, playTime, isContinue);
			damageFontBasic.SetFontSize(18);
			damageFontBasic.RunText();

			return fontTextObject;
		}

		/// <summary>
		/// 치료 텍스트 출력.
		/// </summary>
		/// <param name="position"></param>
		/// <param name="heal"></param>
		public void PrintHealing(Vector3 position, int heal)
		{
			GameObject healFontObject    = ResourceLoader.CreatePrefab("EffectNGUI/Common/", "ui_damage_font_heal");
			DamageFontHeal damageFontHeal = healFontObject.AddComponent<DamageFontHeal>();

			healFontObject.transform.parent = _fontRootDamage;
			healFontObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			healFontObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			Vector3 finalPos = position;
			// With a random value r from GetRandom(-20, 20), Y drops by _baseDamagePosGap + r; for
			// example, gap 20 and r = 5 move the text 25 units down.
			finalPos.x += Util.RANDOM.GetRandom(-20.0f, 20.0f);
			finalPos.y -= _baseDamagePosGap + Util.RANDOM.GetRandom(-20.0f, 20.0f);
			healFontObject.transform.localPosition = finalPos;
			damageFontHeal.SetHealText(0, heal, _baseDamageFontEffectTime, "+");
			damageFontHeal.RunText();
		}
		
		/// <summary>
		/// 소모 스킬값.
		/// </summary>
		/// <param name="position"></param>
		/// <param name="skillEnergy"></param>
		/// <param name="parent"></param>
		public void PrintSkillChargedValue(Vector3 position, int skillEnergy, Transform parent)
		{
			GameObject healFontObject    = ResourceLoader.CreatePrefab("EffectNGUI/Common/", "ui_font_skillcharge");
			DamageFontHeal damageFontHeal = healFontObject.AddComponent<DamageFontHeal>();
			// With an explicit parent, the position argument is ignored and the text stays at the
			// parent's origin.
			if(null==parent)
			{
				healFontObject.transform.parent = _fontRootDamage;
			} else {
				healFontObject.transform.parent = parent;
			}

			healFontObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			healFontObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			if(null==parent)
			{
				Vector3 finalPos = position;
				finalPos.y -= _baseDamagePosGap;
				healFontObject.transform.localPosition = finalPos;
			}

			// Zero and positive values get a "+" prefix; negative values get an empty prefix.
			if(0<=skillEnergy)
			{
				damageFontHeal.SetSkillCharedValueText(0, skillEnergy, _baseDamageFontEffectTime, "+");
			} else {
				damageFontHeal.SetSkillCharedValueText(0, skillEnergy, _baseDamageFontEffectTime, string.Empty);
			}
			
			damageFontHeal.RunText();
		}

		/// <summary>
		/// Show Expect Combat Data Font.
		/// </summary>
		/// <param name="comboPoint"></param>
		/// <param name="underAttackPoint"></param>
		public void ShowExpectCombatDataFont(Vector3 position, int comboPoint, int underAttackPoint)
		{
			// position is a struct copy, so raising it by 15 leaves the caller's vector unchanged.
			position.y += 15.0f;

			// Reuses a pooled entry rather than creating one; it stays visible until
			// HideExpectCombatDataFont.
			int unUsingIndex = _cachingObjectPoolExpectCombatFont.GetUnUseObjectIndex();
			_cachingObjectPoolExpectCombatFont.cachingObjects[unUsingIndex]._transform.localPosition = position;
			_cachingObjectPoolExpectCombatFont.cachingObjects[unUsingIndex]._animFontExpectCombat.SetExpectCombatText(comboPoint, underAttackPoint);
			
			_cachingObjectPoolExpectCombatFont.cachingObjects[unUsingIndex]._gObject.SetActive(true);
			if(null!=_cachingObjectPoolExpectCombatFont.cachingObjects[unUsingIndex]._soundSource)
			{
				_cachingObjectPoolExpectCombatFont.cachingObjects[unUsingIndex]._soundSource.UpdateSoundState();
			}
		}

		/// <summary>
		/// Hide Expect Combat Data Font.
		/// </summary>
		public void HideExpectCombatDataFont()
		{
			// Hides every pooled entry, whether or not it is showing.
			for(int cachingIndex=0; cachingIndex<_cachingObjectPoolExpectCombatFont.cachingObjects.Count; cachingIndex++)
				_cachingObjectPoolExpectCombatFont.cachingObjects[cachingIndex]._gObject.SetActive(false);
		}

		/// <summary>
		/// 콤보 카운트 출력.
		/// </summary>
		/// <param name="target"></param>
		public void ShowComboCount(CreatureActivatior target)
		{
			// Runs on this component, so the sequence stops if its GameObject is deactivated or
			// destroyed.
			StartCoroutine(ShowComboCountCoroutine(target));
		}
		private IEnumerator ShowComboCountCoroutine(CreatureActivatior target)
		{
			// Starting at white means the first combo whose table colour differs from white
			// already grows the font one step.
			string			prevColorKey        = "[ffffff]";
			string          newColorKey         = string.Empty;
			int             unUsingIndex        = 0;

			_enlargeFontSize = _cachingObjectPoolCombo.comboCountBaseSize;
			
			// Shows one count per combo point, from 1 up to comboPoint; zero or negative points
			// show nothing.
			for (int combo = 0; combo < target.comboPoint; combo++)
			{
				unUsingIndex = _cachingObjectPoolCombo.GetUnUseObjectIndex();

				newColorKey = TableBattleAssist.GetExpectComboColorString(combo + 1);
				
				// The size grows only when the colour changes between consecutive counts, capped
				// at the max. For example, base 30, step 4 and max 40 give 34, 38 and then 40
				// after three changes.
				if (false == newColorKey.Equals(prevColorKey))
				{
					prevColorKey = newColorKey;                    
					_enlargeFontSize += _cachingObjectPoolCombo.comboCountAddFontSize;

					if (_enlargeFontSize > _cachingObjectPoolCombo.comboCountMaxFontSize)
						_enlargeFontSize = _cachingObjectPoolCombo.comboCountMaxFontSize;
				}

				int arrayIndex = 0;
				// The branches are exclusive: count 5 with more than 5 hits shows the background
				// and the first camera zoom, and count 10 with more than 10 hits zooms the
				// background and uses the second camera zoom. Count 6 uses slot 1, count 11 uses
				// slot 2, and every other count uses slot 0.
				if(4==combo && 4<target.comboPoint)
				{
					EnableComboDirectionBG(true);
					GameHandler.direction.CriticalDirectionZoomIn(target, GameHandler.direction.cameraValue._zoomRate);
				}
				else if(5==combo)
				{
					arrayIndex = 1;
				}
				else if(9==combo && 9<target.comboPoint)
				{
					ComboDirectionBgZoomIn();
					GameHandler.direction.CriticalDirectionZoomIn(target, GameHandler.direction.cameraValue._zoomRate02);
				}
				else if(10==combo)
				{
					arrayIndex = 2;
				}
				
				// The target's world position is written as the font's local position under the
				// damage root.
				_cachingObjectPoolCombo.cachingObjects[unUsingIndex]._gObject[arrayIndex].transform.localPosition = target.gameObject.transform.position;
				_cachingObjectPoolCombo.cachingObjects[unUsingIndex]._gObject[arrayIndex].SetActive(true);
				if(null!=_cachingObjectPoolCombo.cachingObjects[unUsingIndex]._soundSource)
				{
					_cachingObjectPoolCombo.cachingObjects[unUsingIndex]._soundSource[arrayIndex].UpdateSoundState();
				}

				// By now prevColorKey holds this count's colour, whether or not it just changed.
				_cachingObjectPoolCombo.cachingObjects[unUsingIndex]._damageFontCombo[arrayIndex].SetComoCountData((combo + 1), prevColorKey);
				_cachingObjectPoolCombo.cachingObjects[unUsingIndex]._damageFontCombo[arrayIndex].SetFontSize(_enlargeFontSize);
				_cachingObjectPoolCombo.cachingObjects[unUsingIndex]._damageFontCombo[arrayIndex].RunComboCount();

				// Spaces each count by the configured delay, so a combo of n takes about n times
				// that delay.
				yield return new WaitForSeconds(GameHandler.direction.textValue._comboCountDelay);
			}
		}
		/// <summary>
		/// Tweens a single float from the x component of scale 01 to that of scale 02 and applies
		/// it on all three axes.
		/// </summary>
		private void ComboDirectionBgZoomIn()
		{
			float fZoomInFrom = GameHandler.direction.effectValue._comboDirectionBgScale01.x;
			float fZoomInTo   = GameHandler.direction.effectValue._comboDirectionBgScale02.x;
			iTween.ValueTo(this.gameObject, iTween.Hash("from", fZoomInFrom,
														"to", fZoomInTo,
														"time", GameHandler.direction.cameraValue._zoomInTime,
														"onupdatetarget", this.gameObject,
														"onupdate", "OnUpdateComboDirectionBgZoomIn",
														"oncompletetarget", this.gameObject,
														"oncomplete", "OnCompleteComboDirectionBgZoomIn"));
		}
		/// <summary>
		/// Called by iTween each frame with the tweened value; the uniform scale ignores the y and
		/// z of the configured scales.
		/// </summary>
		private void OnUpdateComboDirectionBgZoomIn(float value)
		{
			_comboDirectionBgTransform.localScale = new Vector3(value, value, value);
		}
		/// <summary>
		/// Snaps to the full scale 02 vector, so the final scale can differ from the uniform values
		/// used during the tween.
		/// </summary>
		private void OnCompleteComboDirectionBgZoomIn()
		{
			_comboDirectionBgTransform.localScale = GameHandler.direction.effectValue._comboDirectionBgScale02;
		}
		
		//! ComboCount 배경 출력/숨김 설정.
		public void EnableComboDirectionBG(bool isEnable)
		{
			// Both guards skip showing and hiding alike, so a hide requested during a replay or
			// while the chat view is open leaves the background as it was.
			if(GSingleton<StorageDungeon>.instance.dungeonProcessorType == DungeonProcessorType.ReplayDungeon)
				return;

			if(GameHandler.dungeonUI.isOpenDungeonChatView)
				return;

			if(isEnable)
			{
				// Each show restarts from scale 01 at full alpha, so it does not continue an
				// earlier zoom.
				_comboDirectionBgTransform.localScale = GameHandler.direction.effectValue._comboDirectionBgScale01;
				_comboDirectionBg.SetActive(true);
				_comboDirectionBgUIPanel.alpha = 1.0f;
				_isEnableComboDirectionBG = true;
			} else {
				// The flag is cleared at once, but the object stays active until the fade reaches
				// zero.
				_isEnableComboDirectionBG = false;
				iTween.ValueTo(this.gameObject, iTween.Hash("from", 1.0f,
															"to", 0.0f,
															"time", GameHandler.direction.cameraValue._zoomOutTime,
															"onupdatetarget", this.gameObject,
															"onupdate", "OnUpdateHideComboDirectionBG",
															"oncompletetarget", this.gameObject,
															"oncomplete", "OnCompleteHideComboDirectionBG"));
			}
		}
		/// <summary>
		/// Called by iTween with the alpha falling from 1 to 0 over the zoom-out time.
		/// </summary>
		private void OnUpdateHideComboDirectionBG(float alpha)
		{
			if(null!=_comboDirectionBgUIPanel)
			{
				_comboDirectionBgUIPanel.alpha = alpha;
			}
		}
		private void OnCompleteHideComboDirectionBG()
		{
			// Deactivates only when the alpha is exactly zero at completion.
			if(0.0f == _comboDirectionBgUIPanel.alpha)
			{
				_comboDirectionBg.SetActive(false);
			}
		}

		/// <summary>
		/// 공격 데미지 출력.
		/// </summary>
		/// <param name="normaldamage"></param>
		/// <param name="position"></param>
		/// <param name="damagetype"></param>
		public void ShowAttackDamage(NormalDamage normaldamage, Vector3 position, DamageType damagetype)
		{
			// Returns before taking a pool index, so a null damage uses no entry.
			if (null == normaldamage)
				return;
			
			DamageFontSizeType damageFontType = DamageFontSizeType.None;
			float          damagevalue     = 0.0f;
			bool           isWeakPoint     = false;
			// The index is taken before the type is checked; a type other than these three leaves
			// damagevalue at 0.
			int            unUsingIndex    = _cachingObjectPoolDamageFont.GetUnUseObjectIndex();

			if (damagetype == DamageType.Attack)
			{
				damagevalue = normaldamage.CalcDamageAttack();
			}
			else if (damagetype == DamageType.Pierce)
			{
				damagevalue = normaldamage.CalcDamagePierce();
			}
			else if (damagetype == DamageType.PierceWeakPoint)
			{
				damagevalue = normaldamage.CalcDamageWeakPointPierce();                
				isWeakPoint = true;
			}

			// Weak-point hits sit at the given position in the minus style; other hits are placed
			// by SetDamagePosition and the position argument is unused.
			if (isWeakPoint)
			{
				damageFontType = DamageFontSizeType.TypeMinus;
				_cachingObjectPoolDamageFont.cachingObjects[unUsingIndex]._transform.localPosition = position;
			}
			else
			{
				//! 데미지 폰트 종류 설정.
				if (normaldamage.CalcDamageBase() < damagevalue)
				{
					// The style compares the final value with the base: base 100 with 120 gives
					// TypePlus (top), 80 gives TypeMinus (bottom), and 100 gives TypeDefault
					// (neutral).
					damageFontType = DamageFontSizeType.TypePlus;
				}
				else if (normaldamage.CalcDamageBase() > damagevalue)
				{
					damageFontType = DamageFontSizeType.TypeMinus;
				}
				else
				{
					damageFontType = DamageFontSizeType.TypeDefault;
				}

				//! 데미지폰트 위치 설정.
				SetDamagePosition(_cachingObjectPoolDamageFont.cachingObjects[unUsingIndex]._gObject, normaldamage, damagetype);
			}

			// The child font name combines the style with which side of the attacker the target
			// lies on.
			string childFontName = GeFontObjectName(damageFontType, normaldamage.attacker.gameObject, normaldamage.target.gameObject);
			// The base value, final value and critical flag go to the font, which uses them for
			// its display.
			_cachingObjectPoolDamageFont.cachingObjects[unUsingIndex]._damageFontAnim.SetFontData(normaldamage.attacker.GetCreatureGameData().elemental, (float)normaldamage.CalcDamageBase(), damagevalue,
				childFontName, normaldamage.isCritical, isWeakPoint);
			_cachingObjectPoolDamageFont.cachingObjects[unUsingIndex]._gObject.SetActive(true);
			if(null!=_cachingObjectPoolDamageFont.cachingObjects[unUsingIndex]._soundSource)
			{
				_cachingObjectPoolDamageFont.cachingObjects[unUsingIndex]._soundSource.UpdateSoundState();
			}
			_cachingObjectPoolDamageFont.cachingObjects[unUsingIndex]._damageFontAnim.RunFontAnimation();
		}

		/// <summary>
		/// 반격 데미지 출력.
		/// </summary>
		/// <param name="normaldamage"></param>
		/// <param name="position"></param>
		/// <param name="damagetype"></param>
		public void ShowCounterDamage(NormalDamage normaldamage, Vector3 position, DamageType damagetype)
		{
			if (null == normaldamage)
				return;

			// Counters pass the final value as both base and final and are never shown as
			// critical.
			int unUsingIndex = _cachingObjectPoolDamageFont.GetUnUseObjectIndex();
			float           damagevalue          = 0.0f;
			bool            isWeakPoint          = false;
			DamageFontSizeType damageFontType       = DamageFontSizeType.None;

			// Weak-point counters use the given position and the minus style; ordinary counters
			// are placed by SetDamagePosition in the neutral style.
			if (damagetype == DamageType.CounterWeakPoint)
			{
				damagevalue = normaldamage.CalcDamageWeakPointCounter();
				damageFontType = DamageFontSizeType.TypeMinus;
				_cachingObjectPoolDamageFont.cachingObjects[unUsingIndex]._transform.localPosition = position;
				isWeakPoint = true;
			}
			else
			{
				damagevalue = normaldamage.CalcDamageCounter();
				damageFontType = DamageFontSizeType.TypeDefault;
				SetDamagePosition(_cachingObjectPoolDamageFont.cachingObjects[unUsingIndex]._gObject, normaldamage, damagetype);
				isWeakPoint = false;
			}

			string childFontName = GeFontObjectName(damageFontType, normaldamage.attacker.gameObject, normaldamage.target.gameObject);            
			_cachingObjectPoolDamageFont.cachingObjects[unUsingIndex]._damageFontAnim.SetFontData(normaldamage.attacker.GetCreatureGameData().elemental, damagevalue, damagevalue,
				childFontName, false, isWeakPoint);
			_cachingObjectPoolDamageFont.cachingObjects[unUsingIndex]._gObject.SetActive(true);
			_cachingObjectPoolDamageFont.cachingObjects[unUsingIndex]._damageFontAnim.RunFontAnimation();
		}

		/// <summary>
		/// 캐릭터 스킬 데미지.
		/// </summary>
		public float ShowSkillDamage(int skillId, Vector3 position, float damageValue, float speed)
		{
			// The total is split evenly over the hits and rounded; for example, 100 damage over 3
			// hits shows three texts of 33.
			int   totalHitCount     = TableCreatureSkill.GetMultiHitCount(skillId);
			float everyDamageValue  = damageValue;

			if (2 <= totalHitCount)
				everyDamageValue = damageValue / totalHitCount;

			everyDamageValue = Mathf.Round(everyDamageValue);

			// When the per-hit share rounds to zero (1 damage over 3 hits gives 0.33, which rounds
			// to 0), the whole rounded total is shown once instead.
			if (0.0f == everyDamageValue)
			{
				everyDamageValue = Mathf.Round(damageValue);
				StartCoroutine(ShowMultiHitSkill(position, TableCreatureSkill.GetElemental(skillId), everyDamageValue, 
					speed, 1));
			}
			else
			{
				StartCoroutine(ShowMultiHitSkill(position, TableCreatureSkill.GetElemental(skillId), everyDamageValue, 
					speed, totalHitCount));
			}

			// The returned wait is the run time plus one multi-hit delay per table hit, even when
			// the zero-share case shows a single text.
			float totalDelayValue = 0.0f;
			totalDelayValue += GameHandler.direction.effectValue._skillDamageRunTime;
			totalDelayValue += totalHitCount * GameHandler.direction.effectValue._skillDamageMultiHitDelay;
			
			return totalDelayValue;
		}

		/// <summary>
		/// Shows one hit of the given value with no elemental, and returns the run time plus one
		/// multi-hit delay.
		/// </summary>
		public float ShowPureAddDamage(Vector3 position, float damageValue, float speed = 0.75f)
		{
			StartCoroutine(ShowMultiHitSkill(position, ElementalType.None, damageValue, speed, 1));

			float totalDelayValue = 0.0f;
			totalDelayValue += GameHandler.direction.effectValue._skillDamageMultiHitDelay;
			totalDelayValue += GameHandler.direction.effectValue._skillDamageRunTime;
			
			return totalDelayValue;
		}
		
		private IEnumerator ShowMultiHitSkill(Vector3 pos, ElementalType elemental, float damageValue, float speed,
			                                  int multiHitCount)
		{
			// A single hit is shown at the exact position with no wait; larger counts are jittered
			// and spaced in time.
			if (1 >= multiHitCount)
			{
				int unUsingIndex = _cachingObjectPoolDamageFont.GetUnUseObjectIndex();
				_cachingObjectPoolDamageFont.cachingObjects[unUsingIndex]._transform.localPosition = pos;
				
				DamageFontSizeType damageFontType = DamageFontSizeType.None;
				damageFontType = DamageFontSizeType.TypeDefault;
				string childFontName = GeFontObjectName(damageFontType, null, null);
				// Values are floored before display, so 33.9 shows as 33.
				_cachingObjectPoolDamageFont.cachingObjects[unUsingIndex]._damageFontAnim.SetFontData(elemental, Mathf.FloorToInt(damageValue),
				                                                                                      Mathf.FloorToInt(damageValue),
					childFontName, false, false);
				_cachingObjectPoolDamageFont.cachingObjects[unUsingIndex]._gObject.SetActive(true);
				_cachingObjectPoolDamageFont.cachingObjects[unUsingIndex]._damageFontAnim.RunFontAnimation();
			}
			else
			{
				int random = 0;
				int posX = 0;
				int posY = 0;
				for (int i = 0; i < multiHitCount; i++)
				{
					// One random index picks the same entry from both lists, giving a diagonal
					// offset.
					random = Util.RANDOM.GetRandomInGame(0, 4);
					// The cast truncates toward zero before the offset is added: pos.x 12.7 with
					// offset 10 gives 22.
					posX   = (int)pos.x + _fontXPosList[random];
					posY   = (int)pos.y + _fontYPosList[random];

					int unUsingIndex = _cachingObjectPoolDamageFont.GetUnUseObjectIndex();

					_cachingObjectPoolDamageFont.cachingObjects[unUsingIndex]._transform.localPosition = new Vector3(posX, posY, pos.z);

					DamageFontSizeType damageFontType = DamageFontSizeType.None;
					damageFontType = DamageFontSizeType.TypeDefault;
					string strFontObjName = GeFontObjectName(damageFontType, null, null);

					_cachingObjectPoolDamageFont.cachingObjects[unUsingIndex]._damageFontAnim.SetFontData(elemental, Mathf.FloorToInt(damageValue),
					                                                                                      Mathf.FloorToInt(damageValue),
						strFontObjName, false, false);

					_cachingObjectPoolDamageFont.cachingObjects[unUsingIndex]._gObject.SetActive(true);
					_cachingObjectPoolDamageFont.cachingObjects[unUsingIndex]._damageFontAnim.RunFontAnimation();

					// Always true inside this branch, so the coroutine also waits after the last
					// hit and runs multiHitCount times the delay.
					if (1 < multiHitCount)
						yield return new WaitForSeconds(GameHandler.direction.effectValue._skillDamageMultiHitDelay);
				}
			}
		}

		/// <summary>
		/// 캐릭터 스킬 데미지 출력시 남은 출력 시간을 리턴해준다.
		/// </summary>
		/// <param name="skillId"></param>
		/// <param name="speed"></param>
		/// <returns></returns>
		public float GetShowSkillDamageTime(int skillId, float speed)
		{
			// Uses the same formula as the value ShowSkillDamage returns, without showing
			// anything.
			int   totalHitCount    = TableCreatureSkill.GetMultiHitCount(skillId);
			float totalDelayValue = 0.0f;
			
			totalDelayValue += totalHitCount * GameHandler.direction.effectValue._skillDamageMultiHitDelay;
			totalDelayValue += GameHandler.direction.effectValue._skillDamageRunTime;
			
			return totalDelayValue;
		}

		/// <summary>
		/// 보스 점프 데미지.
		/// </summary>
		/// <param name="target"></param>
		/// <param name="resultDamage"></param>
		public void PrintBigbossJumpDamage(CreatureActivatior attacker, CreatureActivatior target, float resultDamage)
		{
			// A one-off instance, not pooled, placed at the target's world position read as local.
			GameObject createrFontObject      = ResourceLoader.CreatePrefab("EffectNGUI/Common/", "ui_damage_font_anim");
			DamageFontAnim damageFontAnim = createrFontObject.AddComponent<DamageFontAnim>();

			createrFontObject.transform.parent = _fontRootDamage;
			createrFontObject.transform.localPosition = target.transform.position;
			createrFontObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

			string childFontName = GeFontObjectName(DamageFontSizeType.TypeDefault, attacker.gameObject, target.gameObject);
			damageFontAnim.SetFontData("[ff0000]", resultDamage, resultDamage, childFontName, false, 0);
			damageFontAnim.RunFontAnimation();
		}

		/// <summary>
		/// 타입과 방향에 따른 폰트 오브젝트 이름 리턴. 
		/// </summary>
		/// <param name="damageFontType"></param>
		/// <param name="attacker"></param>
		/// <param name="defender"></param>
		/// <returns></returns>
		private string GeFontObjectName(DamageFontSizeType damageFontType, GameObject attacker, GameObject defender)
		{
			// Skill and added damage pass no creatures and always get the neutral right font.
			if(null==attacker && null==defender)
				return "DamageFont_NR";    // NEUTRAL RIGHT

			// The point lies _attackDistance from the attacker toward the defender. For example,
			// attacker x 0 and defender x -5 give a point at negative x, so the font faces left;
			// an equal x keeps it right.
			Vector3 position = attacker.transform.position - defender.transform.position;
			position.Normalize();
			Vector3 targetPosition    = attacker.transform.position - (position * GameHandler.direction.combatValue._attackDistance);
			bool    isDirectionToLeft = false;
			if (targetPosition.x < attacker.transform.position.x)
				isDirectionToLeft = true;
			else if (targetPosition.x > attacker.transform.position.x)
				isDirectionToLeft = false;

			string returnStr = string.Empty;
			// Any style other than these three, such as None, yields an empty name.
			switch (damageFontType)
			{
			case DamageFontSizeType.TypePlus:
				if (isDirectionToLeft)
					returnStr = "DamageFont_TL";   //TOP_LEFT
				else
					returnStr = "DamageFont_TR";   //TOP_RIGTH

				break;
			case DamageFontSizeType.TypeMinus:
				if (isDirectionToLeft)
					returnStr = "DamageFont_BL";   //BOTTOM_LEFT
				else
					returnStr = "DamageFont_BR";   //BOTTOM_RIGTH

				break;
			case DamageFontSizeType.TypeDefault:
				if (isDirectionToLeft)
					returnStr = "DamageFont_NL";   //NEUTRAL_LEFT
				else
					returnStr = "DamageFont_NR";   //NEUTRAL_RIGTH
				break;
			}
			
			return returnStr;
		}

		/// <summary>
		/// 데미지 폰트 포지션 설정.
		/// </summary>
		/// <param name="damageFontobject"></param>
		/// <param name="damage"></param>
		/// <param name="damagetype"></param>
		private void SetDamagePosition(GameObject damageFontobject, NormalDamage damage, DamageType damagetype)
		{
			Vector3 norspeed  = Vector3.zero;
			Vector3 garsstpos = Vector3.zero;
			
			// Pierce damage is placed from the first target toward the pierce target. For example,
			// targets at x 0 and x 100 put the font at x 85, or at x 50 when the pierce target is
			// a big boss.
			if (damagetype == DamageType.Pierce)
			{
				// Without a pierce target the font keeps whatever position its pooled object
				// already had.
				if (null == damage.pierceTarget)
					return;

				norspeed  = damage.pierceTarget.transform.position - damage.target.transform.position;
				garsstpos = damage.target.transform.position;
				
				if(damage.pierceTarget.IsBigBoss())
					garsstpos += (norspeed * 0.5f);
				else
					garsstpos += (norspeed * 0.85f);
			}
			else
			{
				// Other damage is placed 85% of the way from the attacker to the target, or
				// halfway when the target is a big boss.
				norspeed  = damage.target.transform.position - damage.attacker.transform.position;
				garsstpos = damage.attacker.transform.position;
				
				if(damage.target.IsBigBoss())
					garsstpos += (norspeed * 0.5f);
				else
					garsstpos += (norspeed * 0.85f);
			}

			// The world-space point is written as the local position under the damage root.
			damageFontobject.transform.localPosition = garsstpos;
		}
	}
}
