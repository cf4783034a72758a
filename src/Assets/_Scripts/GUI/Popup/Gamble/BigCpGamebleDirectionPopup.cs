/*
 * Plays a timed reveal sequence for a batch of gamble rewards, then fills one prefab slot per
 * reward and waits for the player to close it. OpenDirection copies the rewards, mutes the BGM
 * source, spawns a fresh background prefab and starts RunBg_01. RunBg_01 plays the intro, briefly
 * allows skipping, then chains into RunSecond. SkipDirection stops every coroutine and jumps
 * straight to RunSecond. RunSecond binds rewards to slots by index and, 3.5 seconds later, shows
 * Done. Done leads to ClosePopup and then ResultGambleDirection, which fades, restores the BGM
 * volume, destroys the prefab and closes the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Creatures
{
	public class BigCpGamebleDirectionPopup : PopupBase
    {
		/// <summary>
		/// These values are passed to GetPart in OnInitialize, so changing a number changes which
		/// child part is fetched.
		/// </summary>
		private enum ChildParts
		{
			Direction = 3,
			Done = 4,
			SkipButton = 5,
			Portrait = 6,
		}

		private enum PortraitParts
		{
			Position,
			Icon,
			Value,
		}

        /// <summary>
        /// Holds one reward slot's widgets, found only by child index in Initialize, so the slot
        /// prefab's hierarchy order must match these indices.
        /// </summary>
        private class CpGamebleRewardUI
        {
			public GameObject _item_icon;
			public GameObject _type_creature;
			public GameObject _type_item;

			public GameObject _portraitBgEffect;
			public GameObject _bgEff_01;
			public GameObject _bgEff_02;
			public GameObject _bgEff_03;

			public GameObject _new;

			public UIButton _itemBtn;

			public UISprite _bg_01;
			public UISprite _bg_02;
			public UISprite _bg_03;
			public UISprite _item_sprite;
			public UISprite _creature_portrait;
			public UISprite _star;
			public UISprite _maxstar;
			public UISprite _portrait_fg;
			public UISprite _portrait_bg;
			public UISprite _portrait_type;

			public UILabel _item_value;
			public UILabel _creature_level;

			/// <summary>
			/// Child 1 of the slot is the icon root. Under it, child 0 is the background group, 1
			/// the creature view, 2 the item view, 3 the effect group and 4 the value label. The
			/// creature view's children 0 to 7 hold the portrait, level, star, max star, new badge,
			/// frame, background and type icon. Reordering the prefab's children makes this method
			/// pick up the wrong objects or fail on a missing index.
			/// </summary>
			public void Initialize(Transform parent)
			{
				Transform t = parent.transform;
				_item_icon = t.GetChild(1).gameObject;
				_type_creature = _item_icon.transform.GetChild(1).gameObject;
				_type_item = _item_icon.transform.GetChild(2).gameObject;

				_portraitBgEffect = _item_icon.transform.GetChild(3).gameObject;
				_bgEff_01 = _portraitBgEffect.transform.GetChild(0).gameObject;
				_bgEff_02 = _portraitBgEffect.transform.GetChild(1).gameObject;
				_bgEff_03 = _portraitBgEffect.transform.GetChild(2).gameObject;

				// The new badge sits at index 4 of the creature view, between the max star (3) and
				// the frame (5).
				_new = _type_creature.transform.GetChild(4).gameObject;

				_itemBtn = _item_icon.GetComponent<UIButton>();

				Transform taskPrefab = _item_icon.transform.GetChild(0).transform;
				_bg_01 = taskPrefab.GetChild(0).GetComponent<UISprite>();
				_bg_02 = taskPrefab.GetChild(1).GetComponent<UISprite>();
				_bg_03 = taskPrefab.GetChild(2).GetComponent<UISprite>();

				Transform art = _type_item.transform.GetChild(0).transform;
				_item_sprite = art.GetComponent<UISprite>();

				Transform portraitPrefab = _type_creature.transform.GetChild(0).transform;
				
				Transform star = _type_creature.transform.GetChild(2).transform;
				Transform maxStar = _type_creature.transform.GetChild(3).transform;
				Transform frame = _type_creature.transform.GetChild(5).transform;
				Transform bg = _type_creature.transform.GetChild(6).transform;
				Transform icon = _type_creature.transform.GetChild(7).transform;

				_creature_portrait = portraitPrefab.GetComponent<UISprite>();
				_star = star.GetComponent<UISprite>();
				_maxstar = maxStar.GetComponent<UISprite>();
				_portrait_fg = frame.GetComponent<UISprite>();
				_portrait_bg = bg.GetComponent<UISprite>();
				_portrait_type = icon.GetComponent<UISprite>();

				Transform itemValue = _item_icon.transform.GetChild(4).transform;
				_item_value = itemValue.GetComponent<UILabel>();

				Transform lv = _type_creature.transform.GetChild(1).transform;
				_creature_level = lv.GetComponent<UILabel>();
			}
		}

		private GameObject _directionParent;
		private UIButton _done;
		private UIButton _skipButton;

		private UnityEngine.AudioSource _bgm_01;
		private UnityEngine.AudioSource _p_audio;

		public GameObject _cpbiggambleBg;
		/// <summary>
		/// The instance spawned in OpenDirection; RunSecond reads its children and
		/// ResultGambleDirection destroys it.
		/// </summary>
		private GameObject _CpBigGambleBg_01 = null;

		public AudioClip _CpGamble_Eff_01;
		public AudioClip _CpGamble_Start_01;
		public AudioClip _CpGamble_Result_01;

		/// <summary>
		/// True only during RunBg_01's skip window, where Update lets Escape trigger SkipDirection.
		/// OpenDirection sets it to false before the sequence starts, so its initial true value is
		/// overwritten.
		/// </summary>
		private bool _isSkipGamble = true;

		/// <summary>
		/// Reward i is drawn into slot i of _cpGambleRewardUIList; both lists are cleared together
		/// in OpenDirection.
		/// </summary>
		public List<creatures.Response.Reward> _gambleList = new List<creatures.Response.Reward>();
		List<CpGamebleRewardUI> _cpGambleRewardUIList = new List<CpGamebleRewardUI>();

		/// <summary>
		/// The first pair fades from opaque black to clear black for the intro. The second pair is
		/// the same fade in white, used both ways for the flash into the result.
		/// </summary>
		private Color colFrom_01;
		private Color colTo_01;
		private Color colFrom_02;
		private Color colTo_02;

		private ItemType _itemType;
		private int _itemCount;


		/// <summary>
		/// Turns on the popup root's own BoxCollider, hides Done and wires Done to ClosePopup and
		/// the skip button to SkipDirection.
		/// </summary>
		public override void OnInitialize()
		{
			(this.transform.GetComponent<BoxCollider>() as BoxCollider).enabled = true;
			
			_directionParent = GetPart<GameObject>(ChildParts.Direction);
			_done = GetPart<UIButton>(ChildParts.Done);
			// Clearing before adding keeps ClosePopup from being registered twice if
			// initialization runs again.
			_done.onClick.Clear();
			_done.gameObject.SetActive(false);

			colFrom_01 = new Color(0,0,0,1.0f);
			colTo_01 = new Color(0,0,0,0);

			colFrom_02 = new Color(1,1,1,1.0f);
			colTo_02 = new Color(1,1,1,0);

			EventDelegate.Add(_done.onClick, ClosePopup);

			_skipButton = GetPart<UIButton>(ChildParts.SkipButton);
			_skipButton.gameObject.SetActive(false);
			EventDelegate.Add(_skipButton.onClick, SkipDirection);
		}

		/// <summary>
		/// While the tutorial flag is set, all key handling is skipped.
		/// </summary>
		void Update()
		{
			if (MonoSingleton<TutorialHandler>.instance.isOpenGambleDirection)
			{
				return;
			}

			// A hidden Done means the reveal is still running. In that state Escape only skips,
			// and only while _isSkipGamble is open; otherwise Escape does nothing until Done
			// appears.
			if(!_done.gameObject.activeSelf){
				if(Input.GetKeyDown(KeyCode.Escape) && _isSkipGamble == true){
					SkipDirection();
				}

				return;
			}

			// Once Done is showing, Escape closes the last popup, but only in the Windows or macOS
			// editor or on Android.
			if (Application.platform == RuntimePlatform.WindowsEditor
			    || Application.platform == RuntimePlatform.OSXEditor
			    || Application.platform == RuntimePlatform.Android)
			{

				if (Input.GetKeyDown(KeyCode.Escape))
				{
					PopupBase.CloseLastPopup ();
					
				}
			}
		}


		/// <summary>
		/// Both lists are cleared so that reopening never keeps rewards or slots from a previous
		/// run; the slot list is rebuilt in RunSecond from the new prefab.
		/// </summary>
		public void OpenDirection(List<creatures.Response.Reward> dataList)
		{

			_gambleList.Clear();
			_cpGambleRewardUIList.Clear();

			_gambleList.AddRange(dataList);

			OpenPopup(false);
			// Blocks the back controller for the whole sequence; ResultGambleDirection sets it
			// back to false just before closing.
			ContentsViewBase._backController.isNotBackKey = true;

			// Requires a scene object named exactly "BGM" with an AudioSource. Its volume stays at
			// 0 until ResultGambleDirection sets it to 0.5.
			_bgm_01 = GameObject.Find("BGM").gameObject.transform.GetComponent<AudioSource>();
			_bgm_01.volume = 0;
			_p_audio = this.transform.GetComponent<AudioSource>();

			// Old children are removed first so that only the newly spawned prefab is under the
			// direction parent when RunSecond walks its children.
			UI.RemoveAllChildObject(_directionParent);
			_CpBigGambleBg_01 = NGUITools.AddChild(_directionParent, _cpbiggambleBg);

			_done.gameObject.SetActive(false);
			_skipButton.gameObject.SetActive(false);
			_isSkipGamble = false;

			// Started by name so that ClosePopup can stop it with StopCoroutine("RunBg_01").
			StartCoroutine("RunBg_01");
		}

		/// <summary>
		/// Timeline: at 0 s the fade from black, animation ani_cp_gamble_01 and effect sound start.
		/// At 1 s the skip button appears unless a tutorial is running. At 2 s the start sound
		/// plays. At 4 s the white fade begins and skipping closes. At 4.5 s RunSecond starts.
		/// </summary>
		IEnumerator RunBg_01()
		{
			_done.gameObject.SetActive(false);
			// effect //
			MonoSingleton<Directors>.instance.ScreenColorTo(colFrom_01, colTo_01, 0.5f, 0);
			Animator _ani = _CpBigGambleBg_01.transform.GetComponent<Animator>();
			_ani.Play("ani_cp_gamble_01");
			Util.SOUND.PlaySound(_p_audio, _CpGamble_Eff_01,true);

			yield return new WaitForSeconds(1.0f);
			if(!MonoSingleton<TutorialHandler>.instance.isRunTutorial){
				_skipButton.gameObject.SetActive(true);
				_isSkipGamble = true;
			}

			yield return new WaitForSeconds(1.0f);
			Util.SOUND.PlaySound(_p_audio, _CpGamble_Start_01,true);
			yield return new WaitForSeconds(2.0f);
			MonoSingleton<Directors>.instance.ScreenColorTo(colTo_02, colFrom_02, 0.5f, 0);
			_skipButton.gameObject.SetActive(false);
			// Skipping is closed before the white fade, so Escape can no longer restart RunSecond
			// from here on.
			_isSkipGamble = false;

			// to  RunSecond
			yield return new WaitForSeconds(0.5f);
			// RunSecond is started by enumerator, not by name, so StopCoroutine("RunBg_01") does
			// not stop it; StopAllCoroutines in SkipDirection does.
			StartCoroutine(RunSecond());
		}

		/// <summary>
		/// Only SkipDirection calls this, after it has stopped every running coroutine.
		/// </summary>
		void SecondGambleDirect()
		{
			StartCoroutine(RunSecond());
		}

		/// <summary>
		/// Fades the white screen back to clear, plays ani_cp_gamble_10 with the result sound,
		/// binds every reward to its slot in one frame, then after 3.5 seconds shows Done.
		/// </summary>
		IEnumerator RunSecond()
		{
			_done.gameObject.SetActive(false);
			_skipButton.gameObject.SetActive(false);
			_isSkipGamble = false;
			MonoSingleton<Directors>.instance.ScreenColorTo(colFrom_02, colTo_02, 0.5f, 0);
			Animator _ani = _CpBigGambleBg_01.transform.GetComponent<Animator>();
			_ani.Play("ani_cp_gamble_10");
			Util.SOUND.PlaySound(_p_audio, _CpGamble_Result_01,true);

			// Slots are the children of child 0 under child 2 of the spawned prefab, so the number
			// of slots comes from the prefab, not from the reward count.
			Transform _creature_list = _CpBigGambleBg_01.transform.GetChild(2).transform.GetChild(0);
			List<Transform> creatureList = new List<Transform>();
			for(int i = 0; i < _creature_list.childCount; i++){
				creatureList.Add(_creature_list.GetChild(i));
			}
			for(int i = 0; i < creatureList.Count; i++){
				CpGamebleRewardUI cpgambleRewardUI = new CpGamebleRewardUI ();
				cpgambleRewardUI.Initialize (creatureList[i]);
				_cpGambleRewardUIList.Add(cpgambleRewardUI);
			}

			for(int i = 0; i < _gambleList.Count; i++){

				// The reward's type field picks the layout. Creature and CreatureItem use the
				// creature view; every other type uses the item view with a count.
				switch((ItemType)_gambleList[i].type){
				case ItemType.Creature:
					int creatuer_rarity = TableCreature.GetRarity (_gambleList[i].creature.creature_data_id);
					int creature_grade = (int)TableCreature.GetGradeType (_gambleList[i].creature.creature_data_id);
					string creature_portraitatlasName = TableCreature.GetPotraitAtlasName (_gambleList[i].creature.creature_data_id);
					string creature_portraitname = TableCreature.GetPortraitName (_gambleList[i].creature.creature_data_id);
					string elemental = TableCreature.GetElemental (_gambleList[i].creature.creature_data_id).ToString().ToLower();

					// In the creature branches, rewards past the last slot are skipped, although
					// their table lookups above still run.
					if(i >= creatureList.Count){
						continue;
					}

					_cpGambleRewardUIList[i]._type_creature.SetActive(true);
					_cpGambleRewardUIList[i]._type_item.SetActive(false);

					_cpGambleRewardUIList[i]._itemBtn.onClick.Clear();
					// Binds by method-name string, so it must match OpenCreaturePopup below;
					// parameters[0] fills that method's single CreatureData argument.
					EventDelegate del = new EventDelegate (this, "OpenCreaturePopup");
					del.parameters [0].value = new CreatureData (_gambleList [i].creature);
					EventDelegate.Add (_cpGambleRewardUIList [i]._itemBtn.onClick, del);


					// The new badge shows only when this creature id is in the user's
					// newBookCreatureList.
					if (GSingleton<StorageUser>.instance.newBookCreatureList.Contains(_gambleList[i].creature.creature_data_id)){
						_cpGambleRewardUIList[i]._new.SetActive (true);
					}else{
						_cpGambleRewardUIList[i]._new.SetActive (false);
					}

					Util.ATLAS.ChangeAtlasWithSprite (_cpGambleRewardUIList[i]._creature_portrait, creature_portraitatlasName , creature_portraitname);
					_cpGambleRewardUIList[i]._creature_level.text = _gambleList[i].creature.level.ToString();

					// These calls switch each sprite to PortraitAtlas_01 with a base sprite name.
					// The names are then replaced further down with computed ones, which therefore
					// must exist in the same atlas.
					Util.ATLAS.ChangeAtlasWithSprite (_cpGambleRewardUIList[i]._star.transform.GetComponent<UISprite>(), 
					                                  "PortraitAtlas_01", 
					                                  "img_portrait_star_normal_01");

					Util.ATLAS.ChangeAtlasWithSprite (_cpGambleRewardUIList[i]._maxstar.transform.GetComponent<UISprite>(), 
					                                  "PortraitAtlas_01", 
					                                  "img_portrait_maxstar_01");

					Util.ATLAS.ChangeAtlasWithSprite (_cpGambleRewardUIList[i]._portrait_fg.transform.GetComponent<UISprite> (), 
					                                  "PortraitAtlas_01", 
					                                  "img_portrait_fg_01");

					Util.ATLAS.ChangeAtlasWithSprite (_cpGambleRewardUIList[i]._portrait_bg.transform.GetComponent<UISprite> (), 
					                                  "PortraitAtlas_01", 
					                                  "img_portrait_bg_01");
					
					Util.ATLAS.ChangeAtlasWithSprite (_cpGambleRewardUIList[i]._portrait_type.transform.GetComponent<UISprite> (), 
					                                  "PortraitAtlas_01", 
					                                  "icon_portrait_type_fire");

					_cpGambleRewardUIList[i]._star.spriteName  = Util.GameContents.GetFixedStarImgNameForPortrait(creatuer_rarity, _gambleList[i].creature.transcendence_level);
					// D2 pads to two digits, so a max rarity of 5 gives "img_portrait_maxstar_05".
					_cpGambleRewardUIList[i]._maxstar.spriteName = string.Format("img_portrait_maxstar_{0:D2}", TableCreature.GetMaxRarity(_gambleList[i].creature.creature_data_id));
					_cpGambleRewardUIList[i]._portrait_fg.spriteName = Util.GameContents.GetEdgeImgNameForPortrait(creature_grade);
					_cpGambleRewardUIList[i]._portrait_bg.spriteName = Util.GameContents.GetBackgroundImgNameForPortrait(creature_grade);
					_cpGambleRewardUIList[i]._portrait_type.spriteName = Util.GameContents.GetElementalImgNameForPortrait(elemental);
					// Creature and creature-item rewards always show x1, whatever the reward's
					// value field holds.
					_cpGambleRewardUIList[i]._item_value.text = "x" + 1;

					// Grades 1 to 4 each pick a matching border, illustration background and popup
					// sprite set. Grade 1 hides the effect group, and grades 2 to 4 show it and
					// turn on effect 01, 02 or 03 respectively. For example, grade 3 gives
					// img_contents_border_03 and _bgEff_02. Any other grade leaves the slot's
					// previous sprites and effects unchanged.
					if(creature_grade == 1){
						_cpGambleRewardUIList[i]._bg_01.spriteName = "img_contents_border_01";
						_cpGambleRewardUIList[i]._bg_02.spriteName = "img_illust_bg_01";
						_cpGambleRewardUIList[i]._bg_03.spriteName = "img_creaturepopup_01";
						_cpGambleRewardUIList[i]._portraitBgEffect.SetActive(false);
					}
					if(creature_grade == 2){
						_cpGambleRewardUIList[i]._bg_01.spriteName = "img_contents_border_02";
						_cpGambleRewardUIList[i]._bg_02.spriteName = "img_illust_bg_02";
						_cpGambleRewardUIList[i]._bg_03.spriteName = "img_creaturepopup_02";
						_cpGambleRewardUIList[i]._portraitBgEffect.SetActive(true);
						_cpGambleRewardUIList[i]._bgEff_01.SetActive(true);
					}
					if(creature_grade == 3){
						_cpGambleRewardUIList[i]._bg_01.spriteName = "img_contents_border_03";
						_cpGambleRewardUIList[i]._bg_02.spriteName = "img_illust_bg_03";
						_cpGambleRewardUIList[i]._bg_03.spriteName = "img_creaturepopup_03";
						_cpGambleRewardUIList[i]._portraitBgEffect.SetActive(true);
						_cpGambleRewardUIList[i]._bgEff_02.SetActive(true);
					}
					if(creature_grade == 4){
						_cpGambleRewardUIList[i]._bg_01.spriteName = "img_contents_border_04";
						_cpGambleRewardUIList[i]._bg_02.spriteName = "img_illust_bg_04";
						_cpGambleRewardUIList[i]._bg_03.spriteName = "img_creaturepopup_04";
						_cpGambleRewardUIList[i]._portraitBgEffect.SetActive(true);
						_cpGambleRewardUIList[i]._bgEff_03.SetActive(true);
					}

					break;
				// Same creature-view layout, but it uses ItemPortraitAtlas_01, the item's level, a
				// transcendence of 0 for the star, and the lower-cased item type in place of the
				// elemental name.
				case ItemType.CreatureItem:
					int creatureitem_rarity = TableCreatureItem.GetItemRarity(_gambleList[i].item.item_data_id);
					int creatureitem_grade = (int)TableCreatureItem.GetItemGradeType (_gambleList[i].item.item_data_id);
					string creatureitem_portraitatlasName = TableCreatureItem.GetItemPotraitAtlasName(_gambleList[i].item.item_data_id);
					string creatureitem_portraitname = TableCreatureItem.GetItemPotraitName (_gambleList[i].item.item_data_id);
					string itemType = TableCreatureItem.GetItemType (_gambleList[i].item.item_data_id).ToString().ToLower();

					if(i >= creatureList.Count){
						continue;
					}

					// The creature view is shown and the item view hidden here as well, matching
					// the creature branch.
					_cpGambleRewardUIList[i]._type_creature.SetActive(true);
					_cpGambleRewardUIList[i]._type_item.SetActive(false);

					_cpGambleRewardUIList[i]._itemBtn.onClick.Clear();
					// Binds by name to OpenItemPopup, with its single ItemData argument.
					EventDelegate del_ = new EventDelegate (this, "OpenItemPopup");
					del_.parameters [0].value = new ItemData (_gambleList [i].item);
					EventDelegate.Add (_cpGambleRewardUIList [i]._itemBtn.onClick, del_);


					_cpGambleRewardUIList[i]._new.SetActive(false);

					Util.ATLAS.ChangeAtlasWithSprite (_cpGambleRewardUIList[i]._creature_portrait, creatureitem_portraitatlasName , creatureitem_portraitname);
					_cpGambleRewardUIList[i]._creature_level.text = _gambleList[i].item.level.ToString();

					Util.ATLAS.ChangeAtlasWithSprite (_cpGambleRewardUIList[i]._star.transform.GetComponent<UISprite>(), 
					                                  "ItemPortraitAtlas_01", 
					                                  "img_portrait_star_normal_01");
					
					Util.ATLAS.ChangeAtlasWithSprite (_cpGambleRewardUIList[i]._maxstar.transform.GetComponent<UISprite>(), 
					                                  "ItemPortraitAtlas_01", 
					                                  "img_portrait_maxstar_01");
					
					Util.ATLAS.ChangeAtlasWithSprite (_cpGambleRewardUIList[i]._portrait_fg.transform.GetComponent<UISprite>(), 
					                                  "ItemPortraitAtlas_01", 
					                                  "img_portrait_fg_01");
					
					Util.ATLAS.ChangeAtlasWithSprite (_cpGambleRewardUIList[i]._portrait_bg.transform.GetComponent<UISprite>(), 
					                                  "ItemPortraitAtlas_01", 
					                                  "img_portrait_bg_01");
					
					Util.ATLAS.ChangeAtlasWithSprite (_cpGambleRewardUIList[i]._portrait_type.transform.GetComponent<UISprite>(), 
					                                  "ItemPortraitAtlas_01", 
					                                  "icon_portrait_type_weapon");

					_cpGambleRewardUIList[i]._star.spriteName  = Util.GameContents.GetFixedStarImgNameForPortrait(creatureitem_rarity, 0);
					_cpGambleRewardUIList[i]._maxstar.spriteName = string.Format("img_portrait_maxstar_{0:D2}", TableCreatureItem.GetMaxRarity(_gambleList[i].item.item_data_id));
					_cpGambleRewardUIList[i]._portrait_fg.spriteName = Util.GameContents.GetEdgeImgNameForPortrait(creatureitem_grade);
					_cpGambleRewardUIList[i]._portrait_bg.spriteName = Util.GameContents.GetBackgroundImgNameForPortrait(creatureitem_grade);
					_cpGambleRewardUIList[i]._portrait_type.spriteName = Util.GameContents.GetElementalImgNameForPortrait(itemType);
					_cpGambleRewardUIList[i]._item_value.text = "x" + 1;

					if(creatureitem_grade == 1){
						_cpGambleRewardUIList[i]._bg_01.spriteName = "img_contents_border_01";
						_cpGambleRewardUIList[i]._bg_02.spriteName = "img_illust_bg_01";
						_cpGambleRewardUIList[i]._bg_03.spriteName = "img_creaturepopup_01";
						_cpGambleRewardUIList[i]._portraitBgEffect.SetActive(false);
					}
					if(creatureitem_grade == 2){
						_cpGambleRewardUIList[i]._bg_01.spriteName = "img_contents_border_02";
						_cpGambleRewardUIList[i]._bg_02.spriteName = "img_illust_bg_02";
						_cpGambleRewardUIList[i]._bg_03.spriteName = "img_creaturepopup_02";
						_cpGambleRewardUIList[i]._portraitBgEffect.SetActive(true);
						_cpGambleRewardUIList[i]._bgEff_01.SetActive(true);
					}
					if(creatureitem_grade == 3){
						_cpGambleRewardUIList[i]._bg_01.spriteName = "img_contents_border_03";
						_cpGambleRewardUIList[i]._bg_02.spriteName = "img_illust_bg_03";
						_cpGambleRewardUIList[i]._bg_03.spriteName = "img_creaturepopup_03";
						_cpGambleRewardUIList[i]._portraitBgEffect.SetActive(true);
						_cpGambleRewardUIList[i]._bgEff_02.SetActive(true);
					}
					if(creatureitem_grade == 4){
						_cpGambleRewardUIList[i]._bg_01.spriteName = "img_contents_border_04";
						_cpGambleRewardUIList[i]._bg_02.spriteName = "img_illust_bg_04";
						_cpGambleRewardUIList[i]._bg_03.spriteName = "img_creaturepopup_04";
						_cpGambleRewardUIList[i]._portraitBgEffect.SetActive(true);
						_cpGambleRewardUIList[i]._bgEff_03.SetActive(true);
					}

					break;
				// Any other reward type shows the item view with grade-1 backgrounds and a sprite
				// from GetItemTypeSpriteName with -1 as its second argument. The label is "x" plus
				// the reward's value passed through AddThousandComma.
				default:
					ItemType _itemType = (ItemType)_gambleList[i].type;
					_itemCount = _gambleList[i].value;
					
					_cpGambleRewardUIList[i]._type_creature.SetActive(false);
					_cpGambleRewardUIList[i]._type_item.SetActive(true);
					_cpGambleRewardUIList[i]._bg_01.spriteName = "img_contents_border_01";
					_cpGambleRewardUIList[i]._bg_02.spriteName = "img_illust_bg_01";
					_cpGambleRewardUIList[i]._bg_03.spriteName = "img_creaturepopup_01";
					_cpGambleRewardUIList[i]._item_sprite.spriteName = Util.GameContents.GetItemTypeSpriteName(_itemType, -1);
					_cpGambleRewardUIList[i]._item_value.text = "x" + UI.AddThousandComma(_itemCount);
					
					break;
				}
			}

			// Done appears only after this wait; until then ClosePopup returns without doing
			// anything.
			yield return new WaitForSeconds(3.5f);
			_done.gameObject.SetActive(true);
		}

		/// <summary>
		/// Reached from a creature slot's button; opens the shared creature popup in its
		/// LAYOUT_INFO_NOGETINFO style.
		/// </summary>
		void OpenCreaturePopup(CreatureData data)
		{
			CreaturePopup creaturePopup = PopupBase.GetPopup(PopupUINo.CreaturePopup).GetComponent<CreaturePopup>();
			creaturePopup.OpenPopup (data, CreaturePopupStyle.LAYOUT_INFO_NOGETINFO);
			
		}
		/// <summary>
		/// Reached from an item slot's button; opens the shared item popup with the INFO_NOGETINFO
		/// style and INFO simple-info type.
		/// </summary>
		void OpenItemPopup(ItemData data)
		{
			ItemPopup itemPopup = PopupBase.GetPopup(PopupUINo.ItemPopup).GetComponent<ItemPopup>();
			itemPopup.OpenPopup (data, true, ItemPopupStyle.INFO_NOGETINFO, ITEMPOPUP_SIMPLEINFO_TYPE.INFO);
		}

		/// <summary>
		/// Stops every coroutine on this component, including RunBg_01 at whatever wait it is in,
		/// then starts RunSecond from its beginning. The intro's white fade is therefore skipped,
		/// and RunSecond starts its own fade.
		/// </summary>
		void SkipDirection()
		{
			_isSkipGamble = false;
			_skipButton.gameObject.SetActive(false);
			StopAllCoroutines();
			SecondGambleDirect();
		}

		/// <summary>
		/// Done being active is the only signal that the reveal has finished, so calls during the
		/// animation are ignored.
		/// </summary>
		public override void ClosePopup()
		{
			if(!_done.gameObject.activeSelf)
			{
				return;
			}

			// Stops the intro coroutine by the same name it was started with, then runs the
			// closing fade instead of closing at once.
			StopCoroutine("RunBg_01");
			StartCoroutine("ResultGambleDirection");
		}

		/// <summary>
		/// Hides both buttons and closes skipping, so neither Done nor Escape can run a second
		/// close while this plays.
		/// </summary>
		IEnumerator ResultGambleDirection()
		{
			_done.gameObject.SetActive(false);
			_skipButton.gameObject.SetActive(false);
			_isSkipGamble = false;
			//============Screen color inevitably requires waiting time.============
			Color colFrom = new Color(1,1,1,0f);
			Color colTo = new Color(1,1,1,1);

			// Two screen fades are issued back to back, the second with 0.5 as its last argument.
			// The two 0.5-second waits below line up with those spans.
			MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 0.5f, 0);
			MonoSingleton<Directors>.instance.ScreenColorTo(colTo, colFrom, 0.5f, 0.5f);

			yield return new WaitForSeconds(0.5f);
			// The BGM comes back at 0.5 rather than its level before opening, because
			// OpenDirection never stored that value.
			_bgm_01.volume = 0.5f;

			// The prefab is destroyed after the first 0.5-second fade to white has had time to
			// run.
			Destroy(_CpBigGambleBg_01);

			yield return new WaitForSeconds(0.5f);

			// The back key is released only after the second wait, just before the base close
			// runs.
			ContentsViewBase._backController.isNotBackKey = false;
			base.ClosePopup();
		}
	}
}
