using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using creatures;
using static creatures.Response;

namespace Creatures
{
	public class UpgradeDirectionPopup : PopupBase
	{
		// 패밀리 노드 밑에 위치하는 Child Parts
		public enum ChildParts
		{
			/// <summary>
			/// These are GetPart indexes. Done is implicitly 4 and must stay right after Direction.
			/// </summary>
			Direction = 3,
			Done,
		}
		
		public   GameObject _upgradeBg;							// 출시 연출 프리팹
		public   AudioClip _gacha_levelup;						// 출시 준비 효과음
		public   AudioClip _gacha_result_01;					// 출시 노맵 효과음
		public   AudioClip _gacha_result_02;					// 출시 위대 효과음
		public   AudioClip _gacha_result_03;					// 출시 궁극 효과음

		private  GameObject   _renderTex_01;					// 출시 뒤에 출력할 이미지 
		private  AudioSource  _bgm_01;							// bgm_boss_battle 음악
		private  AudioSource  _p_audio;							// 연출 오디오 

		private  GameObject   _upgradebg_01;					// 출시 연출 프리팹 Clone	
		private  GameObject   _upGrade;							// 출시 배경
		private  GameObject   _effLower;						// 출시 아래 이펙트 
		private  GameObject   _illust;							// 출시 캐릭터 일러스트
		private  UILabel      _upgrade_text;					// 출시 종류
		private  UILabel      _upgrade_text_bg;					// 출시 종류 BG
		private  GameObject   _upgrade_gague;					// 출시 게이지
		private  GameObject   _upgrade_gague_bg;				// 출시 게이지 Bg
		private  GameObject   _upgrade_gague_level;				// 출시 레벨
		private  GameObject   _upgrade_gague_level_shadow;		// 출시 레벨 그림자
		private  GameObject   _upgrade_gague_exp;				// 출시 경험치 
		private  GameObject   _directionParent;					// 출시 진행 패밀리 노드
		private  UIButton     _done;							// 출시 다운 버튼 

		private  CreatureData _target;							// 출시한 캐릭터  
		private  float        _gainExp;							// 얻은 경험치 
		private  UpgradeType  _upgradeType = UpgradeType.NORMAL_UPGRADE;		// 출시 종류 초기값 NORMAL_UPGRADE


		public override void OnInitialize ()
		{
			// BoxCollider, 씬뒤에 배경은 클릭되서 사용하지 못하게 막는다.
			this.GetComponent<BoxCollider>().enabled = true;
			_directionParent = GetPart<GameObject>(ChildParts.Direction);
			_done = GetPart<UIButton>(ChildParts.Done);     				// 출시 다운 버튼 
			// 다운 버튼에 닫기 이벤트 등록
			{
				// Clear comes before Add so repeated initialization cannot register ClosePopup
				// twice.
				_done.onClick.Clear ();
				EventDelegate.Add (_done.onClick, ClosePopup);
			}
		}
		

		void Update ()
		{
			if ( MonoSingleton<TutorialHandler>.instance.isOpenGambleDirection == true ) {
				return;
			}
			// Escape works only while Done is visible, so the back key follows the same gate as
			// the button. It closes the last popup, which is not necessarily this one.
			if ( _done.gameObject.activeSelf == false ) {
				return ;
			}
			
			if (Application.platform == RuntimePlatform.WindowsEditor ||
			    Application.platform == RuntimePlatform.OSXEditor ||
			    Application.platform == RuntimePlatform.Android) {
				if ( Input.GetKeyUp(KeyCode.Escape) ) {	
					PopupBase.CloseLastPopup();
				}
			}
		}

		public void OpenDirection(CreatureData target, UpgradeType type, int gainExp)
		{
			// 팝업을 활성화 
			base.OpenPopup(false);
			// 연출하는 도중에 팝업 가능하면 안된다. (cs에 업그레이드 완료 응답이 다른 팝업을 아이들 팝업을 여는 경우가 발생한다.)
			ContentsViewBase._backController.isNotBackKey = true;
			// 출시할 타겟 설정
			_target = target;
			// 출시에 끝나는 Done button 끄기
			_done.gameObject.SetActive(false);
			// 원하는 경험치 
			int rateTableNo = TableInitData.GetEnforceRateTableNo (1);
			// Multiplier on the gained experience. For example, a gainExp of 100 becomes 150 for
			// GREAT, 200 for SUPER and 100 otherwise.
			float gainExpValue = 1f;
			if ( type == UpgradeType.GREAT_UPGRADE ) {
				gainExpValue = 1.5f;
			}
			else if ( type == UpgradeType.SUPER_UPGRADE ) {
				gainExpValue = 2.0f;
			}
			_gainExp = gainExp * gainExpValue;

			// 출시의 종류 결정 
			_upgradeType = type;

			// 출시 Clone, 연출 프리팹 생성
			_upgradebg_01 = NGUITools.AddChild(this._directionParent, _upgradeBg);
			
			
			// 배경색 변경 
			{
				Color ScreenFrom = new Color (1f, 1f, 1f, 1f);
				Color ScreenTo = new Color (1f, 1f, 1f, 0f);
				MonoSingleton<Directors>.instance.ScreenColorTo (ScreenFrom, ScreenTo, 1f, 0f);
			}
			// Sound, BGM 설정 
			{
				// This requires a scene object named "BGM" with an AudioSource, or it throws.
				this._bgm_01 = GameObject.Find("BGM").gameObject.transform.GetComponent<AudioSource>();		// bgm_boss_battle 음악
				this._p_audio = this.transform.GetComponent<AudioSource> ();
			}
			// 출시 연출 Clone 구성
			{
				// 화면에 보이는 출시 구성 요소
				this._upGrade 					= this._upgradebg_01.transform.GetChild(3).transform.GetChild(0).gameObject;	// 출시 배경
				// The child indexes follow the upgrade prefab's hierarchy. Reordering the prefab
				// breaks these lookups.
				this._effLower 					= this._upgradebg_01.transform.GetChild(1).gameObject;				 			// 출시 아래 이펙트
				this._illust						= this._upgradebg_01.transform.Find("Creature_Obj").gameObject.transform.GetChild(0).gameObject;		// 출시 캐릭터 이미지 

					
				this._upgrade_text 				= this._upGrade.transform.GetChild(0).transform.GetComponent<UILabel>();			// 출시 종류 
				this._upgrade_text_bg 			= this._upgrade_text.transform.GetChild(0).transform.GetComponent<UILabel>();		// 출시 종류 BG
				this._upgrade_gague				= this._upGrade.transform.GetChild(1).gameObject;									// 출시 게이지
				this._upgrade_gague_bg			= this._upgrade_gague.transform.GetChild(0).gameObject;								// 출시 게이지 Bg
				this._upgrade_gague_level		= this._upgrade_gague.transform.GetChild(1).gameObject;								// 출시 레벨
				this._upgrade_gague_level_shadow = this._upgrade_gague_level.transform.GetChild(0).gameObject;					// 출시 레벨 그림자
				this._upgrade_gague_exp  			= this._upgrade_gague.transform.GetChild(2).gameObject;								// 출시 경험치 
			}

			// 출시 연출 시작하기
			this.StartCoroutine("RunAni");
			// Both coroutines are started by name so ClosePopup can stop them with the same
			// strings.
			this.StartCoroutine("DirectionGage");
		}
		
		private IEnumerator DirectionGage()
		{
			// UI 설정 
			UISprite gage = _upgrade_gague.GetComponent<UISprite>();
			UILabel level = _upgrade_gague_level.GetComponent<UILabel>();
			UILabel levelShadow = _upgrade_gague_level_shadow.GetComponent<UILabel>();
			UILabel exp 	= _upgrade_gague_exp.GetComponent<UILabel>();
			
			// 생명체 데이터
			int 	curLevel	= _target.level;
			// For example, a table max of 30 with transcendence level 2 gives 32.
			int maxLevel = TableCreature.GetMaxLevel (_target.tableIndex) + (_target.transcendenceLevel);
			float 	curExp		= _target.curLevelExp;
			float 	nextExp 	= TableCreature.GetExpFromExpTable( _target.tableIndex, _target.level, _target.transcendenceLevel );
			int tableIndex = _target.tableIndex;

			// UI 텍스트 설정
			gage.fillAmount 	= curExp / nextExp;
			exp.text 	= string.Format("{0}/{1}", (int)curExp, (int)nextExp);
			level.text 		= curLevel.ToString();
			levelShadow.text = curLevel.ToString();
			
			yield return new WaitForSeconds(2.0f);
			// -1 marks nothing to add, so the loop draws once and exits. A non-positive gain is
			// stored as 0.
			float curGatherExp = -1;
			if( 0 < _gainExp )
			{
				curGatherExp = _gainExp;
				// 회전으로 넘어간다.(경험치 범위 (0~최대)내 일때만 넘어간다.)
			}
			else {
				_gainExp = 0;
			}
			while(true)
			{
				// At max level the remaining gain is discarded, and the gauge shows full with the
				// "Max" text.
				if (maxLevel <= curLevel) {
					curGatherExp = -1f;
					gage.fillAmount = 1f;
					
					exp.text = Localization.Get ("Max");
				} else {
					// UI 텍스트 설정
					gage.fillAmount 	= curExp / nextExp;
					exp.text 	= string.Format("{0}/{1}", (int)curExp, (int)nextExp);
				}

				// The loop ends when less than 1 remains, so any fractional part of the gain is
				// never added.
				if (curGatherExp < 1) {
					break;
				}
				// The gain fills at about half its total per second, with at least 1 per frame.
				// For example, a gain of 1000 at a 0.02 s frame adds 10 per frame.
				int expTick = (int)(Time.deltaTime * (_gainExp * 0.5f));
				if (expTick < 1) {
					expTick = 1;
				}
				// The final tick is clipped so curGatherExp never drops below 0.
				if (curGatherExp - expTick < 0) {
					expTick = (int)(curGatherExp);
				}
				curExp += expTick;
				curGatherExp -= expTick;
				// 경험치가 넘어가면 레벨 업
				if (curExp >= nextExp)
				{
					// At most one level-up happens per frame. Any excess stays in curExp and is
					// checked again on the next frame.
					curExp	-= nextExp;
					curLevel++;
					level.text = curLevel.ToString();
					levelShadow.text = curLevel.ToString();
					nextExp  = TableCreature.GetExpFromExpTable( tableIndex, curLevel,  _target.transcendenceLevel);
				}
				
				// Waits one frame.
				yield return 0;
			}
		}


		// 연출 시퀀스 
		private IEnumerator RunAni()
		{
			// 출시 시점 BGM 정지, 연출 효과음 시작 BGM은 다시 시작된다. 
			_bgm_01.volume = 0;

			// Prefab 구성 요소
			// 출시
			_upgradebg_01.name = "upgrade_001";
			this._upGrade.SetActive (true);

			//  캐릭터 이미지 
			Util.ATLAS.ChangeAtlasWithSprite(this._illust.transform.GetComponent<UISprite>(), 
			                                 TableCreature.GetIllustAtlasName(_target.tableIndex), 
			                                 TableCreature.GetIllustName(_target.tableIndex) );

			// 아래 이펙트 중 마지막 이펙트 비활성화
			GameObject creature_eff_02 = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_powerup_02.prefab", _effLower.transform);
			// This effect stays hidden until the end of RunAni.
			creature_eff_02.SetActive (false);
			// 배경색 상태 설정
			Color col_From = new Color (1f, 1f, 1f, 1f);
			Color col_To   = new Color (1f, 1f, 1f, 0f);

			// 출시 애니메이션 재생 
			if (this._upgradeType == UpgradeType.GREAT_UPGRADE) {
				// 출시 종류 변경 
				this._upgradebg_01.transform.GetChild (3).transform.GetComponent<Animator> ().Play ("ani_Upgrade_Bg_02");
				// 출시 종류 텍스트 변경
				this._upgrade_text.text 		= Localization.Get ("GREAT");
				this._upgrade_text_bg.text 	= Localization.Get ("GREAT");
				// 출시 게이지 변경 
				this._upgrade_gague.transform.GetComponent<UISprite> ().spriteName 	= "img_gague_great";
				this._upgrade_gague_bg.transform.GetComponent<UISprite> ().spriteName = "img_gague_great_bg";
				// 대기
				yield return new WaitForSeconds (1.0f);
				
				// 최종 형태 색상 이펙트 
				GameObject creature_eff_01 = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_powerup_01.prefab", _upgradebg_01.transform);
				// The name lets ResultGambleDirection find and destroy this effect. Exactly one
				// branch creates it.
				creature_eff_01.name = "_gacha_eff_01";
				creature_eff_01.transform.localPosition = new Vector3(0f, -90f, 0f);
				
				// 위대 효과음 재생
				Util.SOUND.PlaySound (_p_audio, _gacha_levelup, true);
				
				iTween.ShakePosition(_upgrade_gague, iTween.Hash("y",5f,"time",2.6f));
				// During the tutorial direction Done stays hidden, so the popup closes only after
				// RunAni finishes.
				if ( MonoSingleton<TutorialHandler>.instance.isOpenDirection == false ) {
					// 다운 버튼 활성
					_done.gameObject.SetActive (true);
				}

				yield return new WaitForSeconds (2.4f);
				
				// 배경색 변경 
				MonoSingleton<Directors>.instance.ScreenColorTo (col_To, col_From, 0.5f, 0f);
				MonoSingleton<Directors>.instance.ScreenColorTo (col_From, col_To, 0.5f, 0.5f);
				yield return new WaitForSeconds (0.5f);
				
				// 위대 결과 효과음
				Util.SOUND.PlaySound (_p_audio, _gacha_result_02, true);
			} 
			else if (this._upgradeType == UpgradeType.SUPER_UPGRADE) {
				// 출시 종류 변경 
				this._upgradebg_01.transform.GetChild (3).transform.GetComponent<Animator> ().Play ("ani_Upgrade_Bg_03");
				// 출시 종류 텍스트 변경
				this._upgrade_text.text 		= Localization.Get ("SUPER");
				this._upgrade_text_bg.text 	= Localization.Get ("SUPER");
				// 출시 게이지 변경 
				this._upgrade_gague.transform.GetComponent<UISprite> ().spriteName 	= "img_gague_super";
				this._upgrade_gague_bg.transform.GetComponent<UISprite> ().spriteName = "img_gague_super_bg";
				// 대기
				yield return new WaitForSeconds (1.0f);
				
				// 최종 형태 색상 이펙트 
				GameObject creature_eff_01 = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_powerup_01.prefab", _upgradebg_01.transform);
				creature_eff_01.name = "_gacha_eff_01";
				creature_eff_01.transform.localPosition = new Vector3(0f, -90f, 0f);
				
				// 궁극 효과음 재생
				Util.SOUND.PlaySound (_p_audio, _gacha_levelup, true);
				
				iTween.ShakePosition(_upgrade_gague, iTween.Hash("y",10f,"time",2.6f));
				if ( MonoSingleton<TutorialHandler>.instance.isOpenDirection == false ) {
					// 다운 버튼 활성
					_done.gameObject.SetActive (true);
				}

				yield return new WaitForSeconds (2.4f);
				
				// 배경색 변경 
				MonoSingleton<Directors>.instance.ScreenColorTo (col_To, col_From, 0.5f, 0f);
				MonoSingleton<Directors>.instance.ScreenColorTo (col_From, col_To, 0.5f, 0.5f);
				yield return new WaitForSeconds (0.5f);
				
				// 궁극 결과 효과음
				Util.SOUND.PlaySound (_p_audio, _gacha_result_03, true);
			}
			else {
				// 노맵
				this._upgradebg_01.transform.GetChild (3).transform.GetComponent<Animator> ().Play ("ani_Upgrade_Bg_01");
				// 출시 종류 텍스트 변경
				this._upgrade_text.text 		= Localization.Get ("NORMAL");
				this._upgrade_text_bg.text 	= Localization.Get ("NORMAL");
				// 출시 게이지 변경 
				this._upgrade_gague_bg.transform.GetComponent<UISprite> ().spriteName = "img_gague_normal_bg";
				// 대기
				yield return new WaitForSeconds (1.0f);
				
				// 최종 형태 색상 이펙트 
				GameObject creature_eff_01 = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_powerup_01.prefab", _upgradebg_01.transform);
				creature_eff_01.name = "_gacha_eff_01";
				creature_eff_01.transform.localPosition = new Vector3(0f, -90f, 0f);
				
				// 노맵 효과음 재생
				Util.SOUND.PlaySound (_p_audio, _gacha_levelup, true);
				
				if ( MonoSingleton<TutorialHandler>.instance.isOpenDirection == false ) {
					// 다운 버튼 활성
					_done.gameObject.SetActive (true);
				}

				yield return new WaitForSeconds (2.4f);

				// 배경색 변경 
				MonoSingleton<Directors>.instance.ScreenColorTo (col_To, col_From, 0.5f, 0f);
				MonoSingleton<Directors>.instance.ScreenColorTo (col_From, col_To, 0.5f, 0.5f);
				yield return new WaitForSeconds (0.5f);

				// 노맵 결과 효과음
				Util.SOUND.PlaySound (_p_audio, _gacha_result_01, true);
			}
			
			yield return new WaitForSeconds (0.5f);
			// 아래 이펙트 중 마지막 이펙트 활성화
			creature_eff_02.SetActive (true);
			creature_eff_02.transform.localPosition = new Vector3(0f, -60f, 0f);

			// 연출 마무리까지 기다리기
			yield return new WaitForSeconds (2.1f);
			
			// 연출 마무리 함수 시작
			this.StartCoroutine("ResultGambleDirection");
		}

		/// <summary>
		/// The Done button and Escape both end up here. It stops the animation and gauge and runs
		/// the closing sequence, which calls base.ClosePopup at its end.
		/// </summary>
		public override void ClosePopup() 
		{
			base.StopCoroutine("RunAni");
			base.StopCoroutine("DirectionGage");
			base.StartCoroutine("ResultGambleDirection");
		}

		// 연출 결과 출력 시퀀스 
		private IEnumerator ResultGambleDirection()
		{	
			// 이중 클릭 방지를 위해 다운버튼 비활성화 
			_done.gameObject.SetActive (false);
			
			// bgm_01 참조 가져오기
			AudioSource bgm_01 = GameObject.Find("BGM").gameObject.transform.GetComponent<AudioSource>();		// bgm_boss_battle 음악
			// 배경색 변경 
			{
				Color ScreenFrom = new Color (0f, 0f, 0f, 0f);
				Color ScreenTo 	= new Color (0f, 0f, 0f, 1f);
				MonoSingleton<Directors>.instance.ScreenColorTo (ScreenFrom, ScreenTo, 0.5f, 0f);
				MonoSingleton<Directors>.instance.ScreenColorTo (ScreenTo, ScreenFrom, 0.5f, 0.5f);
			}

			// 배치되어 이펙트 프리팹 제거
			Destroy (_upgradebg_01.transform.Find("_gacha_eff_01").gameObject);
			
			// 연출 마무리
			yield return new WaitForSeconds (0.5f);
			
			// BGM 다시 시작
			bgm_01.volume = 0.5f;
			
			// 뽑기 연출 프리팹 제거
			GameObject.Destroy(_upgradebg_01);
			
			if ( MonoSingleton<TutorialHandler>.instance.isOpenDirection == false ) {
				// This checks the stored _target.level, not the animated level in DirectionGage.
				if ( _target.level >= (TableCreature.GetMaxLevel (_target.tableIndex) + _target.transcendenceLevel) ) {
					IsMaxLevelToBackView ();
				}
			}
			
			// 뽑기 마무리 
			yield return new WaitForSeconds (0.5f);

			if ( MonoSingleton<TutorialHandler>.instance.isOpenDirection == true ) {
				MonoSingleton<TutorialHandler>.instance.isOpenDirection = false;
			}
			
			// 연출 마무리
			ContentsViewBase._backController.isNotBackKey = false;
			base.ClosePopup();

			System.GC.Collect ();
		}

		// 출시 결과 창
		void IsMaxLevelToBackView()
		{
			{
				GSingleton<DirectionFlags>.instance.AddMaxLevel (_target.tableIndex);
				GSingleton<StorageUser>.instance.creatureMaxLevelData.SetChangeBookData (_target.tableIndex);

				// This removes the top view and reopens the one beneath it. openViewList needs at
				// least two entries here.
				ContentsViewBase.openViewList.RemoveAt(ContentsViewBase.openViewList.Count - 1);
				ContentsViewBase.openViewList[ContentsViewBase.openViewList.Count- 1].OpenView();
				CreaturePopup creaturePopup 	= (CreaturePopup)PopupBase.GetPopup (PopupUINo.CreaturePopup);
				creaturePopup.OpenPopup (_target);
			}
		}
	}
}
