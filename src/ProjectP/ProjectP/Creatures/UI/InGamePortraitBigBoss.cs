/*
 * Drives the in-game boss portrait widget: on Awake it fetches its child parts by index, hides the
 * berserk marker and every raid grade icon, and moves the widget when the area is not a raid boss
 * area. SetPortrait then loads a boss's data into it: portrait sprite, region-dependent background
 * sprites, name and HP gauge, and resets it to the alive look. During play, callers forward HP to
 * the gauge, toggle the rage marker, pulse the portrait with a looping iTween scale, and switch
 * between alive and dead looks with a gray tween that ends by swapping atlases. In raid regions
 * UpdateRaidDamageGrade maps accumulated damage to one of the grade icons.
 */
using UnityEngine;
using System.Collections.Generic;
using Creatures;


namespace Creatures
{
	public class InGamePortraitBigBoss : MonoBehaviour
	{
		/// <summary>
		/// The numeric values are the child indices looked up through UI.GetUIChildList, so they
		/// must match the child setup of the portrait object.
		/// </summary>
		public enum Parts
		{
			Spr_Portrait			= 1,
			Spr_PortraitBg	        = 2,						// 우상단 포트레이트 뒤 배경
			Spr_PortratUIBg         = 3,	                    // 우상단 UI 바탕
			Label_BossName			= 4,
			BerserkState			= 5,
			BossHPProgressUI 		= 6,
			RaidDamageRank		    = 7,
		}
	
		
		UISprite		_portraitImage;
		UISprite 	_portraitImageBg;
		UISprite	 _portratUIBg;
		UILabel        _bossName;
		GameObject   _berserkStateGObject;
		
		int				_bossMaxHp;
		BigBossPortraitGauge _bigBossPortraitGauge;
		GameObject       _raidDamageGradIconRoot;
		

		/// <summary>
		/// Starts true and stays so until SetPortrait calls LifeState(false, true).
		/// </summary>
		bool			_isDead = true;
		
		/// <summary>
		/// Lets SetPortrait run InitPortrait itself when it is called before Awake.
		/// </summary>
		bool			_isInitialize = false;
		private CreatureGameData _creaturegamedata;

		private List<GameObject> _raidDamageGradeIconGObjList = new List<GameObject>();
		private List<int> _damageGradeList   = new List<int>();

		public bool isDead
		{
			get {return _isDead;}
		}

		void Awake()
		{
			InitPortrait();
		}

		/// <summary>
		/// Looks up every part by Parts index, shows the placeholder sprite and collects the grade
		/// icons; afterwards only the rank root and its icons stay hidden, with the rank root shown
		/// only in raid boss areas.
		/// </summary>
		public void InitPortrait()
		{
			var dicPortraitParts = UI.GetUIChildList<GameObject> ( this.gameObject );

			_portraitImage 	= dicPortraitParts[(int)Parts.Spr_Portrait].GetComponent<UISprite>();
			_portraitImage.spriteName = "ui-portrait-none";
			
			_portraitImageBg = dicPortraitParts[(int)Parts.Spr_PortraitBg].GetComponent<UISprite>();
			_portratUIBg = dicPortraitParts[(int)Parts.Spr_PortratUIBg].GetComponent<UISprite>();
			_bossName        = dicPortraitParts[(int)Parts.Label_BossName].GetComponent<UILabel>();
			
			_berserkStateGObject = dicPortraitParts[(int)Parts.BerserkState];
			_berserkStateGObject.SetActive(false);
			_bigBossPortraitGauge = dicPortraitParts[ (int)Parts.BossHPProgressUI].GetComponent<BigBossPortraitGauge>();

			// 레이드 이펙트 설정
			_raidDamageGradIconRoot = dicPortraitParts[(int)Parts.RaidDamageRank];
			// Children 1 to 4 of the rank root become list slots 0 to 3, which
			// UpdateRaidDamageGrade uses for ranks S, A, B and C in that order.
			_raidDamageGradeIconGObjList.Add(	UI.GetUIChildList<GameObject>(_raidDamageGradIconRoot)[1] );
			_raidDamageGradeIconGObjList.Add(	UI.GetUIChildList<GameObject>(_raidDamageGradIconRoot)[2] );
			_raidDamageGradeIconGObjList.Add(	UI.GetUIChildList<GameObject>(_raidDamageGradIconRoot)[3] );
			_raidDamageGradeIconGObjList.Add(	UI.GetUIChildList<GameObject>(_raidDamageGradIconRoot)[4] );

			// 보스 포트레이트 보여 주는 UI가 레이드가 아닐경우 날리고, 레이드일경우만 표시하도록, 그리고 포지션도 조정 
			if( AreaType.RaidBoss != GameHandler.data.GetAreaType() )
			{
				_raidDamageGradIconRoot.SetActive(false);

				// Outside raid boss areas only the local x is pinned to -94; y and z are kept.
				Vector3 adjustPos = this.transform.localPosition;
				adjustPos.x = -94.0f;
				this.transform.localPosition = adjustPos;
			}

			// 기본적으로 모든 이펙트끔 
			for( int i = 0; i < _raidDamageGradeIconGObjList.Count; i++ )
			{
				_raidDamageGradeIconGObjList[i].SetActive(false);
			}

			_isInitialize = true;
		}
		
		public void SetPortrait(CreatureGameData creaturegamedata)
		{
			// Stored first because LifeState below reaches SetDieAtlas, which reads this field.
			_creaturegamedata = creaturegamedata;

			if(_isInitialize == false)
			{
				InitPortrait();
			}

			// The init flag makes this apply the normal atlas and white color at once, with no
			// tween.
			LifeState(false, true);

			// 크리쳐 포트레이트
			string atlasFileName = TableCreature.GetIngamePotraitAtlasName(_creaturegamedata.creaturedata.tableIndex);
			string spriteName = TableCreature.GetInGamePortraitName(_creaturegamedata.creaturedata.tableIndex);
			
			if(string.IsNullOrEmpty(spriteName))
			{
				spriteName = "ui_portrait_none";
			}
			
			Util.ATLAS.ChangeAtlasWithSprite(_portraitImage, atlasFileName, spriteName );

			//  기본 판 색상변경
			if( RegionType.Raid == GameHandler.data.regionType )		// 레이드
			{
				_portratUIBg.spriteName 	= "img_ingame_portrait_boss_bg_02";
				_portraitImageBg.spriteName 	= "img_boss_portrait_raid";
			}
			else								// 던전
			{
				_portratUIBg.spriteName 	= "img_ingame_portrait_boss_bg_01";
				_portraitImageBg.spriteName 	= TableDungeon.GetDungeonBossPotraitBoardName( GameHandler.data._currentDungeonNo );
			}

			// 보스 이름
			_bossName.text = _creaturegamedata.creaturedata.creatureName;

			// MaxHp
			_bossMaxHp = _creaturegamedata.maxHP;
			_bigBossPortraitGauge.InitGaugeData( _creaturegamedata );
		}

		public void SetBossPortraitGauge()
		{
			_bigBossPortraitGauge.SetBossHPGauge( _creaturegamedata );
		}


		/// <summary>
		/// Skips the update while the gauge is missing or its object is inactive.
		/// </summary>
		public void UpdateBossPortraitGauge(int bossHp)
		{
			if( _bigBossPortraitGauge != null &&
			   _bigBossPortraitGauge.gameObject.activeSelf == true )
			{
				_bigBossPortraitGauge.UpdateGauge(  bossHp );
			}
		}

		public void RunPortraitScale()
		{
			// This and OnCompletePortraitScale start each other through iTween OnComplete, so the
			// portrait keeps growing to 1.1 in 0.25 s and shrinking back in 0.25 s until
			// StopPortraitScale.
			iTween.ScaleTo(_portraitImage.gameObject, iTween.Hash("scale", new Vector3(1.1f, 1.1f, 1.1f), "easeType", "easeInQuad", "time", 0.25f, "OnComplete", "OnCompletePortraitScale", "OnCompleteTarget", this.gameObject));
		}

		void OnCompletePortraitScale()
		{
			iTween.ScaleTo(_portraitImage.gameObject, iTween.Hash("scale", new Vector3(1.0f, 1.0f, 1.0f), "easeType", "linear", "time", 0.25f, "OnComplete", "RunPortraitScale", "OnCompleteTarget", this.gameObject));
		}
		
		public void StopPortraitScale()
		{
			// Scale is reset to 1 as well as the tween stopped, so the portrait does not stay at a
			// mid-pulse size.
			_portraitImage.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			iTween.Stop(_portraitImage.gameObject);
		}
		
		public void LifeState(bool isDie, bool isIniit)
		{
			// The flag is set before the tween starts, because the tween's completion handler
			// reads it for the final look; isIniit picks the instant path.
			_isDead = isDie;

			if (_isDead)
			{
				StartDieColorTween( _isDead, isIniit);
			}
			else
			{
				StartDieColorTween( _isDead, isIniit);
			}
		}
		
		public void UpdateRaidDamageGrade()
		{
			if( GameHandler.data.regionType != RegionType.Raid )
			{
				return;
			}

			// 레이드 에서만 				
			if( _damageGradeList.Count == 0 )				// 처음만 
			{
				// Thresholds load once and are read as descending limits for S, A, B and C at
				// indices 0 to 3.
				Util.GameContents.GetRaidDamageGradeList(ref _damageGradeList);
			}

			// 현재 보스에게 가한 데미지 계산후 적용하기
			float myDamage = 0;
			// Damage is raidTotalDamage plus the drop from raidBossHp to the HP of the first
			// red-team creature, counted only when positive. Example: thresholds 1000, 500, 200,
			// 100, raidBossHp 800, HP 650, total 300 give 150 + 300 = 450, which falls in the B
			// band (at least 200, under 500), so slot 2 shows.
			if( GameHandler.data.redTeamCreatures.Count > 0 && GSingleton<StorageDungeon>.instance.raidBossHp > GameHandler.data.redTeamCreatures[0].GetCreatureHp() )
			{
				myDamage = GSingleton<StorageDungeon>.instance.raidBossHp - GameHandler.data.redTeamCreatures[0].GetCreatureHp();
			}
			myDamage += GSingleton<StorageDungeon>.instance.raidTotalDamage;

			GameObject activeObj = null;
			RAID_DAMAGERANK	currentDamageRank  = RAID_DAMAGERANK.COUNT;
			if( myDamage >= _damageGradeList[0] )
			{
				activeObj = _raidDamageGradeIconGObjList[0];
				currentDamageRank  = RAID_DAMAGERANK.RANK_S;
			}
			else if(  myDamage >= _damageGradeList[1] &&  myDamage < _damageGradeList[0] )
			{
				activeObj = _raidDamageGradeIconGObjList[1];
				currentDamageRank  = RAID_DAMAGERANK.RANK_A;
			}
			else if(  myDamage  >= _damageGradeList[2] &&  myDamage  < _damageGradeList[1] )
			{
				activeObj = _raidDamageGradeIconGObjList[2];
				currentDamageRank  = RAID_DAMAGERANK.RANK_B;
			}
			else if(  myDamage  >= _damageGradeList[3] &&  myDamage < _damageGradeList[2] )
			{
				activeObj = _raidDamageGradeIconGObjList[3];
				currentDamageRank  = RAID_DAMAGERANK.RANK_C;
			}
			else					// 가장 작은 데미지
			{
				// Damage below the lowest threshold is shown as rank C too.
				activeObj = _raidDamageGradeIconGObjList[3];
				currentDamageRank  = RAID_DAMAGERANK.RANK_C;
			}

			// 현제의 랭크와 달라지면 이펙트 켜기
			if( currentDamageRank != _currentDamageRank )
			{
				// Icons change only when the rank changes; the stored rank starts as COUNT, so the
				// first call always shows one icon.
				for( int i = 0; i < _raidDamageGradeIconGObjList.Count; i++ )
				{
					_raidDamageGradeIconGObjList[i].SetActive(false);
				}
				activeObj.SetActive(true);

				_currentDamageRank = currentDamageRank;
			}
		}


		RAID_DAMAGERANK _currentDamageRank = RAID_DAMAGERANK.COUNT;



		public void EnableBigBossRageUI( bool isEnable )
		{
			_berserkStateGObject.SetActive( isEnable );
		}




		// 초상화 죽었을 때
		void StartDieColorTween(bool isDie, bool isIniit)
		{
			// On the init path the atlas is set at once. Otherwise the gray level tweens from 1.0
			// to 0.5 on death or 0.5 to 1.0 on revival over 0.15 s; revival swaps to the normal
			// atlas first so the brightening shows color, while death keeps it until
			// OnCompleteDieColorTween.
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
			// The same value goes to red, green and blue, so 0.5 tints the sprite half gray.
			_portraitImage.color = new Color(value,value,value);
		}
		
		void OnCompleteDieColorTween()
		{
			// The final look follows the current _isDead, so a LifeState call during the tween
			// still ends on the latest state.
			SetDieAtlas(_isDead);
			
			if(_isDead)
			{
				_portraitImage.color = new Color(0.5f,0.5f,0.5f);
			}
			else
			{
				_portraitImage.color = Color.white;
			}
		}
		
		void SetDieAtlas(bool isDead)
		{	
			// The branch below reads the _isDead field; the grayscale atlas is the normal atlas
			// name plus "_Grayscale", and an empty sprite name falls back to the placeholder in
			// both cases.
			string atlasFileName = string.Empty;
			string spriteName = string.Empty;
			
			
			if(_isDead)
			{
				// 크리처 포트레이트
				atlasFileName = TableCreature.GetIngamePotraitAtlasName( _creaturegamedata.creaturedata.tableIndex );
				atlasFileName += "_Grayscale";
				spriteName = TableCreature.GetInGamePortraitName(_creaturegamedata.creaturedata.tableIndex);
					
				if(string.IsNullOrEmpty(spriteName))
				{
					spriteName = "ui_portrait_none";
				}
			}
			else
			{
				// 크리처 포트레이트
				atlasFileName = TableCreature.GetIngamePotraitAtlasName(_creaturegamedata.creaturedata.tableIndex);
				spriteName = TableCreature.GetInGamePortraitName(_creaturegamedata.creaturedata.tableIndex);
				
				if(string.IsNullOrEmpty(spriteName))
				{
					spriteName = "ui_portrait_none";
				}
					
			}
			
			Util.ATLAS.ChangeAtlasWithSprite(_portraitImage, atlasFileName, spriteName);
		}
	}
}
