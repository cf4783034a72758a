/*
 * Plays the creature-mix result animation inside a popup, then either returns the player to the
 * previous view with the new creature shown or hands a creature to the Mix view for a remix.
 * OpenDirection stores the base, sacrifice and reward creatures, locks the back key and starts the
 * RunAni coroutine. RunAni instantiates the _mixBg prefab under the direction parent, fills its
 * sprites and labels, and times the fades, sounds and the reward's rarity star. Closing by Done,
 * by Escape, or automatically for recipe mixes stops RunAni and runs ResultGambleDirection, which
 * fades out, destroys the instance and opens the reward in CreaturePopup. The remix button checks
 * the gem cost, tears the animation down at once and calls the Mix view instead.
 */
using System.Collections;
using UnityEngine;
using Enum = System.Enum;
using System;

namespace Creatures
{
	public class MixDirectionPopup : PopupBase 
	{
		/// <summary>
		/// Values are indices passed to GetPart. Direction is 3, so Skip, Done and ReMix become 4,
		/// 5 and 6, while GemCost is 0.
		/// </summary>
		public enum ChildParts
		{
			Direction = 3,
			Skip,
			Done,
			ReMix,
			GemCost = 0
		}
		
		private GameObject _directionParent;
		
		private UIButton _done;
		
		/// <summary>
		/// Set by OpenDirection before RunAni reads them. Of the three rarity fields below, RunAni
		/// reads only _rewardRarity, which picks the star and the result sound.
		/// </summary>
		private CreatureData _baseCreatureData;
		
		private CreatureData _sacrificeCreatureData;
		
		private CreatureData _rewardCreatureData;
		
		private int _baseRarity;
		
		private int _sacrificeRarity;
		
		private int _rewardRarity;
		
		/// <summary>
		/// Prefab instantiated once per run. RunAni depends on its child layout: a Creature_Obj
		/// child holding illustrations and stones, and child 1 used as the effect parent.
		/// </summary>
		public GameObject _mixBg;
		
		public AudioClip _mix_start_01;
		
		/// <summary>
		/// _mix_result_01 plays for reward rarity 1 and 2, _mix_result_02 for rarity 3, and
		/// _mix_result_03 for rarity 4 through 8.
		/// </summary>
		public AudioClip _mix_result_01;
		
		public AudioClip _mix_result_02;
		
		public AudioClip _mix_result_03;
		
		private UIButton m_ReMixButton;

		// 임시 룰 생물 타입이면 제분 안되게~~
		private bool recipe_creature=false;

		private UILabel m_ReMixCost;

		/// <summary>
		/// Set through ReMixCrature. When it is non-null, ReMixButton remixes this creature instead
		/// of the reward.
		/// </summary>
		CreatureData _ReMixCreatureData;

		public override void OnInitialize()
		{
			BoxCollider boxCollider =  transform.GetComponent<BoxCollider>();
			boxCollider.enabled = true;
			
			// 연출 부모 
			_directionParent = GetPart<GameObject>(ChildParts.Direction);
			
			// 닫으 게이트 
			_done = GetPart<UIButton>(ChildParts.Done);
			// Clearing first leaves ClosePopup as the only Done handler, even if OnInitialize runs
			// again.
			_done.onClick.Clear();
			EventDelegate.Add(_done.onClick, ClosePopup);
			
			// ReMix재합성 게이트 
			m_ReMixButton = GetPart<UIButton>(ChildParts.ReMix);
			EventDelegate.Add(m_ReMixButton.onClick, ReMixButton);
			m_ReMixButton.gameObject.SetActive(false);
			// The first UILabel under the remix button holds the gem cost that OpenDirection
			// writes.
			m_ReMixCost = UI.GetUIChildList<UILabel>(m_ReMixButton.gameObject)[0];

			// 버튼 없앰
			UIButton skip_button = GetPart<UIButton>(ChildParts.Skip);
			skip_button.gameObject.SetActive(false);
		}

		// 뒤로가기버튼~~~

		private void Update()
		{
			// Escape only works outside the gamble-direction tutorial and while Done is visible.
			// The close paths hide Done, and RunAni shows it again only once the result is on
			// screen.
			if(MonoSingleton<TutorialHandler>.instance.isOpenGambleDirection)
			{
				return;
			}

			if(_done.gameObject.activeSelf == false)
			{
				return;
			}

			// Escape is checked only in the Windows and macOS editors and on Android.
			if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.Android)
			{
				if(Input.GetKeyDown(KeyCode.Escape))
				{
					CloseLastPopup();
				}
			}

		}

		// 합성 연출 호출 
		public void OpenDirection(CreatureData baseCreatureData, CreatureData sacrificeCreatureData, CreatureData rewardCreatureData, bool _recipe_check)
		{
			// 부모호출 
			OpenPopup (false);
			// The remix button starts hidden every run. RunAni decides at its end whether to show
			// it.
			m_ReMixButton.gameObject.SetActive (false);
			
			// 뒤로 가기 못하게 막자 
			ContentsViewBase._backController.isNotBackKey = true;
			
			recipe_creature = _recipe_check;
			
			_baseCreatureData = baseCreatureData;
			_baseRarity = TableCreature.GetRarity(baseCreatureData.tableIndex);
			_sacrificeCreatureData = sacrificeCreatureData;
			_sacrificeRarity = TableCreature.GetRarity(sacrificeCreatureData.tableIndex);	
			_rewardCreatureData = rewardCreatureData;
			_rewardRarity = TableCreature.GetRarity(rewardCreatureData.tableIndex);
			if(recipe_creature)
			{
				m_ReMixButton.gameObject.SetActive(false);
			}
			else if(MonoSingleton<TutorialHandler>.instance.isRunTutorial == true)
			{
				m_ReMixButton.gameObject.SetActive(false);
			}
			else
			{
				// Cost chain: the base creature's rarity gives a remix result rate, and that rate
				// gives a shop buy cost. A cost of 50 shows "x50". ReMixButton recomputes the same
				// chain before checking gems.
				m_ReMixCost.text = "x" + TableShop.GetBuyCostAmount(TableCreatureMix.GetRemixResultRate(TableCreature.GetRarity(baseCreatureData.tableIndex)));
			}
			
			
			
			// 튜토리얼 처리 
			if(MonoSingleton<TutorialHandler>.instance.isOpenDirection == true)
			{
	
				// During the mix tutorial, the tutorial is marked complete and Done is hidden.
				// Through the Update check, this also blocks Escape until RunAni shows Done again.
				MonoSingleton<TutorialHandler>.instance.SetCompleteTutorial(TutorialNo.CreatureMix);
				MonoSingleton<TutorialHandler>.instance.HideDirect();
				_done.gameObject.SetActive(false);
			}
			
			// Started by name so that ClosePopup and ReMixButton can stop it with
			// StopCoroutine("RunAni").
			StartCoroutine("RunAni");
		}

		/// <summary>
		/// Timeline: a 0.5 s fade from black, 1 s, the start sound, 3.2 s, a white flash, 0.5 s,
		/// the swap to the reward, 0.5 s, then the second animation, element effect, star and
		/// buttons. A final 3.5 s wait matters only for recipe mixes.
		/// </summary>
		private IEnumerator RunAni()
		{
			// 대박인 경우, 일반인경우, 더욱 대박인 경우 그럼 3가지..
			
			// 화면 밝아졌다가~~ 
			Color colFrom_01 = new Color(0.0f, 0.0f, 0.0f, 1.0f);
			Color colTo_01 = new Color(0.0f, 0.0f, 0.0f, 0.0f);
			MonoSingleton<Directors>.instance.ScreenColorTo(colFrom_01, colTo_01, 0.5f, 0.0f);
			
			// The BGM is silenced for the animation and set back to 0.5 in ResultGambleDirection.
			// A GameObject named BGM must exist.
			AudioSource bgm_01 = GameObject.Find("BGM").gameObject.transform.GetComponent<AudioSource>();
			bgm_01.volume = 0.0f;
			AudioSource p_audio = transform.GetComponent<AudioSource>();

			// The instance becomes a child of _directionParent. Both close paths later find it as
			// child 0 and destroy it.
			GameObject mixBg_01 = NGUITools.AddChild(_directionParent, _mixBg);
			mixBg_01.name = "mixBg_001";

			// Creature_Obj children 0–2 are the reward, base and sacrifice illustrations, and 3–4
			// are the base and sacrifice stones. Under illust_01, children 0–7 are the stars for
			// rarity 1–8, and 8–9 are the name and race labels.
			GameObject reinobj = mixBg_01.transform.FindChild("Creature_Obj").gameObject;
			GameObject illust_01 = reinobj.transform.GetChild(0).gameObject;
			GameObject illust_02 = reinobj.transform.GetChild(1).gameObject;
			GameObject illust_03 = reinobj.transform.GetChild(2).gameObject;
			GameObject stone_01 = reinobj.transform.GetChild(3).gameObject;
			GameObject stone_02 = reinobj.transform.GetChild(4).gameObject;
			GameObject star_01 = illust_01.transform.GetChild(0).gameObject;
			GameObject star_02 = illust_01.transform.GetChild(1).gameObject;
			GameObject star_03 = illust_01.transform.GetChild(2).gameObject;
			GameObject star_04 = illust_01.transform.GetChild(3).gameObject;
			GameObject star_05 = illust_01.transform.GetChild(4).gameObject;
			GameObject star_06 = illust_01.transform.GetChild(5).gameObject;
			GameObject star_07 = illust_01.transform.GetChild(6).gameObject;
			GameObject star_08 = illust_01.transform.GetChild(7).gameObject;
			
			GameObject effLower = mixBg_01.transform.GetChild(1).gameObject;
			
			Util.ATLAS.ChangeAtlasWithSprite(illust_01.transform.GetComponent<UISprite>(), TableCreature.GetIllustAtlasName(_rewardCreatureData.tableIndex), TableCreature.GetIllustName(_rewardCreatureData.tableIndex));
			Util.ATLAS.ChangeAtlasWithSprite(illust_02.transform.GetComponent<UISprite>(), TableCreature.GetIllustAtlasName(_baseCreatureData.tableIndex), TableCreature.GetIllustName(_baseCreatureData.tableIndex));
			Util.ATLAS.ChangeAtlasWithSprite(illust_03.transform.GetComponent<UISprite>(), TableCreature.GetIllustAtlasName(_sacrificeCreatureData.tableIndex), TableCreature.GetIllustName(_sacrificeCreatureData.tableIndex));
			stone_01.transform.GetComponent<UISprite>().spriteName = TableCreature.GetAppearImgName(_baseCreatureData.tableIndex);
			stone_02.transform.GetComponent<UISprite>().spriteName = TableCreature.GetAppearImgName(_sacrificeCreatureData.tableIndex);
			
			UILabel c_name = illust_01.transform.GetChild(8).gameObject.transform.GetComponent<UILabel>();
			UILabel ctype_name = illust_01.transform.GetChild(9).gameObject.transform.GetComponent<UILabel>();
			
			string creature_name = Util.GameContents.GetCreatureGradeColorName(_rewardCreatureData.tableIndex);
			string creature_type_name = TableCreature.GetRace(_rewardCreatureData.tableIndex).ToString();
			
			c_name.text = creature_name;
			ctype_name.text = creature_type_name;
			
			mixBg_01.transform.GetComponent<Animator>().Play("ani_Mix_Bg_02");
			
			yield return new WaitForSeconds(1.0f);

			Util.SOUND.PlaySound(p_audio, _mix_start_01);
			
			yield return new WaitForSeconds(3.2f);
			
			Color colFrom_02 = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			Color colTo_02 = new Color(1.0f, 1.0f, 1.0f, 0.0f);
			
			// The first stone takes the reward's appearance image while the screen goes white.
			stone_01.transform.GetComponent<UISprite>().spriteName = TableCreature.GetAppearImgName(_rewardCreatureData.tableIndex);
			// The first call fades white from clear to opaque over 0.5 s, and the wait below
			// matches it, so the illustrations swap after that fade. The second call fades back
			// out.
			MonoSingleton<Directors>.instance.ScreenColorTo(colTo_02, colFrom_02, 0.5f , 0.0f);
			MonoSingleton<Directors>.instance.ScreenColorTo(colFrom_02, colTo_02, 0.5f , 0.5f);
			
			yield return new WaitForSeconds(0.5f);
			
			illust_01.SetActive (true);
			illust_02.SetActive (false);
			illust_03.SetActive (false);
			stone_01.SetActive (false);
			stone_02.SetActive (false);
			
			yield return new WaitForSeconds(0.5f);
			
			mixBg_01.transform.GetComponent<Animator>().Play("ani_Mix_Bg_03");

			// 여기서 속성에 따른 이펙을 쏴주자 
			ElementalType type = TableCreature.GetElemental(_rewardCreatureData.tableIndex);
			if(type == ElementalType.Fire)
			{
				GameObject creature_eff_02 =  ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_gotcha_fire.prefab", effLower.transform);
				creature_eff_02.name = "_gacha_eff_02";
				
			}
			
			if(type == ElementalType.Water)
			{
				GameObject creature_eff_02 =  ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_gotcha_water.prefab", effLower.transform);
				creature_eff_02.name = "_gacha_eff_02";
				
			}
			
			if(type == ElementalType.Forest)
			{
				GameObject creature_eff_02 =  ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_gotcha_forest.prefab", effLower.transform);
				creature_eff_02.name = "_gacha_eff_02";
				
			}
			
			if(type == ElementalType.Light)
			{
				GameObject creature_eff_02 =  ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_gotcha_light.prefab", effLower.transform);
				creature_eff_02.name = "_gacha_eff_02";
				
			}
			
			if(type == ElementalType.Dark)
			{
				GameObject creature_eff_02 =  ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_gotcha_dark.prefab", effLower.transform);
				creature_eff_02.name = "_gacha_eff_02";
			}
			
			// Child index rarity−1 picks the star object for that rarity, together with the
			// transcendence level. For example, rarity 4 uses child 3 (star_04).
			Util.GameContents.GetOneStarImgName(illust_01.transform.GetChild((_rewardRarity-1)), _rewardCreatureData.transcendenceLevel);

			// Only rarities 1 to 8 show a star and play a sound. Any other value shows neither.
			if(_rewardRarity == 1)
			{
				star_01.SetActive(true);
				Util.SOUND.PlaySound(p_audio, _mix_result_01);
				
			}
			
			if(_rewardRarity == 2)
			{
				star_02.SetActive(true);
				Util.SOUND.PlaySound(p_audio, _mix_result_01);
				
			}
			
			if(_rewardRarity == 3)
			{
				star_03.SetActive(true);
				Util.SOUND.PlaySound(p_audio, _mix_result_02);
				
			}
			
			if(_rewardRarity == 4)
			{
				star_04.SetActive(true);
				Util.SOUND.PlaySound(p_audio, _mix_result_03);
				
			}
			
			if(_rewardRarity == 5)
			{
				star_05.SetActive(true);
				Util.SOUND.PlaySound(p_audio, _mix_result_03);
				
			}
			
			if(_rewardRarity == 6)
			{
				star_06.SetActive(true);
				Util.SOUND.PlaySound(p_audio, _mix_result_03);
				
			}
			
			if(_rewardRarity == 7)
			{
				star_07.SetActive(true);
				Util.SOUND.PlaySound(p_audio, _mix_result_03);
				
			}
			
			if(_rewardRarity == 8)
			{
				star_08.SetActive(true);
				Util.SOUND.PlaySound(p_audio, _mix_result_03);
				
			}
			
			illust_01.transform.GetChild(8).gameObject.SetActive(true);
			illust_01.transform.GetChild(9).gameObject.SetActive(true);
			_done.gameObject.SetActive(true);

			// 튜토리얼 , 제련 소재인 경우 처리 
			// 제분 버튼 보여주기 
			if(recipe_creature == true || MonoSingleton<TutorialHandler>.instance.isRunTutorial ==true)
			{
				m_ReMixButton.gameObject.SetActive(false);
			}
			else
			{
				m_ReMixButton.gameObject.SetActive(true);
			}
			
			// 튜토리얼 처리! 
			if(MonoSingleton<TutorialHandler>.instance.isRunTutorial == true)
			{
				MonoSingleton<TutorialHandler>.instance.SetActiveBackCollider(false);
			}
			
			// After this wait, recipe mixes close on their own. Other mixes wait for Done, Escape
			// or remix.
			yield return new WaitForSeconds(3.5f);

			if(recipe_creature == true)
			{
				ClosePopup();
			}
		}

		/// <summary>
		/// Stops RunAni in case the popup is closed mid-animation. base.ClosePopup runs at the end
		/// of ResultGambleDirection, not here.
		/// </summary>
		public override void ClosePopup ()
		{
			StopCoroutine("RunAni");
			StartCoroutine ("ResultGambleDirection");
		}
		
		private IEnumerator ResultGambleDirection()
		{
			// Both buttons are hidden first so they cannot be pressed again during the closing
			// fade.
			_done.gameObject.SetActive(false);
			m_ReMixButton.gameObject.SetActive(false);
			
			AudioSource bgm_01 = GameObject.Find("BGM").gameObject.transform.GetComponent<AudioSource>();
			AudioSource p_audio = transform.GetComponent<AudioSource>();
			
			GameObject mixBg_01 = _directionParent.transform.GetChild(0).gameObject;
			
			Color colFrom = new Color(0.0f, 0.0f, 0.0f, 0.0f);
			Color colTo =  new Color(0.0f, 0.0f, 0.0f, 1.0f);
			
			// The screen fades to black over 0.5 s, and the second call fades it back. The
			// background is destroyed once the first fade has run.
			MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 0.5f, 0.0f);
			MonoSingleton<Directors>.instance.ScreenColorTo(colTo, colFrom, 0.5f, 0.5f);

			yield return new WaitForSeconds(0.5f);
			
			// The volume is set to a fixed 0.5, whatever it was before the mix.
			bgm_01.volume = 0.5f;
			
			Destroy(mixBg_01);
			
			ContentsViewBase._tabView.MenuIconRefresh();
			
			// Must run after the instance is destroyed. It leaves the mix view and opens the
			// reward.
			IsMaxLevelToBackView ();
			
			yield return new WaitForSeconds(0.5f);
			
			System.GC.Collect();
			
			// 이걸하지 않고 업적창이 뜹니다~~
			PopupBase._isNotCheckAchievementDirection = true;

			// 튜토리얼 끝~~
			if(MonoSingleton<TutorialHandler>.instance.isOpenDirection == true)
			{
				MonoSingleton<TutorialHandler>.instance.isOpenDirection = false;
			}
			
			// 뒤로 가기 다시 허용 
			ContentsViewBase._backController.isNotBackKey = false;
			m_ReMixButton.gameObject.SetActive(false);
			// Called last, after the back key and tutorial flags are restored.
			base.ClosePopup();
		}
		
		// ReMix버튼 클릭 
		private void ReMixButton()
		{
			// 1티어 재합성하기 , 2티어 재합성하기에 
			int rarity = TableCreature.GetRarity(_baseCreatureData.tableIndex);
			// Uses the same cost chain as the label. If the cost exceeds the gem balance, the
			// shop's charge tab opens and the animation keeps running. A cost equal to the balance
			// proceeds.
			int remixResultRate = TableCreatureMix.GetRemixResultRate(rarity);
			
			if(TableShop.GetBuyCostAmount(remixResultRate) > GSingleton<StorageUser>.instance.gem)
			{
				// 상점으로 간다 
				ShopPopup popup = (ShopPopup)GetPopup(Creatures.PopupUINo.ShopPopup);
				popup.OpenPopup(ShopCategory.Charge, true);
				return;
			}
			
			// 열린 연출은 끝~~~
			StopCoroutine("RunAni");
			// Both coroutines are stopped so neither destroys child 0 again nor calls
			// base.ClosePopup a second time.
			StopCoroutine("ResultGambleDirection");
			
			_done.gameObject.SetActive(false);
			
			// The background is removed immediately, with no fade, unlike the normal close.
			Destroy (_directionParent.transform.GetChild(0).gameObject);
			
			System.GC.Collect();
			
			// 이걸하지 않고 업적창이 뜹니다~~
			PopupBase._isNotCheckAchievementDirection = false;
			
			// 튜토리얼 끝~~
			if(MonoSingleton<TutorialHandler>.instance.isOpenDirection == true)
			{
				MonoSingleton<TutorialHandler>.instance.isOpenDirection = false;
			}
			
			// 뒤로 가기 다시 허용 
			ContentsViewBase._backController.isNotBackKey = false;
			
			m_ReMixButton.gameObject.SetActive(false);
			
			// The popup is closed before the Mix view receives the creature to remix.
			base.ClosePopup();
			
			// 리믹스 처리 
			MixAndReinforceView view = (MixAndReinforceView)ContentsViewBase.GetView(ViewNo.Mix);
			if(_ReMixCreatureData  != null)
			{
				view.ReMixCreature (_ReMixCreatureData);
			}
			else
			{
				view.ReMixCreature(_rewardCreatureData);		
			}
		}

		/// <summary>
		/// Stores the creature that ReMixButton will remix in place of the reward.
		/// </summary>
		public void ReMixCrature(CreatureData _data)
		{
			_ReMixCreatureData = _data;
		}
		
		/// <summary>
		/// Removes the last entry of openViewList and reopens the new last entry, so the list must
		/// hold at least two views. It then shows the reward in CreaturePopup.
		/// </summary>
		private void IsMaxLevelToBackView()
		{
			// 합성창에서 나오도록 처리 
			ContentsViewBase.openViewList.RemoveAt(ContentsViewBase.openViewList.Count - 1);
			
			ContentsViewBase.openViewList[ContentsViewBase.openViewList.Count - 1].OpenView();
			
			// 합성된걸 보여주자 
			CreaturePopup popup = (CreaturePopup)GetPopup (Creatures.PopupUINo.CreaturePopup);
			popup.OpenPopup (_rewardCreatureData);
		}
	}
}
