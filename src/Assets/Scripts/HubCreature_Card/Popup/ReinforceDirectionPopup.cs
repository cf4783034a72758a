/*
 * Plays the reinforce result animation for a creature and then tears it down. OpenDirection stores
 * the base, sacrifice and reward creatures, blocks the back key and starts the RunAni coroutine.
 * RunAni instantiates the _reinforceBg prefab under the Direction part, fades, plays sounds and
 * shows either a success or a failure layout with plus-level digits, then calls ClosePopup.
 * ClosePopup is overridden to stop RunAni and run ResultGambleDirection, which fades out, destroys
 * the instance, restores BGM volume and the back key, may step back a view, and only then calls
 * the base close. The Done button reaches the same path early.
 */
using UnityEngine;
using System.Collections;
using static Util;

namespace Creatures
{
	public class ReinforceDirectionPopup : PopupBase
	{
		//-------------------------------------------------------
		private GameObject _directionParent = null;
		
		private UIButton _done;

		private int		_baseHp					= 0;
		private int		_baseAttack				= 0;
		private int		_baseDefense			= 0;
		private CreatureData _baseCreatureData 	= null;
		private int _sacrificeRarity 			= 0;
		private CreatureData _sacrificeCreatureData 	= null;
		private int		_rewardHp				= 0;
		private int		_rewardAttack			= 0;
		private int		_rewardDefense			= 0;
		private CreatureData	_rewardCreatureData  = null;
		
		private bool 	_isReinforceSuccess 	= false;
		
		public enum ChildParts
		{
			Direction = 3,
			Done = 4,
		}

		public GameObject _reinforceBg;
		public AudioClip _reinforce_start_01;
		public AudioClip _reinforce_result_01;
		public AudioClip _reinforce_result_02;
		/// <summary>
		/// Shown on the failure layout as +N%; OpenDirection scales it down from the caller's
		/// value.
		/// </summary>
		private int _bonusPercent;

		//---------------------------------------------------------------
		public override void OnInitialize()
		{
			GetComponent<BoxCollider>().enabled = true;

			_directionParent = GetPart<GameObject>( ChildParts.Direction );
			
			_done = GetPart<UIButton>( ChildParts.Done );
			// Clears existing listeners so only ClosePopup runs on Done, even if OnInitialize runs
			// more than once.
			_done.onClick.Clear();
			EventDelegate.Add( _done.onClick, ClosePopup );
		}
		
		/// <summary>
		/// Lets Escape close the last popup on editors and Android, but only while Done is shown
		/// and no tutorial gamble direction is open.
		/// </summary>
		void Update()
		{
			if( TutorialHandler.instance.isOpenGambleDirection == true )
			{
				return;
			}

			if( _done.gameObject.activeSelf == false )
			{
				return;
			}

			if( Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.Android )
			{
				if( Input.GetKeyUp( KeyCode.Escape ) )
				{
					PopupBase.CloseLastPopup();
				}
			}
		}
		
		public void OpenDirection( CreatureData baseCreatureData, CreatureData sacrificeCreatureData, CreatureData rewardCreatureData, bool isReinforceSuccess, int bonusPercent )
		{
			OpenPopup( false );
			
			// Blocks the shared back-key handling until ResultGambleDirection clears it.
			ContentsViewBase._backController.isNotBackKey	= true;
			_done.gameObject.SetActive( true );
			
			_isReinforceSuccess			= isReinforceSuccess;
			
			_baseCreatureData 			= baseCreatureData;
			// sacrificeCreatureData must not be null, since its tableIndex is read here.
			_sacrificeRarity 			= TableCreature.GetRarity( sacrificeCreatureData.tableIndex );
			_sacrificeCreatureData 		= sacrificeCreatureData;
			_rewardCreatureData			= rewardCreatureData;
			// Integer division, e.g. 250 becomes 2 and 99 becomes 0.
			_bonusPercent				= bonusPercent / 100;
			
			// During a tutorial Done stays hidden, so only RunAni's own end closes the popup;
			// Escape is also gated on Done.
			if( TutorialHandler.instance.isRunTutorial == true )
			{
				_done.gameObject.SetActive( false );
			}
			
			// Started by name so ClosePopup can stop it with StopCoroutine("RunAni").
			StartCoroutine( "RunAni" );
		}

		/// <summary>
		/// Timeline: 0.5 s fade in from black, 1 s wait, start sound and power-up effect, 4.5 s
		/// wait, a white flash that fades in over 0.5 s and out after a 0.6 s delay, then the
		/// result layout for 5 s (success) or 5.5 s (failure) before ClosePopup.
		/// </summary>
		IEnumerator RunAni()
		{
			Color colFrom_01 = new Color (0, 0, 0, 1);
			Color colTo_01 = new Color (0, 0, 0, 0);

			Directors.instance.ScreenColorTo (colFrom_01, colTo_01, 0.5f, 0f);

			// Mutes the AudioSource on the scene object named BGM; ResultGambleDirection sets it
			// back to 0.5.
			AudioSource bgm_01 = GameObject.Find ("BGM").gameObject.transform.GetComponent<AudioSource> ();

			bgm_01.volume = 0f;

			AudioSource p_audio = transform.GetComponent<AudioSource> ();

			GameObject reinforceBg_01 = NGUITools.AddChild (_directionParent, _reinforceBg);

			reinforceBg_01.name = "reinforceBg_001";

			GameObject reinobj = reinforceBg_01.transform.FindChild ("Reinforce_Obj").gameObject;

			GameObject reinui = reinforceBg_01.transform.FindChild ("Reinforce_Ui").gameObject;

			// Prefab child order matters: Reinforce_Obj children 0 to 2 are the base illustration,
			// sacrifice illustration and stone. Reinforce_Ui children 0 to 3 are the completion
			// text, success info, failure info and level counter.
			GameObject illust_01 = reinobj.transform.GetChild (0).gameObject;

			GameObject illust_02 = reinobj.transform.GetChild (1).gameObject;

			GameObject stone_01 = reinobj.transform.GetChild (2).gameObject;

			GameObject complete_text = reinui.transform.GetChild (0).gameObject;

			UILabel complete_text_01 = reinui.transform.GetChild (0).transform.GetComponent<UILabel> ();

			UILabel complete_text_02 = complete_text.transform.GetChild (0).transform.GetComponent<UILabel> ();

			GameObject successinfo_01 = reinui.transform.GetChild (1).gameObject;

			UILabel c_name = successinfo_01.transform.GetChild (1).transform.GetComponent<UILabel> ();

			string creature_name = Util.GameContents.GetCreatureGradeColorName (_rewardCreatureData.tableIndex);

			GameObject failedinfo_01 = reinui.transform.GetChild (2).gameObject;

			GameObject reincount = reinui.transform.GetChild (3).gameObject;

			UIGrid grid = reinui.transform.GetChild (3).transform.GetComponent<UIGrid> ();

			UISprite plus = reincount.transform.GetChild (0).transform.GetComponent<UISprite> ();

			UISprite plus_fg = plus.transform.GetChild (0).transform.GetComponent<UISprite> ();

			UISprite plus_bg = plus.transform.GetChild (1).transform.GetComponent<UISprite> ();

			UISprite lcount_01 = reincount.transform.GetChild (1).transform.GetComponent<UISprite> ();

			UISprite lcount_02 = reincount.transform.GetChild (2).transform.GetComponent<UISprite> ();

			UISprite lcount_01_fg = lcount_01.transform.GetChild (0).transform.GetComponent<UISprite> ();

			UISprite lcount_01_bg = lcount_01.transform.GetChild (1).transform.GetComponent<UISprite> ();

			UISprite lcount_02_fg = lcount_02.transform.GetChild (0).transform.GetComponent<UISprite> ();

			UISprite lcount_02_bg = lcount_02.transform.GetChild (1).transform.GetComponent<UISprite> ();

			Util.ATLAS.ChangeAtlasWithSprite(illust_01.transform.GetComponent<UISprite>(), TableCreature.GetIllustAtlasName(_baseCreatureData.tableIndex), TableCreature.GetIllustName(_baseCreatureData.tableIndex));
			
			Util.ATLAS.ChangeAtlasWithSprite(illust_02.transform.GetComponent<UISprite>(), TableCreature.GetIllustAtlasName(_sacrificeCreatureData.tableIndex), TableCreature.GetIllustName(_sacrificeCreatureData.tableIndex));

			stone_01.transform.GetComponent<UISprite> ().spriteName = TableCreature.GetAppearImgName( _sacrificeCreatureData.tableIndex );

			reinforceBg_01.transform.GetComponent<Animator> ().Play ("ani_Reinforce_Bg_02");

			yield return new WaitForSeconds (1.0f);

			Util.SOUND.PlaySound (p_audio, _reinforce_start_01, true);

			GameObject rein_eff = ResourceLoader.CreatePrefab ("EffectCombat/", "eff_creature_powerup_01.prefab", reinui.transform);

			// Sets the world position to (0, 120, 0), not a position relative to reinui.
			rein_eff.transform.position = new Vector3 (0f, 120f, 0f);

			yield return new WaitForSeconds (4.5f);
			

			Color colFrom_02 = new Color (1, 1, 1, 0);
			Color colTo_02 = new Color (1, 1, 1, 1);
			
			Directors.instance.ScreenColorTo (colFrom_02, colTo_02, 0.5f, 0f);
			
			Directors.instance.ScreenColorTo (colTo_02, colFrom_02, 0.5f, 0.6f);

			yield return new WaitForSeconds (0.6f);

			if( _isReinforceSuccess == true )
			{
				reinforceBg_01.transform.GetComponent<Animator> ().Play ("ani_Reinforce_Bg_success");

				complete_text.SetActive(true);

				successinfo_01.SetActive(true);

				reincount.SetActive(true);

				int lcount_ten = 0;

				// Splits plusLevel into digits, e.g. 12 gives tens 1 and units 2, selecting
				// img_reinforce_01 and img_reinforce_02. For a single digit the tens sprite is
				// hidden and the units and plus sprites move halfway toward x = 0.
				int lcount = _rewardCreatureData.plusLevel % 10;

				if (_rewardCreatureData.plusLevel >= 10) 
				{
					lcount_ten = _rewardCreatureData.plusLevel / 10;
				} 
				else 
				{
					lcount_01.gameObject.SetActive (false);

					lcount_01_fg.gameObject.SetActive (false);

					lcount_01_bg.gameObject.SetActive (false);

					Vector3 my_pos = lcount_02.gameObject.transform.localPosition;

					my_pos.x = my_pos.x / 2;

					lcount_02.gameObject.transform.localPosition = my_pos;

					Vector3 my_pos02 = plus.gameObject.transform.localPosition;

					my_pos02.x = my_pos02.x / 2;

					plus.gameObject.transform.localPosition = my_pos02;
				}

				lcount_01_fg.spriteName = "img_reinforce_0" + lcount_ten;

				lcount_01_bg.spriteName = "img_reinforce_0" + lcount_ten + "_giow";

				lcount_02_fg.spriteName = "img_reinforce_0" + lcount;

				lcount_02_bg.spriteName = "img_reinforce_0" + lcount + "_giow";

				plus_fg.spriteName = "img_reinforce_plus";

				plus_bg.spriteName = "img_reinforce_plus_glow";

				complete_text_01.text = Localization.Get ("UpGradeSuccess");

				complete_text_02.text = Localization.Get ("UpGradeSuccess");

				c_name.text = creature_name;

				Util.SOUND.PlaySound (p_audio, _reinforce_result_01, true);

				yield return new WaitForSeconds (5.0f);
			}
			else
			{
				reinforceBg_01.transform.GetComponent<Animator> ().Play ("ani_Reinforce_Bg_failed");

				failedinfo_01.SetActive(true);

				reincount.SetActive(true);

				complete_text.SetActive(true);

				// The failure layout shows one above the reward creature's plusLevel with the
				// _destroy sprite variants, e.g. plusLevel 9 gives 10, tens 1 and units 0.
				int new_reinforceLevel = _rewardCreatureData.plusLevel + 1;

				int lcount_ten = 0;
				
				int lcount = new_reinforceLevel % 10;
				
				if ( new_reinforceLevel >= 10 ) 
				{
					lcount_ten = new_reinforceLevel / 10;
				} 
				else 
				{
					lcount_01_fg.gameObject.SetActive (false);

					lcount_01_bg.gameObject.SetActive (false);

					// Only the tens digit's fg and bg children are hidden here; the grid is
					// re-enabled and repositioned instead of moving sprites by hand.
					grid.hideInactive = false;

					grid.enabled = true;

					grid.Reposition();
				}

				lcount_01_fg.spriteName = "img_reinforce_0" + lcount_ten + "_destroy_01";

				lcount_01_bg.spriteName = "img_reinforce_0" + lcount_ten + "_destroy_02";

				lcount_02_fg.spriteName = "img_reinforce_0" + lcount + "_destroy_01";

				lcount_02_bg.spriteName = "img_reinforce_0" + lcount + "_destroy_02";

				plus_fg.spriteName = "img_reinforce_plus_destroy";

				plus_bg.spriteName = "img_reinforce_plus_destroy";

				complete_text_01.text = Localization.Get ("UpGradeFailed");

				complete_text_02.text = Localization.Get ("UpGradeFailed");

				// Child 3 of the failure info holds the bonus label.
				UILabel complete_text_03 = failedinfo_01.transform.GetChild (3).transform.GetComponent<UILabel>();

				complete_text_03.text = "+" + _bonusPercent + "%";

				Util.SOUND.PlaySound (p_audio, _reinforce_result_02, true);

				yield return new WaitForSeconds (5.5f);
			}

			// Ends through the overridden ClosePopup, the same path as the Done button.
			ClosePopup ();
				
		}
		
		/// <summary>
		/// Does not close at once: it stops RunAni and defers base.ClosePopup to the end of
		/// ResultGambleDirection.
		/// </summary>
		public override void ClosePopup()
		{
			StopCoroutine( "RunAni" );

			StartCoroutine( "ResultGambleDirection" );
		}
		
		IEnumerator ResultGambleDirection()
		{
			_done.gameObject.SetActive( false );

			AudioSource bgm_01 = GameObject.Find ("BGM").gameObject.transform.GetComponent<AudioSource> ();

			// Assumes the RunAni instance is the first child of _directionParent.
			GameObject reinforceBg_01 = _directionParent.transform.GetChild (0).gameObject;

			GameObject illust = reinforceBg_01.transform.Find ("Reinforce_Obj").gameObject.transform.GetChild (0).gameObject;

			Color colFrom = new Color (0, 0, 0, 0);
			Color colTo = new Color (0, 0, 0, 1);
			
			// Fades to black over 0.5 s, then back after 0.5 s; the wait below lets the instance
			// be destroyed while the screen is dark.
			Directors.instance.ScreenColorTo (colFrom, colTo, 0.5f, 0f);
			
			Directors.instance.ScreenColorTo (colTo, colFrom, 0.5f, 0.5f);
			
			yield return new WaitForSeconds( 0.5f );

			bgm_01.volume = 0.5f;

			Destroy (reinforceBg_01);

			// When the reward creature's plusLevel has reached the max upgrade tier for its
			// rarity, the view stack steps back and the creature popup opens.
			if (_rewardCreatureData.plusLevel >= TableCreatureUpgrade.GetMaxUpgradeTier(TableCreature.GetRarity(_rewardCreatureData.tableIndex))) 
			{
				IsMaxLevelToBackView();
			}
			
			ContentsViewBase._tabView.MenuIconRefresh();
			
			yield return new WaitForSeconds( 0.5f );
			
			// Runs a full garbage collection after the prefab instance has been destroyed.
			System.GC.Collect();
			LOG.DebugInGame( "System.GC.Collect()" );
			
			if( TutorialHandler.instance.isOpenDirection == true )
			{
				TutorialHandler.instance.isOpenDirection = false;
			}
			
			// Re-allows the back key that OpenDirection blocked.
			ContentsViewBase._backController.isNotBackKey = false;

			base.ClosePopup();
		}

		void IsMaxLevelToBackView()
		{
			// Pops the top entry of openViewList and reopens the new top, so the list needs at
			// least two entries; then CreaturePopup opens for the reward creature.
			ContentsViewBase.openViewList.RemoveAt( ContentsViewBase.openViewList.Count - 1 );
			ContentsViewBase.openViewList[ ContentsViewBase.openViewList.Count - 1 ].OpenView();
			CreaturePopup popup								= (CreaturePopup)GetPopup( PopupUINo.CreaturePopup );
			popup.OpenPopup( _rewardCreatureData );
		}
	}
}
