/*
 * Drives one in-battle character portrait button. It finds child widgets under the portrait, shows
 * the creature's picture and a leader or friend flag, and animates a skill-energy fill gauge. It
 * also passes range-preview, use and cancel requests to the bound CreatureSkill through a small
 * SkillState machine. InitPortrait must run before other calls: Awake runs it, and SetPortrait
 * runs it again if needed before binding a skill. Death and revival go through LifeState, which
 * tweens the portrait's gray level and then swaps to a grayscale atlas and hides the gauge, or
 * restores both. iTween finds its callbacks by method name on this GameObject, so renaming those
 * handlers silently breaks the tweens.
 */
using UnityEngine;
using System.Collections.Generic;
using Creatures;

//=========================================================
// 인게임 포트레이트
//
// CreatureSkill에서 초상화 UI 관련 로직을 분리해놓음.
//=========================================================
namespace Creatures
{
	public class InGamePortrait : MonoBehaviour
	{
		/// <summary>
		/// Keys into the child collection returned by UI.GetUIChildList. RaidDamageRank sits at 11,
		/// apart from the others.
		/// </summary>
		public enum Parts
		{
			Flag			= 1,
			PortraitImage	= 2,
			SkillCount		= 3,
			LeaderSkillState = 4,
			Spr_TeamType	= 5,
			EnergyPoint		= 6,
			RaidDamageRank	= 11,
		}
		
		/// <summary>
		/// Records which step of the player's skill input is active, so a repeated request for the
		/// same step is ignored. CancelSkill returns it to None.
		/// </summary>
		public enum SkillState
		{
			None,
			ShowSkillRange,
			HideSkillRange,
			UseSkill
		}
		
		UISprite		_skillGaugeSprite;
		UISprite		_flag;
		UISprite		_portraitImage;
		GameObject		_skillCountObject;
		UISprite		_leaderSkillState;
		UISprite		_bossBackground;
		UILabel			_enegeryPointLabel;
		UISprite		_skillReadyIcon;
		UISprite		_skillReadyEffect;
		GameObject		_berserkImageGObject;
		

		int				_bossMaxHp;
		bool			_isBigBoss;


		private List<GameObject> _raidDamageRankImgList = new List<GameObject>();
		
		CreatureSkill	_creatureSkill;
		Formation		_formation = Formation.None;
		bool			_isDead = true;
	
		SkillState		_skillState;
		
		/// <summary>
		/// Target fill for the gauge, computed in UpdateSkillEnergyUI and written exactly when the
		/// fill tween completes.
		/// </summary>
		float			_skillAmount;
		int				_skillCount;
		int				_maxSkillCount;
		
		/// <summary>
		/// Gauge fill bounds, copied from GameHandler.direction.skillValue in InitPortrait. An
		/// empty charge maps to the minimum and a full stack maps to the maximum.
		/// </summary>
		float			_skillAmountMax;
		float			_skillAmountMin;

		/// <summary>
		/// Set at the end of InitPortrait so SetPortrait knows whether it must run initialization
		/// itself.
		/// </summary>
		bool			_isInitialize = false;

		//=========================================================
		// Get, Set
		public CreatureSkill creatureSkill 
		{ 
			get {return _creatureSkill;}
			set {_creatureSkill = value;}
		}
		
		public Formation formation 
		{ 
			get {return _formation;} 
			set {_formation = value;}
		}
		
		public bool isBigBoss
		{
			get { return _isBigBoss; }
			set { _isBigBoss = value;}
			
		}
		
		public bool isDead
		{
			get {return _isDead;}
		}
		//=========================================================


		//=========================================================
		void Awake()
		{
			InitPortrait();
		}

		/// <summary>
		/// Caches widget references from the child collection and resets the gauge and the leader
		/// icon. It needs GameHandler.direction to exist already, because it reads the gauge bounds
		/// from there.
		/// </summary>
		public void InitPortrait()
		{
			var dicPortraitParts = UI.GetUIChildList<GameObject> ( this.gameObject );

			_flag 			= dicPortraitParts[(int)Parts.Flag].GetComponent<UISprite>();
			_portraitImage 	= dicPortraitParts[(int)Parts.PortraitImage].GetComponent<UISprite>();
			_skillGaugeSprite = this.GetComponent<UISprite>();

			_skillGaugeSprite.fillAmount = 0.0f;
			_portraitImage.spriteName = "ui-portrait-none";
			
			_skillCountObject	=	dicPortraitParts[(int)Parts.SkillCount];
			_leaderSkillState	= 	dicPortraitParts[(int)Parts.LeaderSkillState].GetComponent<UISprite>();
			Util.ATLAS.ChangeImageTextAtlas(_leaderSkillState, "ui_dungeon_image_font_01", "ui_icon_skill_leader_00");
			if( _skillCountObject != null )
			{
				// The ready effect is a child of the skill-count object. If it is not found,
				// UpdateSkillEnergyUI does nothing.
				Transform readyIconTr = _skillCountObject.transform.FindChild("01_SkilReadylIcon");
				if( readyIconTr != null )
				{
					_skillReadyEffect = readyIconTr.GetComponent<UISprite>();
				}
			}
			// The energy label is optional. It is looked up only when the collection has at least
			// six entries; otherwise it stays null and label updates are skipped.
			if(dicPortraitParts.Count >= 6)
			{
				_enegeryPointLabel = dicPortraitParts[(int)Parts.EnergyPoint].GetComponent<UILabel>();	
			}
			
			dicPortraitParts.Clear();
			// Applies the alive state instantly, without a tween. On the first call no skill is
			// bound yet, so SetDieAtlas returns early.
			LifeState(false, true);
			
			_skillAmountMin = GameHandler.direction.skillValue._skillAmountMin;
			_skillAmountMax = GameHandler.direction.skillValue._skillAmountMax;

			_isInitialize = true;
		}
		

		/// <summary>
		/// Clears the click list before adding, so repeated calls replace the handler instead of
		/// stacking several.
		/// </summary>
		public void SetEventDelegate(EventDelegate.Callback func)
		{
			this.GetComponent<UIButton>().onClick.Clear();
			EventDelegate.Add(this.GetComponent<UIButton>().onClick, func);
		}
		
		/// <summary>
		/// Binds a creature to the portrait: loads its picture from the creature table, sets flags
		/// and writes the energy text.
		/// </summary>
		public void SetPortrait(CreatureSkill creatureSkill)
		{
			if(_isInitialize == false)
			{
				InitPortrait();
			}
			else
			{
				// On a reused portrait, this resets it to alive without a tween, so a previous
				// dead look does not carry over.
				LifeState(false,true);
			}
		
			// A null skill hides the portrait, and the previously bound _creatureSkill is kept.
			if( null == creatureSkill )
			{
				this.gameObject.SetActive(false);

				return;
			}
			
			_creatureSkill		=	creatureSkill;
			CreatureGameData gameData = _creatureSkill.GetCreatureGameData();
			_formation			= 	_creatureSkill.GetCreatureGameData().formation;
			
			// 크리쳐 포트레이트
			string atlasFileName = TableCreature.GetIngamePotraitAtlasName(gameData.creaturedata.tableIndex);
			string spriteName = TableCreature.GetInGamePortraitName(gameData.creaturedata.tableIndex);

			if(string.IsNullOrEmpty(spriteName))
			{
				spriteName = "ui_portrait_none";
			}
			
			Util.ATLAS.ChangeAtlasWithSprite(_portraitImage, atlasFileName, spriteName );

			if(gameData.formation == Formation.Leader)
			{
				_flag.gameObject.SetActive(true);
				_flag.spriteName = "img_ingame_portrait_flag_leader";
			}
			
			// 몬스터 타입
			if(gameData.creatureType == CreatureType.Friend)
			{
				_flag.gameObject.SetActive(true);
				_flag.spriteName = "img_ingame_portrait_flag_friend";
			}

			// 스킬 게이지
			if( null != _creatureSkill && null != _enegeryPointLabel )
			{
				_enegeryPointLabel.text = string.Format("{0}/[d3fd00]{1}", _creatureSkill.skillEnergy, (int)_creatureSkill.skillMaxEnergy);
			}
		}
		
		// 인게임 포트레이트 움직임
		public void RunPortraitScale()
		{
			// Starts a pulse loop: scale to 1.1 over 0.25s, then OnCompletePortraitScale scales
			// back to 1.0 and calls this method again. The loop runs until StopPortraitScale is
			// called.
			iTween.ScaleTo(_portraitImage.gameObject, iTween.Hash("scale", new Vector3(1.1f, 1.1f, 1.1f), "easeType", "easeInQuad", "time", 0.25f, "OnComplete", "OnCompletePortraitScale", "OnCompleteTarget", this.gameObject));
		}

		void OnCompletePortraitScale()
		{
			iTween.ScaleTo(_portraitImage.gameObject, iTween.Hash("scale", new Vector3(1.0f, 1.0f, 1.0f), "easeType", "linear", "time", 0.25f, "OnComplete", "RunPortraitScale", "OnCompleteTarget", this.gameObject));
		}
		
		public void StopPortraitScale()
		{
			// Resets the scale as well as stopping the tween, so the portrait is not left
			// mid-pulse.
			_portraitImage.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			iTween.Stop(_portraitImage.gameObject);
		}
		// 인게임 포트레이트 움직임
		
		public void ShowPortraitSkillRange()
		{
			if(_skillState == SkillState.ShowSkillRange)
				return;
			
			_skillState = SkillState.ShowSkillRange;
			_creatureSkill.ShowSkillRange(false);
		}
		
		/// <summary>
		/// From ShowSkillRange it hides the range. From UseSkill it hides the range only for
		/// non-Charge skills, so a charge skill keeps its range visible. Either way the global
		/// casting flag is cleared.
		/// </summary>
		public void CancelSkill()
		{
			if(_skillState == SkillState.None)
				return;
			
			if (_skillState == SkillState.ShowSkillRange)
			{
				_creatureSkill.HideSkillRange();
				GameHandler.data.isCastingSkill = false;
			}
			else if (_skillState == SkillState.UseSkill)
			{
				if (_creatureSkill.skillActiveType != ActiveType.Charge)
				{
					_creatureSkill.HideSkillRange();
				}
			}
			
			GameHandler.data.isCastingSkill = false;
			_skillState = SkillState.None;
		}
		
		public void UseSkill()
		{
			if(_skillState == SkillState.UseSkill)
				return;

				
			// Closes the tutorial hint before firing the skill as a player-triggered use.
			GameHandler.tutorial.CloseTutorialHelpText(); 
			_skillState = SkillState.UseSkill;
			_creatureSkill.UseActiveSkill(SkillUserType.Player);
		}


		public bool IsEnableCastSkill()
		{
			 return _creatureSkill.IsEnableCastSkill();
		}
		
		public bool IsEnaleUseSkill()
		{
			return _creatureSkill.IsEnableUseSkill();			
		}
		
	
		// 리더스킬 UI표시
		public void SetLeaderSkillStateUI()
		{
			if(_leaderSkillState != null)
			{
				int index = _creatureSkill.leaderSkillUpdater.GetLeaderSkillIndex();
				// A negative index means there is no active leader skill, so the default leader
				// icon is shown.
				if(index < 0)
				{
					_leaderSkillState.spriteName  = "ui_icon_skill_leader_00";
				}
				else
				{
					_leaderSkillState.spriteName  = TableCreatureSkill.GetDurationIconName(_creatureSkill.leaderSkillUpdater.GetLeaderSkillIndex());
				}
			}
		}
		
		
		// 스킬 ui		
		public void UpdateSkillEnergyUI()
		{
			if(null == _creatureSkill)
			{
				return;
			}
			
			if(null == _skillReadyEffect)
			{
				return;
			}
			
			// 스킬 준비 마크 켜고 끄기
			if(_creatureSkill.skillStackCount > 0)
			{
				_skillCountObject.gameObject.SetActive(true);
			}
			else
			{
				_skillCountObject.gameObject.SetActive(false);
				_skillReadyEffect.alpha = 1.0f;		// 스킬 이펙트 알파값을 통해서 조정
			}
			
			// 스킬 게이지 변경
			if(_creatureSkill.skillStackCount == _creatureSkill.skillMaxStackCount)
			{
				// 최대이펙트
				_skillAmount = _skillAmountMax;
			}
			else
			{
				float skillEnergy = _creatureSkill.skillEnergy%_creatureSkill.skillMaxEnergy;
				if(skillEnergy == 0)
				{
					_skillAmount =  _skillAmountMin;
				}
				else
				{
					_skillAmount =  (_skillAmountMin + ((_skillAmountMax - _skillAmountMin) * (skillEnergy/_creatureSkill.skillMaxEnergy)));
					if(_skillAmount > _skillAmountMax)
					{
						_skillAmount = _skillAmountMax;
					}
				}
			}
			// 스킬게이지 변경
			
			// 스킬게이지 숫자 변경
			if( null != _creatureSkill && null != _enegeryPointLabel )
			{
				_enegeryPointLabel.text = string.Format("{0}/[d3fd00]{1}", _creatureSkill.skillEnergy, (int)_creatureSkill.skillMaxEnergy);
			}
			// 스킬게이지 숫자변경

			iTween.ValueTo(this.gameObject,iTween.Hash("from",_skillGaugeSprite.fillAmount,"to",_skillAmount,"time",0.5f,"onupdate","OnUpdateSkillEnergyUI","OnComplete", "OnCompleteSkillEnergyUI", "OnCompleteTarget", this.gameObject));                   
		}
		
		
		void OnUpdateSkillEnergyUI(float skillAmount)
		{
			_skillGaugeSprite.fillAmount = skillAmount;
		}
		
		/// <summary>
		/// Writes the exact target so the tween's last interpolated value is not left on the gauge.
		/// </summary>
		void OnCompleteSkillEnergyUI()
		{
			_skillGaugeSprite.fillAmount = _skillAmount;
		}
		
		public int SetSkillCount()
		{
			return _skillCount;
		}
		
		public int UseSkillCount()
		{
			// Decrements first and returns the new count. Nothing stops it going below zero.
			return --_skillCount;
		}
		
		public void ResetSkillCount()
		{
			_skillCount = _maxSkillCount;
		}
		
		/// <summary>
		/// Stores the state, then starts the color change. On death with a bound skill, it
		/// refreshes the leader icon and hides the flag and skill count. It then re-shows a death
		/// flag: friend takes priority over leader. isIniit applies the state without a tween.
		/// </summary>
		public void LifeState(bool isDie, bool isIniit = false)
		{
			_isDead = isDie;

			if (_isDead)
			{
				StartDieColorTween( _isDead, isIniit);

				if(null != _creatureSkill)
				{
					SetLeaderSkillStateUI();
					if(_flag != null)
					{
						_flag.gameObject.SetActive(false);
					}
					if(_skillCountObject != null)
					{
						_skillCountObject.SetActive(false);	
					}

					// 죽어도 표시되는 플레그
					if(_creatureSkill.GetCreatureGameData().creatureType == CreatureType.Friend)
					{
						if(_flag != null)
						{
							_flag.gameObject.SetActive(true);
							_flag.spriteName = "icon_ingame_Friend";
						}
					}
					else if(_creatureSkill.GetCreatureGameData().formation == Formation.Leader)
					{
						if(_flag != null)
						{
							_flag.gameObject.SetActive(true);
							_flag.spriteName = "icon_ingame_leader";
						}
					}
				}
			}
			else
			{
				StartDieColorTween( _isDead, isIniit);
			}
		}

		

		public void ChangeGaugeColor(Color newColor)
		{
			// Fetches the sprite lazily, so this works even before InitPortrait has run.
			if( null == _skillGaugeSprite )
			{
				_skillGaugeSprite = this.GetComponent<UISprite>();
			}
			_skillGaugeSprite.color = newColor;
		}
		
		
		/// <summary>
		/// With isIniit set, the state is applied instantly. Otherwise the gray level tweens from
		/// 1.0 to 0.5 on death, or from 0.5 to 1.0 on revival, over 0.15s. Revival restores the
		/// color atlas first so the fade-in shows color art; death swaps atlases only when the
		/// tween completes.
		/// </summary>
		void StartDieColorTween(bool isDie, bool isIniit)
		{
			float startColor = 0.0f;
			float endColor = 0.0f;
			
			
			if(isIniit)
			{
				if(isDie)
				{
					SetDieAtlas(true);
				}
				else
				{
					SetDieAtlas(false);
					
					if(_portraitImage.color != Color.white)
					{
						_skillGaugeSprite.color = Color.white;
						_portraitImage.color = Color.white;
					}
				}
			}
			else
			{			
				if(isDie)
				{
					startColor = 1.0f;
					endColor = 0.5f;
				}
				else
				{
					SetDieAtlas(false);
				
					startColor = 0.5f;			
					endColor = 1.0f;
				}
				
				iTween.ValueTo(this.gameObject,iTween.Hash("name","DieColorTween","from",startColor,"to",endColor,"time",0.15f,"onupdate","OnUpdateDieColorTween","OnComplete", "OnCompleteDieColorTween", "OnCompleteTarget", this.gameObject));
			}
		}
		
		
		void OnUpdateDieColorTween(float value)
		{
			// All three channels get the same value, giving a uniform gray level with full alpha.
			_portraitImage.color = new Color(value,value,value);
		}
		
		/// <summary>
		/// Settles the final state: reapplies the atlas and fixes the colors at 0.5 gray when dead
		/// or white when alive.
		/// </summary>
		void OnCompleteDieColorTween()
		{
			SetDieAtlas(_isDead);
			
			if(_isDead)
			{
				_skillGaugeSprite.color = new Color(0.5f,0.5f,0.5f);
				_portraitImage.color = new Color(0.5f,0.5f,0.5f);
			}
			else
			{
				_skillGaugeSprite.color = Color.white;
				_portraitImage.color = Color.white;
			}
		}	
		
		/// <summary>
		/// Returns without changes if no skill is bound. When dead, it uses the table atlas name
		/// with a "_Grayscale" suffix and hides the count and gauge. When alive, it uses the normal
		/// atlas, refreshes the gauge through UpdateSkillEnergyUI and re-enables it.
		/// </summary>
		void SetDieAtlas(bool isDead)
		{
			if(_creatureSkill == null) return;
		
			string atlasFileName = string.Empty;
			string spriteName = string.Empty;
			
			
			if(_isDead)
			{
				CreatureGameData gameData = _creatureSkill.GetCreatureGameData();
			
				// 크리처 포트레이트
				atlasFileName = TableCreature.GetIngamePotraitAtlasName(gameData.creaturedata.tableIndex);
				atlasFileName += "_Grayscale";
				spriteName = TableCreature.GetInGamePortraitName(gameData.creaturedata.tableIndex);
					
				if(string.IsNullOrEmpty(spriteName))
				{
					spriteName = "ui_portrait_none";
				}
				
				// 스킬 게이지 지우기
				if(_skillCountObject != null)
				{
					_skillCountObject.SetActive(false);
				}
				_skillGaugeSprite.enabled = false;
			}
			else
			{
				CreatureGameData gameData = _creatureSkill.GetCreatureGameData();
				
				// 크리처 포트레이트
				atlasFileName = TableCreature.GetIngamePotraitAtlasName(gameData.creaturedata.tableIndex);
				spriteName = TableCreature.GetInGamePortraitName(gameData.creaturedata.tableIndex);
				
				if(string.IsNullOrEmpty(spriteName))
				{
					spriteName = "ui_portrait_none";
				}
					
				// 스킬 게이지 다시 생성
				UpdateSkillEnergyUI();
				_skillGaugeSprite.enabled = true;
			}
			
			Util.ATLAS.ChangeAtlasWithSprite(_portraitImage, atlasFileName, spriteName);
		}
		
		/// <summary>
		/// Ignored when no skill is bound or the portrait is dead. Showing the effect also needs at
		/// least one stack; hiding it is unconditional.
		/// </summary>
		public void SetActiveSkillReadyEffect(bool isActive)
		{
			if(_creatureSkill == null)
			{
				return;
			}
			
			if(_isDead)
			{
				return;
			}		
			
			if(isActive)
			{
				if(_creatureSkill.skillStackCount > 0)
				{
					_skillCountObject.gameObject.SetActive(true);
				}
			}
			else
			{
				_skillCountObject.gameObject.SetActive(false);	
			}
		}

	}
}
