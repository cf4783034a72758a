/*
 * Plays a raid gamble reward reveal inside a popup, either for an item amount or for a creature.
 * Each OpenDirection overload mutes the scene music, creates an instance of the background prefab
 * under the Direction part, caches its children by name and index, and starts RunAni_01 for items
 * or RunAni_02 for creatures. All coroutines share those cached objects and the _openType, item
 * and creature fields. For a few seconds in the middle of a sequence, the Skip button or the
 * Escape key (through Update) can stop the intro and jump to RunItemSecond or RunSecond, which
 * replay only the reveal. The reveal coroutines end by showing Done and a portrait. Done calls
 * ClosePopup, which fades out, restores the music volume, destroys the instance and closes through
 * the base class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace Creatures
{
	public class RaidGambleDirectionPopup : PopupBase
	{
		/// <summary>
		/// These values are the part keys passed to GetPart in OnInitialize, so they must match how
		/// the popup's parts are set up.
		/// </summary>
		public enum ChildParts
		{
			Direction = 3,
			Done = 4,
			SkipButton = 5,
			Portrait = 6
		}

		/// <summary>
		/// This stays None until an OpenDirection overload sets it. SkipDirection and
		/// SetItemPortrait branch on it, so with None a skip only stops the running coroutines.
		/// </summary>
		private enum OpenType
		{
			None,
			Item,
			Creature
		}

		public enum DirectionType
		{
			Cp,
			Raid
		}

		/// <summary>
		/// The order mirrors the list indices 0, 1 and 2 used in OnInitialize to pick the
		/// portrait's position object, icon sprite and value label.
		/// </summary>
		private enum PortraitParts
		{
			Position,
			Icon,
			Value
		}

		private GameObject _directionParent;

		private UIButton _done;

		private UIButton _skipButton;

		private GameObject _portrait;

		private GameObject _portraitPos;

		private UISprite _itemIcon;

		private UILabel _itemValue;

		/// <summary>
		/// This is the prefab that each OpenDirection call instantiates under the Direction part.
		/// Every cached child field below is taken from that instance.
		/// </summary>
		public GameObject _raidGambleBg;

		/// <summary>
		/// This is the live instance of _raidGambleBg. ResultGambleDirection destroys it, so the
		/// cached child fields point at destroyed objects until the next OpenDirection rebuilds
		/// them.
		/// </summary>
		private GameObject _RaidGambleBg_01;

		private GameObject _reinobj;

		private GameObject _illust_01;

		private GameObject _item_01;

		private GameObject _item_02;

		private GameObject _item_03;

		private GameObject _item_04;

		/// <summary>
		/// The eight star fields are children 0 to 7 of the illustration. Exactly one is lit,
		/// chosen by a creature rarity from 1 to 8.
		/// </summary>
		private GameObject _star_01;

		private GameObject _star_02;

		private GameObject _star_03;

		private GameObject _star_04;

		private GameObject _star_05;

		private GameObject _star_06;

		private GameObject _star_07;

		private GameObject _star_08;

		private GameObject _effLower;

		private GameObject _box_01;

		private GameObject _reinfg;

		private GameObject _bg_eff_01;

		private GameObject _eff_01;

		private GameObject _eff_02;

		/// <summary>
		/// Clips set on the component. The creature reveal uses result_01 to result_03 by rarity
		/// band. The item reveal uses result_04 to result_07 by item type.
		/// </summary>
		public AudioClip _gacha_enter;

		public AudioClip _RaidGamble_start_01;

		public AudioClip _RaidGamble_result_01;

		public AudioClip _RaidGamble_result_02;

		public AudioClip _RaidGamble_result_03;

		public AudioClip _RaidGamble_result_04;

		public AudioClip _RaidGamble_result_05;

		public AudioClip _RaidGamble_result_06;

		public AudioClip _RaidGamble_result_07;

		/// <summary>
		/// Looked up by the object name "BGM" on each open. Its volume is set to 0 for the sequence
		/// and to a fixed 0.5 on close, not back to an earlier value.
		/// </summary>
		private AudioSource _bgm_01;

		private AudioSource _p_audio;

		/// <summary>
		/// Update lets Escape skip only while this is true. Every OpenDirection clears it, and the
		/// coroutines set it true from the moment the skip button appears until the white flash.
		/// </summary>
		private bool _isSkipGamble = true;

		private RaidGambleDirectionPopup.OpenType _openType;

		private ItemType _itemType;

		/// <summary>
		/// The amount shown on the item portrait. DirectionAfterPopupOpen also adds it to the
		/// user's gold for the limit check.
		/// </summary>
		private int _itemCount;

		private CreatureData _creatureData;

		/// <summary>
		/// Cached from TableCreature when a creature direction opens. It selects a star child by
		/// index rarity - 1 and the matching result sound.
		/// </summary>
		private int _creatureRarity;

		/// <summary>
		/// Binds the popup parts once. Done always routes to ClosePopup, the skip button routes to
		/// SkipDirection, and the portrait and its icon and value start hidden until a reveal
		/// finishes.
		/// </summary>
		public override void OnInitialize()
		{
			base.transform.GetComponent<BoxCollider>().enabled = true;
			this._directionParent = base.GetPart<GameObject>(RaidGambleDirectionPopup.ChildParts.Direction);
			this._done = base.GetPart<UIButton>(RaidGambleDirectionPopup.ChildParts.Done);
			// Clearing the list first means a repeated initialisation leaves one ClosePopup
			// handler rather than several.
			this._done.onClick.Clear();
			EventDelegate.Add(this._done.onClick, new EventDelegate.Callback(this.ClosePopup));
			this._skipButton = base.GetPart<UIButton>(RaidGambleDirectionPopup.ChildParts.SkipButton);
			this._skipButton.gameObject.SetActive(false);
			EventDelegate.Add(this._skipButton.onClick, new EventDelegate.Callback(this.SkipDirection));
			this._portrait = base.GetPart<GameObject>(RaidGambleDirectionPopup.ChildParts.Portrait);
			this._portrait.gameObject.SetActive(false);
			// Each lookup lists the portrait's children of one component type and takes the entry
			// at the index given by PortraitParts.
			this._portraitPos = UI.GetUIChildList<GameObject>(this._portrait)[0];
			this._itemIcon = UI.GetUIChildList<UISprite>(this._portrait)[1];
			this._itemValue = UI.GetUIChildList<UILabel>(this._portrait)[2];
			this._itemIcon.gameObject.SetActive(false);
			this._itemValue.gameObject.SetActive(false);
		}

		/// <summary>
		/// Handles the Escape key. While the sequence runs (Done hidden), a key press skips it, and
		/// only inside the skip window. Once Done is shown, releasing the key closes the top popup,
		/// but only in the editors and on Android.
		/// </summary>
		private void Update()
		{
			// While the tutorial owns the gamble direction, all key handling here is off, so
			// Escape can neither skip nor close.
			if (MonoSingleton<TutorialHandler>.instance.isOpenGambleDirection)
			{
				return;
			}
			// A hidden Done button means a reveal coroutine is still running or has not reached
			// its end. The return keeps the close branch below from acting mid-sequence.
			if (!this._done.gameObject.activeSelf)
			{
				if (Input.GetKeyDown(KeyCode.Escape) && this._isSkipGamble)
				{
					this.SkipDirection();
				}
				return;
			}
			if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.Android)
			{
				if (Input.GetKeyUp(KeyCode.Escape))
				{
					PopupBase.CloseLastPopup();
				}
			}
		}

		/// <summary>
		/// Combined entry point. A non-null creatureData starts the creature sequence, and a type
		/// other than ItemType.None starts the item sequence. value is the item amount and defaults
		/// to -1.
		/// </summary>
		public void OpenDirection(RaidGambleDirectionPopup.DirectionType directionType, CreatureData creatureData, ItemType type = ItemType.None, int value = -1)
		{
			base.OpenPopup(false);
			// This blocks the shared back-key controller for the whole sequence.
			// ResultGambleDirection sets it back to false just before the base close.
			ContentsViewBase._backController.isNotBackKey = true;
			this._bgm_01 = GameObject.Find("BGM").gameObject.transform.GetComponent<AudioSource>();
			// Mutes the scene music so only the popup's own AudioSource (_p_audio) plays the
			// direction sounds.
			this._bgm_01.volume = 0f;
			this._p_audio = base.transform.GetComponent<AudioSource>();
			// Every lookup below depends on the prefab's hierarchy. Creature_Obj and Creatuer_fg
			// are found by exact name, and the rest by child index, so renaming or reordering
			// children in the prefab changes which objects these fields hold.
			this._RaidGambleBg_01 = NGUITools.AddChild(this._directionParent, this._raidGambleBg);
			this._reinobj = this._RaidGambleBg_01.transform.FindChild("Creature_Obj").gameObject;
			this._reinfg = this._RaidGambleBg_01.transform.FindChild("Creatuer_fg").gameObject;
			this._bg_eff_01 = this._reinfg.transform.GetChild(3).gameObject;
			this._eff_01 = this._reinfg.transform.GetChild(5).gameObject;
			this._eff_02 = this._reinfg.transform.GetChild(6).gameObject;
			this._illust_01 = this._reinobj.transform.GetChild(0).gameObject;
			this._item_01 = this._reinobj.transform.GetChild(1).gameObject;
			this._item_02 = this._reinobj.transform.GetChild(2).gameObject;
			this._item_03 = this._reinobj.transform.GetChild(3).gameObject;
			this._item_04 = this._reinobj.transform.GetChild(4).gameObject;
			this._box_01 = this._reinobj.transform.GetChild(5).gameObject;
			this._effLower = this._RaidGambleBg_01.transform.GetChild(1).gameObject;
			this._done.gameObject.SetActive(false);
			this._skipButton.gameObject.SetActive(false);
			// Escape skipping stays off until the coroutine reaches its skip window about one
			// second in.
			this._isSkipGamble = false;
			this._portrait.SetActive(false);
			// When the tutorial drives the gamble, its own direction overlay is hidden so it does
			// not cover this sequence.
			if (MonoSingleton<TutorialHandler>.instance.isOpenGambleDirection)
			{
				this._done.gameObject.SetActive(false);
				MonoSingleton<TutorialHandler>.instance.HideDirect();
			}
			if (creatureData != null)
			{
				this._creatureData = creatureData;
				this._openType = RaidGambleDirectionPopup.OpenType.Creature;
				this._creatureRarity = TableCreature.GetRarity(creatureData.tableIndex);
				// The coroutines are started by string name so that ClosePopup's StopCoroutine
				// calls, which also use names, can stop them.
				base.StartCoroutine("RunAni_02");
			}
			// This check runs after the creature branch. When both inputs are given, _openType
			// ends as Item and the item coroutine is started as well.
			if (type != ItemType.None)
			{
				this._openType = RaidGambleDirectionPopup.OpenType.Item;
				this._itemType = type;
				this._itemCount = value;
				base.StartCoroutine("RunAni_01");
			}
		}

		/// <summary>
		/// Item-only entry point. It builds the same cached objects as the combined overload and
		/// always starts RunAni_01 for the given type and amount.
		/// </summary>
		public void OpenDirection(ItemType type, int value)
		{
			base.OpenPopup(false);
			ContentsViewBase._backController.isNotBackKey = true;
			this._openType = RaidGambleDirectionPopup.OpenType.Item;
			this._itemType = type;
			this._itemCount = value;
			this._bgm_01 = GameObject.Find("BGM").gameObject.transform.GetComponent<AudioSource>();
			this._bgm_01.volume = 0f;
			this._p_audio = base.transform.GetComponent<AudioSource>();
			this._RaidGambleBg_01 = NGUITools.AddChild(this._directionParent, this._raidGambleBg);
			this._reinobj = this._RaidGambleBg_01.transform.FindChild("Creature_Obj").gameObject;
			this._reinfg = this._RaidGambleBg_01.transform.FindChild("Creatuer_fg").gameObject;
			this._bg_eff_01 = this._reinfg.transform.GetChild(3).gameObject;
			this._eff_01 = this._reinfg.transform.GetChild(5).gameObject;
			this._eff_02 = this._reinfg.transform.GetChild(6).gameObject;
			this._illust_01 = this._reinobj.transform.GetChild(0).gameObject;
			this._item_01 = this._reinobj.transform.GetChild(1).gameObject;
			this._item_02 = this._reinobj.transform.GetChild(2).gameObject;
			this._item_03 = this._reinobj.transform.GetChild(3).gameObject;
			this._item_04 = this._reinobj.transform.GetChild(4).gameObject;
			this._box_01 = this._reinobj.transform.GetChild(5).gameObject;
			this._effLower = this._RaidGambleBg_01.transform.GetChild(1).gameObject;
			this._done.gameObject.SetActive(false);
			this._skipButton.gameObject.SetActive(false);
			this._isSkipGamble = false;
			this._portrait.SetActive(false);
			base.StartCoroutine("RunAni_01");
		}

		/// <summary>
		/// Creature-only entry point. It hides Done and Skip before building the background, then
		/// caches the creature and its table rarity for RunAni_02.
		/// </summary>
		public void OpenDirection(CreatureData creatureData)
		{
			base.OpenPopup(false);
			ContentsViewBase._backController.isNotBackKey = true;
			this._done.gameObject.SetActive(false);
			this._skipButton.gameObject.SetActive(false);
			this._isSkipGamble = false;
			this._creatureData = creatureData;
			this._openType = RaidGambleDirectionPopup.OpenType.Creature;
			this._bgm_01 = GameObject.Find("BGM").gameObject.transform.GetComponent<AudioSource>();
			this._bgm_01.volume = 0f;
			this._p_audio = base.transform.GetComponent<AudioSource>();
			this._RaidGambleBg_01 = NGUITools.AddChild(this._directionParent, this._raidGambleBg);
			this._reinobj = this._RaidGambleBg_01.transform.FindChild("Creature_Obj").gameObject;
			this._reinfg = this._RaidGambleBg_01.transform.FindChild("Creatuer_fg").gameObject;
			this._bg_eff_01 = this._reinfg.transform.GetChild(3).gameObject;
			this._eff_01 = this._reinfg.transform.GetChild(5).gameObject;
			this._eff_02 = this._reinfg.transform.GetChild(6).gameObject;
			this._illust_01 = this._reinobj.transform.GetChild(0).gameObject;
			this._item_01 = this._reinobj.transform.GetChild(1).gameObject;
			this._item_02 = this._reinobj.transform.GetChild(2).gameObject;
			this._item_03 = this._reinobj.transform.GetChild(3).gameObject;
			this._item_04 = this._reinobj.transform.GetChild(4).gameObject;
			this._box_01 = this._reinobj.transform.GetChild(5).gameObject;
			this._effLower = this._RaidGambleBg_01.transform.GetChild(1).gameObject;
			this._creatureRarity = TableCreature.GetRarity(creatureData.tableIndex);
			base.StartCoroutine("RunAni_02");
		}

		/// <summary>
		/// Called by name through the EventDelegate built in SetPortrait, which supplies the
		/// creature as parameter 0 when the finished portrait is tapped.
		/// </summary>
		private void OpenCreaturePopup(CreatureData data)
		{
			CreaturePopup component = PopupBase.GetPopup(PopupUINo.CreaturePopup).GetComponent<CreaturePopup>();
			component.OpenPopup(data, CreaturePopupStyle.LAYOUT_INFO_NOGETINFO);
		}

		/// <summary>
		/// Item timeline, in seconds from start. The screen fades in from black over 0.5. Skip
		/// appears at 1.0, the background effect at 1.3 and the start sound at 2.0. The white flash
		/// runs from 4.5 and skipping closes at 5.0. For example, a Gem then waits 0.5 + 1.0 and a
		/// final 1.0, so Done appears at 7.5.
		/// </summary>
		private IEnumerator RunAni_01()
		{
			this._portrait.SetActive(false);
			this._done.gameObject.SetActive(false);
			Color colFrom_ = new Color(0f, 0f, 0f, 1f);
			Color colTo = new Color(0f, 0f, 0f, 0f);
			// Fades a black overlay from opaque to transparent over 0.5 seconds, revealing the
			// freshly created background.
			MonoSingleton<Directors>.instance.ScreenColorTo(colFrom_, colTo, 0.5f, 0f);
			this._RaidGambleBg_01.transform.GetComponent<Animator>().Play("ani_RaidGamble_Bg_02");
			Util.SOUND.PlaySound(this._p_audio, this._gacha_enter, true);
			yield return new WaitForSeconds(1f);
			// The skip window never opens during a tutorial run, so the tutorial always sees the
			// full sequence.
			if (!MonoSingleton<TutorialHandler>.instance.isRunTutorial)
			{
				this._skipButton.gameObject.SetActive(true);
				this._isSkipGamble = true;
			}
			yield return new WaitForSeconds(0.3f);
			this._bg_eff_01.SetActive(true);
			yield return new WaitForSeconds(0.7f);
			Util.SOUND.PlaySound(this._p_audio, this._RaidGamble_start_01, true);
			yield return new WaitForSeconds(2.5f);
			// The first call takes white from transparent to opaque over 0.5. The second goes back
			// to transparent with 0.5 as its last argument, so the screen flashes white while the
			// box is swapped for the item.
			Color colFrom = new Color(1f, 1f, 1f, 1f);
			colTo = new Color(1f, 1f, 1f, 0f);
			MonoSingleton<Directors>.instance.ScreenColorTo(colTo, colFrom, 0.5f, 0f);
			MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 0.5f, 0.5f);
			yield return new WaitForSeconds(0.5f);
			// The window closes at the flash because from here on the reveal is already under way,
			// and RunItemSecond would only repeat it.
			this._skipButton.gameObject.SetActive(false);
			this._isSkipGamble = false;
			// Each item type picks its item object, animation and sounds. Gem and Gold also hide
			// the box and add a second sound and effect. A type matching none of the four branches
			// goes straight to the final one-second wait.
			if (this._itemType == ItemType.Gem)
			{
				this._box_01.SetActive(false);
				this._item_01.SetActive(true);
				this._RaidGambleBg_01.transform.GetComponent<Animator>().Play("ani_RaidGamble_Bg_04");
				Util.SOUND.PlaySound(this._p_audio, this._RaidGamble_result_04, true);
				yield return new WaitForSeconds(0.5f);
				Util.SOUND.PlaySound(this._p_audio, this._RaidGamble_result_05, true);
				this._eff_01.SetActive(true);
				yield return new WaitForSeconds(1f);
			}
			if (this._itemType == ItemType.Gold)
			{
				this._box_01.SetActive(false);
				this._item_02.SetActive(true);
				this._RaidGambleBg_01.transform.GetComponent<Animator>().Play("ani_RaidGamble_Bg_04");
				Util.SOUND.PlaySound(this._p_audio, this._RaidGamble_result_04, true);
				yield return new WaitForSeconds(0.5f);
				Util.SOUND.PlaySound(this._p_audio, this._RaidGamble_result_06, true);
				this._eff_02.SetActive(true);
				yield return new WaitForSeconds(1f);
			}
			if (this._itemType == ItemType.Gp)
			{
				this._item_03.SetActive(true);
				this._RaidGambleBg_01.transform.GetComponent<Animator>().Play("ani_RaidGamble_Bg_04");
				Util.SOUND.PlaySound(this._p_audio, this._RaidGamble_result_04, true);
				yield return new WaitForSeconds(1.5f);
			}
			if (this._itemType == ItemType.Ap)
			{
				this._item_04.SetActive(true);
				this._RaidGambleBg_01.transform.GetComponent<Animator>().Play("ani_RaidGamble_Bg_04");
				Util.SOUND.PlaySound(this._p_audio, this._RaidGamble_result_07, true);
				yield return new WaitForSeconds(1.5f);
			}
			yield return new WaitForSeconds(1f);
			this._done.gameObject.SetActive(true);
			// The portrait is filled only after Done shows. SetItemPortrait returns at once unless
			// _openType is Item.
			this.SetItemPortrait();
			yield break;
		}

		/// <summary>
		/// Creature timeline. It is the same as RunAni_01 up to the flash at 4.5 and 5.0, but the
		/// illustration sprite, name and race labels are filled before the first wait so they are
		/// ready when the box hides and the illustration shows at 5.0.
		/// </summary>
		private IEnumerator RunAni_02()
		{
			this._portrait.SetActive(false);
			this._done.gameObject.SetActive(false);
			Color colFrom_ = new Color(0f, 0f, 0f, 1f);
			Color colTo = new Color(0f, 0f, 0f, 0f);
			Util.SOUND.PlaySound(this._p_audio, this._gacha_enter, true);
			MonoSingleton<Directors>.instance.ScreenColorTo(colFrom_, colTo, 0.5f, 0f);
			this._RaidGambleBg_01.transform.GetComponent<Animator>().Play("ani_RaidGamble_Bg_02");
			// The eight star objects are the illustration's children 0 to 7. Children 8 and 9 are
			// the name and race labels used below.
			this._star_01 = this._illust_01.transform.GetChild(0).gameObject;
			this._star_02 = this._illust_01.transform.GetChild(1).gameObject;
			this._star_03 = this._illust_01.transform.GetChild(2).gameObject;
			this._star_04 = this._illust_01.transform.GetChild(3).gameObject;
			this._star_05 = this._illust_01.transform.GetChild(4).gameObject;
			this._star_06 = this._illust_01.transform.GetChild(5).gameObject;
			this._star_07 = this._illust_01.transform.GetChild(6).gameObject;
			this._star_08 = this._illust_01.transform.GetChild(7).gameObject;
			Util.ATLAS.ChangeAtlasWithSprite(this._illust_01.transform.GetComponent<UISprite>(), TableCreature.GetIllustAtlasName(this._creatureData.tableIndex), TableCreature.GetIllustName(this._creatureData.tableIndex));
			UILabel c_name = this._illust_01.transform.GetChild(8).gameObject.transform.GetComponent<UILabel>();
			UILabel ctype_name = this._illust_01.transform.GetChild(9).gameObject.transform.GetComponent<UILabel>();
			// The name string comes already coloured by grade from GetCreatureGradeColorName. The
			// race label is the enum value's ToString text.
			string creature_name = Util.GameContents.GetCreatureGradeColorName(this._creatureData.tableIndex);
			string creature_type_name = TableCreature.GetRace(this._creatureData.tableIndex).ToString();
			c_name.text = creature_name;
			ctype_name.text = creature_type_name;
			yield return new WaitForSeconds(1f);
			if (!MonoSingleton<TutorialHandler>.instance.isRunTutorial)
			{
				this._skipButton.gameObject.SetActive(true);
				this._isSkipGamble = true;
			}
			yield return new WaitForSeconds(0.3f);
			this._bg_eff_01.SetActive(true);
			yield return new WaitForSeconds(0.7f);
			Util.SOUND.PlaySound(this._p_audio, this._RaidGamble_start_01, true);
			yield return new WaitForSeconds(2.5f);
			Color colFrom = new Color(1f, 1f, 1f, 1f);
			colTo = new Color(1f, 1f, 1f, 0f);
			MonoSingleton<Directors>.instance.ScreenColorTo(colTo, colFrom, 0.5f, 0f);
			MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 0.5f, 0.5f);
			yield return new WaitForSeconds(0.5f);
			this._box_01.SetActive(false);
			this._skipButton.gameObject.SetActive(false);
			this._isSkipGamble = false;
			this._illust_01.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			this._RaidGambleBg_01.transform.GetComponent<Animator>().Play("ani_RaidGamble_Bg_03");
			// Only the five listed elements get an effect prefab under _effLower. Each is named
			// _gacha_eff_02, and any other element value gets no effect.
			ElementalType type = TableCreature.GetElemental(this._creatureData.tableIndex);
			if (type == ElementalType.Fire)
			{
				GameObject creature_eff_02 = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_gotcha_fire.prefab", this._effLower.transform);
				creature_eff_02.name = "_gacha_eff_02";
			}
			if (type == ElementalType.Water)
			{
				GameObject creature_eff_02 = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_gotcha_water.prefab", this._effLower.transform);
				creature_eff_02.name = "_gacha_eff_02";
			}
			if (type == ElementalType.Forest)
			{
				GameObject creature_eff_02 = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_gotcha_forest.prefab", this._effLower.transform);
				creature_eff_02.name = "_gacha_eff_02";
			}
			if (type == ElementalType.Light)
			{
				GameObject creature_eff_02 = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_gotcha_light.prefab", this._effLower.transform);
				creature_eff_02.name = "_gacha_eff_02";
			}
			if (type == ElementalType.Dark)
			{
				GameObject creature_eff_02 = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_gotcha_dark.prefab", this._effLower.transform);
				creature_eff_02.name = "_gacha_eff_02";
			}
			// The star child at index rarity - 1 is given its image based on the transcendence
			// level. The rarity is therefore expected to be between 1 and 8.
			Util.GameContents.GetOneStarImgName(this._illust_01.transform.GetChild(this._creatureRarity - 1), this._creatureData.transcendenceLevel);
			// Rarity picks both the star and the sound band. For example, rarity 3 lights _star_03
			// and plays result_02. Rarities 1 and 2 play result_01, 3 and 4 play result_02, and 5
			// to 8 play result_03.
			if (this._creatureRarity == 1)
			{
				this._star_01.SetActive(true);
				Util.SOUND.PlaySound(this._p_audio, this._RaidGamble_result_01, true);
			}
			if (this._creatureRarity == 2)
			{
				this._star_02.SetActive(true);
				Util.SOUND.PlaySound(this._p_audio, this._RaidGamble_result_01, true);
			}
			if (this._creatureRarity == 3)
			{
				this._star_03.SetActive(true);
				Util.SOUND.PlaySound(this._p_audio, this._RaidGamble_result_02, true);
			}
			if (this._creatureRarity == 4)
			{
				this._star_04.SetActive(true);
				Util.SOUND.PlaySound(this._p_audio, this._RaidGamble_result_02, true);
			}
			if (this._creatureRarity == 5)
			{
				this._star_05.SetActive(true);
				Util.SOUND.PlaySound(this._p_audio, this._RaidGamble_result_03, true);
			}
			if (this._creatureRarity == 6)
			{
				this._star_06.SetActive(true);
				Util.SOUND.PlaySound(this._p_audio, this._RaidGamble_result_03, true);
			}
			if (this._creatureRarity == 7)
			{
				this._star_07.SetActive(true);
				Util.SOUND.PlaySound(this._p_audio, this._RaidGamble_result_03, true);
			}
			if (this._creatureRarity == 8)
			{
				this._star_08.SetActive(true);
				Util.SOUND.PlaySound(this._p_audio, this._RaidGamble_result_03, true);
			}
			// The name and race labels are switched on only now, after the star, so they appear
			// together with the result.
			this._illust_01.transform.GetChild(8).gameObject.SetActive(true);
			this._illust_01.transform.GetChild(9).gameObject.SetActive(true);
			yield return new WaitForSeconds(1f);
			this._done.gameObject.SetActive(true);
			this.SetPortrait();
			yield break;
		}

		/// <summary>
		/// Builds a tappable creature portrait in the portrait slot. It does nothing when no
		/// creature was set, which is the case for item-only directions.
		/// </summary>
		private void SetPortrait()
		{
			if (this._creatureData == null)
			{
				return;
			}
			this._portrait.SetActive(true);
			this._portraitPos.SetActive(true);
			this._itemIcon.gameObject.SetActive(false);
			this._itemValue.gameObject.SetActive(false);
			// Any earlier portrait is removed first, so repeated reveals in one popup do not stack
			// portraits in the slot.
			UI.RemoveAllChildObject(this._portraitPos);
			IconPortrait component = ResourceLoader.CreatePrefab("UI", "Portrait.prefab", this._portraitPos.transform).GetComponent<IconPortrait>();
			// The new prefab takes the slot's layer so it renders with the rest of this popup.
			component.gameObject.layer = this._portraitPos.layer;
			component.SetPortrait(this._creatureData);
			// The callback is bound by method name, so renaming OpenCreaturePopup breaks the tap.
			// The creature is stored as parameter 0 to match that method's single argument.
			EventDelegate eventDelegate = new EventDelegate(this, "OpenCreaturePopup");
			eventDelegate.parameters[0].value = this._creatureData;
			component.SetSlotCallFunc(eventDelegate);
		}

		/// <summary>
		/// Shows the item icon and amount in place of a creature portrait. It runs only for Item
		/// directions.
		/// </summary>
		private void SetItemPortrait()
		{
			if (this._openType != RaidGambleDirectionPopup.OpenType.Item)
			{
				return;
			}
			this._portrait.SetActive(true);
			this._portraitPos.SetActive(false);
			this._itemIcon.gameObject.SetActive(true);
			this._itemValue.gameObject.SetActive(true);
			this._itemIcon.spriteName = Util.GameContents.GetItemTypeSpriteName(this._itemType, -1);
			this._itemValue.text = UI.AddThousandComma(this._itemCount);
		}

		/// <summary>
		/// Reached from the skip button or from Escape in Update. It cuts the intro at any point in
		/// the skip window and replays only the reveal for the current open type.
		/// </summary>
		private void SkipDirection()
		{
			this._isSkipGamble = false;
			this._skipButton.gameObject.SetActive(false);
			// This stops every coroutine on this popup, including whichever RunAni is running, so
			// its later steps never run. The background effect it may have enabled is turned off
			// by hand.
			base.StopAllCoroutines();
			this._bg_eff_01.SetActive(false);
			if (this._openType == RaidGambleDirectionPopup.OpenType.Creature)
			{
				this.SecondGambleDirect();
				return;
			}
			if (this._openType == RaidGambleDirectionPopup.OpenType.Item)
			{
				this.SecondItemGambleDirect();
			}
		}

		private void SecondGambleDirect()
		{
			base.StartCoroutine(this.RunSecond());
		}

		private void SecondItemGambleDirect()
		{
			base.StartCoroutine(this.RunItemSecond());
		}

		/// <summary>
		/// Skip path for creatures. It plays the enter and start sounds at once, refills the stars,
		/// illustration and labels, then flashes white and runs the same reveal as the end of
		/// RunAni_02. Done appears about 2.0 seconds after the skip.
		/// </summary>
		private IEnumerator RunSecond()
		{
			this._portrait.SetActive(false);
			this._done.gameObject.SetActive(false);
			this._skipButton.gameObject.SetActive(false);
			this._isSkipGamble = false;
			Util.SOUND.PlaySound(this._p_audio, this._gacha_enter, true);
			this._star_01 = this._illust_01.transform.GetChild(0).gameObject;
			this._star_02 = this._illust_01.transform.GetChild(1).gameObject;
			this._star_03 = this._illust_01.transform.GetChild(2).gameObject;
			this._star_04 = this._illust_01.transform.GetChild(3).gameObject;
			this._star_05 = this._illust_01.transform.GetChild(4).gameObject;
			this._star_06 = this._illust_01.transform.GetChild(5).gameObject;
			this._star_07 = this._illust_01.transform.GetChild(6).gameObject;
			this._star_08 = this._illust_01.transform.GetChild(7).gameObject;
			Util.ATLAS.ChangeAtlasWithSprite(this._illust_01.transform.GetComponent<UISprite>(), TableCreature.GetIllustAtlasName(this._creatureData.tableIndex), TableCreature.GetIllustName(this._creatureData.tableIndex));
			UILabel c_name = this._illust_01.transform.GetChild(8).gameObject.transform.GetComponent<UILabel>();
			UILabel ctype_name = this._illust_01.transform.GetChild(9).gameObject.transform.GetComponent<UILabel>();
			string creature_name = Util.GameContents.GetCreatureGradeColorName(this._creatureData.tableIndex);
			string creature_type_name = TableCreature.GetRace(this._creatureData.tableIndex).ToString();
			c_name.text = creature_name;
			ctype_name.text = creature_type_name;
			Util.SOUND.PlaySound(this._p_audio, this._RaidGamble_start_01, true);
			Color colFrom = new Color(1f, 1f, 1f, 1f);
			Color colTo = new Color(1f, 1f, 1f, 0f);
			MonoSingleton<Directors>.instance.ScreenColorTo(colTo, colFrom, 0.5f, 0f);
			MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 0.5f, 0.5f);
			yield return new WaitForSeconds(0.5f);
			this._box_01.SetActive(false);
			this._illust_01.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			this._RaidGambleBg_01.transform.GetComponent<Animator>().Play("ani_RaidGamble_Bg_03");
			ElementalType type = TableCreature.GetElemental(this._creatureData.tableIndex);
			if (type == ElementalType.Fire)
			{
				GameObject creature_eff_02 = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_gotcha_fire.prefab", this._effLower.transform);
				creature_eff_02.name = "_gacha_eff_02";
			}
			if (type == ElementalType.Water)
			{
				GameObject creature_eff_02 = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_gotcha_water.prefab", this._effLower.transform);
				creature_eff_02.name = "_gacha_eff_02";
			}
			if (type == ElementalType.Forest)
			{
				GameObject creature_eff_02 = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_gotcha_forest.prefab", this._effLower.transform);
				creature_eff_02.name = "_gacha_eff_02";
			}
			if (type == ElementalType.Light)
			{
				GameObject creature_eff_02 = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_gotcha_light.prefab", this._effLower.transform);
				creature_eff_02.name = "_gacha_eff_02";
			}
			if (type == ElementalType.Dark)
			{
				GameObject creature_eff_02 = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_gotcha_dark.prefab", this._effLower.transform);
				creature_eff_02.name = "_gacha_eff_02";
			}
			Util.GameContents.GetOneStarImgName(this._illust_01.transform.GetChild(this._creatureRarity - 1), this._creatureData.transcendenceLevel);
			if (this._creatureRarity == 1)
			{
				this._star_01.SetActive(true);
				Util.SOUND.PlaySound(this._p_audio, this._RaidGamble_result_01, true);
			}
			if (this._creatureRarity == 2)
			{
				this._star_02.SetActive(true);
				Util.SOUND.PlaySound(this._p_audio, this._RaidGamble_result_01, true);
			}
			if (this._creatureRarity == 3)
			{
				this._star_03.SetActive(true);
				Util.SOUND.PlaySound(this._p_audio, this._RaidGamble_result_02, true);
			}
			if (this._creatureRarity == 4)
			{
				this._star_04.SetActive(true);
				Util.SOUND.PlaySound(this._p_audio, this._RaidGamble_result_02, true);
			}
			if (this._creatureRarity == 5)
			{
				this._star_05.SetActive(true);
				Util.SOUND.PlaySound(this._p_audio, this._RaidGamble_result_03, true);
			}
			if (this._creatureRarity == 6)
			{
				this._star_06.SetActive(true);
				Util.SOUND.PlaySound(this._p_audio, this._RaidGamble_result_03, true);
			}
			if (this._creatureRarity == 7)
			{
				this._star_07.SetActive(true);
				Util.SOUND.PlaySound(this._p_audio, this._RaidGamble_result_03, true);
			}
			if (this._creatureRarity == 8)
			{
				this._star_08.SetActive(true);
				Util.SOUND.PlaySound(this._p_audio, this._RaidGamble_result_03, true);
			}
			this._illust_01.transform.GetChild(8).gameObject.SetActive(true);
			this._illust_01.transform.GetChild(9).gameObject.SetActive(true);
			yield return new WaitForSeconds(1f);
			this._done.gameObject.SetActive(true);
			this.SetPortrait();
			yield break;
		}

		/// <summary>
		/// Skip path for items. It goes straight to the white flash and then the per-type reveal
		/// from RunAni_01. For example, a Gold skip shows Done after 0.5 + 0.5 + 1.0 + 1.0, which
		/// is 3.0 seconds.
		/// </summary>
		private IEnumerator RunItemSecond()
		{
			this._portrait.SetActive(false);
			this._done.gameObject.SetActive(false);
			this._skipButton.gameObject.SetActive(false);
			this._isSkipGamble = false;
			Color colFrom = new Color(1f, 1f, 1f, 1f);
			Color colTo = new Color(1f, 1f, 1f, 0f);
			MonoSingleton<Directors>.instance.ScreenColorTo(colTo, colFrom, 0.5f, 0f);
			MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 0.5f, 0.5f);
			yield return new WaitForSeconds(0.5f);
			if (this._itemType == ItemType.Gem)
			{
				this._box_01.SetActive(false);
				this._item_01.SetActive(true);
				this._RaidGambleBg_01.transform.GetComponent<Animator>().Play("ani_RaidGamble_Bg_04");
				Util.SOUND.PlaySound(this._p_audio, this._RaidGamble_result_04, true);
				yield return new WaitForSeconds(0.5f);
				Util.SOUND.PlaySound(this._p_audio, this._RaidGamble_result_05, true);
				this._eff_01.SetActive(true);
				yield return new WaitForSeconds(1f);
			}
			if (this._itemType == ItemType.Gold)
			{
				this._box_01.SetActive(false);
				this._item_02.SetActive(true);
				this._RaidGambleBg_01.transform.GetComponent<Animator>().Play("ani_RaidGamble_Bg_04");
				Util.SOUND.PlaySound(this._p_audio, this._RaidGamble_result_04, true);
				yield return new WaitForSeconds(0.5f);
				Util.SOUND.PlaySound(this._p_audio, this._RaidGamble_result_06, true);
				this._eff_02.SetActive(true);
				yield return new WaitForSeconds(1f);
			}
			if (this._itemType == ItemType.Gp)
			{
				this._item_03.SetActive(true);
				this._RaidGambleBg_01.transform.GetComponent<Animator>().Play("ani_RaidGamble_Bg_04");
				Util.SOUND.PlaySound(this._p_audio, this._RaidGamble_result_04, true);
				yield return new WaitForSeconds(1.5f);
			}
			if (this._itemType == ItemType.Ap)
			{
				this._item_04.SetActive(true);
				this._RaidGambleBg_01.transform.GetComponent<Animator>().Play("ani_RaidGamble_Bg_04");
				Util.SOUND.PlaySound(this._p_audio, this._RaidGamble_result_07, true);
				yield return new WaitForSeconds(1.5f);
			}
			yield return new WaitForSeconds(1f);
			this._done.gameObject.SetActive(true);
			this.SetItemPortrait();
			yield break;
		}

		/// <summary>
		/// Done's handler. It stops only the two coroutines started by name, then runs the closing
		/// fade. The actual close happens at the end of ResultGambleDirection through
		/// base.ClosePopup.
		/// </summary>
		public override void ClosePopup()
		{
			base.StopCoroutine("RunAni_01");
			base.StopCoroutine("RunAni_02");
			base.StartCoroutine("ResultGambleDirection");
		}

		/// <summary>
		/// Closing sequence. It hides all controls, fades to black and back, restores music and
		/// destroys the background instance at the black point (0.5 seconds), collects garbage at
		/// 1.0 seconds, then releases the tutorial flag and the back key before the base close.
		/// </summary>
		private IEnumerator ResultGambleDirection()
		{
			this._portrait.SetActive(false);
			this._done.gameObject.SetActive(false);
			this._skipButton.gameObject.SetActive(false);
			this._isSkipGamble = false;
			Color colFrom = new Color(0f, 0f, 0f, 0f);
			Color colTo = new Color(0f, 0f, 0f, 1f);
			MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 0.5f, 0f);
			MonoSingleton<Directors>.instance.ScreenColorTo(colTo, colFrom, 0.5f, 0.5f);
			yield return new WaitForSeconds(0.5f);
			// The music returns to a fixed 0.5, not the volume it had before OpenDirection set it
			// to 0.
			this._bgm_01.volume = 0.5f;
			// Destroying the instance drops everything cached from it. The next OpenDirection
			// creates a fresh one.
			UnityEngine.Object.Destroy(this._RaidGambleBg_01);
			yield return new WaitForSeconds(0.5f);
			// Runs a full collection after the large background has been destroyed. The delay of
			// one further 0.5 seconds gives Destroy time to complete at the end of the frame.
			GC.Collect();
			Util.LOG.DebugInGame("System.GC.Collect()");
			if (MonoSingleton<TutorialHandler>.instance.isOpenGambleDirection)
			{
				MonoSingleton<TutorialHandler>.instance.isOpenGambleDirection = false;
			}
			// This must run before base.ClosePopup so the back controller works again once the
			// popup is gone.
			ContentsViewBase._backController.isNotBackKey = false;
			base.ClosePopup();
			yield break;
		}

		/// <summary>
		/// Opens a follow-up popup for the won reward. For items it is a small portrait popup with
		/// a get message, and for creatures it is the creature popup in creature book layout.
		/// </summary>
		private void DirectionAfterPopupOpen()
		{
			if (this._openType == RaidGambleDirectionPopup.OpenType.Item)
			{
				string text = Localization.Get("Cont_GetItem");
				// The message changes when the new total would reach the limit. For example, a
				// limit of 1000 with 900 held and 100 won gives 1000 <= 1000, so the
				// cannot-take-gold text is shown.
				if (this._itemType == ItemType.Gold && TableInitData.GetUserGoldMaxLimit(1) <= GSingleton<StorageUser>.instance.gold + this._itemCount)
				{
					text = Localization.Get("Cont_CannotTakeGold");
				}
				PortraitPopup portraitPopup = (PortraitPopup)PopupBase.GetPopup(PopupUINo.PortraitSmallPopup);
				portraitPopup.OpenPopup(true);
				portraitPopup.SetPopupLabel("Title_GetItem", text, string.Empty, false);
				portraitPopup.SetSlotFromSprite(this._itemType, this._itemCount, 0, false);
				portraitPopup.RefreshPortrait(1, false);
			}
			if (this._openType == RaidGambleDirectionPopup.OpenType.Creature)
			{
				CreaturePopup creaturePopup = (CreaturePopup)PopupBase.GetPopup(PopupUINo.CreaturePopup);
				creaturePopup.OpenPopup(this._creatureData, CreaturePopupStyle.LAYOUT_CREATUREBOOK);
			}
		}
	}
}
