/*
 * Plays a reward reveal inside a popup: an intro animation, then a result card for an item type
 * with a count, a creature, or a creature item. Each OpenDirection overload mutes the BGM source,
 * replaces any earlier background instance with a fresh copy of _CpGambleBg, records _openType and
 * the reward data, and starts the matching First coroutine. That coroutine opens a skip window and
 * then chains into a Second coroutine, which fills the card by walking fixed child indices of the
 * instance and finally shows Done. SkipDirection jumps straight to the Second stage, chosen by
 * _openType. Done, or the back key once Done is visible, runs ClosePopup, which fades out,
 * restores the BGM volume, destroys the instance and closes the popup.
 */
namespace Creatures
{
	using System;
	using System.Collections;
	using UnityEngine;

	public class CpGambleDirectionPopup : PopupBase
	{
		// Popup Parts
		private GameObject			_directionParent;

		/// <summary>
		/// Besides closing the popup, its active state is the mode switch for Update: while it is
		/// hidden, Escape may skip the reveal; once it is visible, Escape closes the popup.
		/// </summary>
		private UIButton			_done						= null;
		private UIButton			_skipButton					= null;
		private AudioSource			_bgm_01						= null;
		/// <summary>
		/// The AudioSource on this popup's own object; all three clips play through it.
		/// </summary>
		private AudioSource			_p_audio					= null;
		/// <summary>
		/// Two fade pairs, filled in OnInitialize: opaque black to clear black for fades from
		/// black, and opaque white to clear white for white flashes.
		/// </summary>
		private Color				colFrom_01					= default(Color);
		private Color				colTo_01					= default(Color);
		private Color				colFrom_02					= default(Color);
		private Color				colTo_02					= default(Color);
		public GameObject			_CpGambleBg;
		/// <summary>
		/// The live copy of _CpGambleBg under _directionParent; every coroutine drives its Animator
		/// and reads its children, and ResultGambleDirection destroys it.
		/// </summary>
		private GameObject			_CpGambleBg_01				= null;
		public AudioClip			_CpGamble_Eff_01;
		public AudioClip			_CpGamble_Start_01;
		public AudioClip			_CpGamble_Result_01;
		/// <summary>
		/// Gates the Escape skip in Update; only the First coroutines set it true, and only for the
		/// window between their first and fourth seconds.
		/// </summary>
		private bool				_isSkipGamble				= true;
		private GameObject			portraitNew					= null;

		private GameObject			_box_01						= null;

		/// <summary>
		/// Set by OpenDirection and read by SkipDirection to choose which result coroutine to jump
		/// to.
		/// </summary>
		private OpenType			_openType;
		private ItemType			_itemType;
		private int					_itemCount;
		private CreatureData		_creatureData;
		private ItemData			_itemData;
		private int					_creatureRarity;

		public enum DirectionType
		{
			Cp = 0,
			Raid = 1,
		}

		private enum OpenType
		{
			None = 0,
			Item = 1,
			Creature = 2,
			CreatureItem = 3,
		}

		/// <summary>
		/// The numbers are part indices passed to GetPart, not ordinal positions.
		/// </summary>
		public enum ChildParts
		{
			Direction = 3,
			Done = 4,
			SkipButton = 5,
			Portrait = 6,
		}

		/// <summary>
		/// Wires the parts once. Clearing _done.onClick before adding ClosePopup keeps a repeated
		/// initialise from stacking handlers, so one click does not close twice.
		/// </summary>
		public override void OnInitialize()
		{
			GetComponent<BoxCollider>().enabled = true;
			// Object Connect
			_directionParent = GetPart<GameObject>(ChildParts.Direction);
			_done = GetPart<UIButton>(ChildParts.Done);
			_done.onClick.Clear();
			colFrom_01 = new Color(0, 0, 0, 1);
			colTo_01 = new Color(0, 0, 0, 0);
			colFrom_02 = new Color(1, 1, 1, 1);
			colTo_02 = new Color(1, 1, 1, 0);

			EventDelegate.Add(_done.onClick, ClosePopup);

			// SkipButton 초기화
			_skipButton = GetPart<UIButton>(ChildParts.SkipButton);
			// Hidden here; only a First coroutine reveals it, once its skip window opens.
			_skipButton.gameObject.SetActive(false);
			EventDelegate.Add(_skipButton.onClick, SkipDirection);
		}

		/// <summary>
		/// Returns at once during a tutorial reveal, so neither skip nor back key acts. Otherwise,
		/// while Done is hidden, Escape key-down skips, but only inside the skip window; once Done
		/// shows, Escape key-up closes the popup, and only in the editors or on Android.
		/// </summary>
		private void Update()
		{
			if (MonoSingleton<TutorialHandler>.instance.isOpenGambleDirection) { return; }

			// 애니메이션 스킵
			if (!_done.gameObject.activeSelf) {
				if (Input.GetKeyDown(KeyCode.Escape) && _isSkipGamble) {
					SkipDirection();
				}
				return;
			}

			// BackKey 입력
			if (Application.platform == RuntimePlatform.WindowsEditor ||
				Application.platform == RuntimePlatform.OSXEditor ||
				Application.platform == RuntimePlatform.Android) {
				if (Input.GetKeyUp(KeyCode.Escape)) {
					CloseLastPopup();
				}
			}
		}

		// 가챠시 연출팝업을 여는 부분.
		public void OpenDirection(CpGambleDirectionPopup.DirectionType directionType, ItemData itemData, CreatureData creatureData, ItemType type = ItemType.None, int value = -1)
		{
			OpenPopup(false);
			// Blocks content-level back handling while the reveal plays; ResultGambleDirection
			// clears it again.
			ContentsViewBase._backController.isNotBackKey = true;
			// Looks the BGM object up by name. It is muted here, and on close it is set to 0.5
			// rather than back to its earlier volume.
			_bgm_01 = GameObject.Find("BGM").gameObject.transform.GetComponent<AudioSource>();
			_bgm_01.volume = 0f;
			_p_audio = this.transform.GetComponent<AudioSource>();
			// 연출 시작
			UI.RemoveAllChildObject(_directionParent);
			_CpGambleBg_01 = NGUITools.AddChild(_directionParent, _CpGambleBg);
			_done.gameObject.SetActive(false);
			_skipButton.gameObject.SetActive(false);
			// No skipping until the First coroutine opens its window.
			_isSkipGamble = false;

			// 튜토리얼에서의 캐릭터 뽑기 연출이면 Portrait 팝업 off 추가
			if(MonoSingleton<TutorialHandler>.instance.isOpenGambleDirection) {
				_done.gameObject.SetActive(false);
				MonoSingleton<TutorialHandler>.instance.HideDirect();
			}

			// item 보상소 연출
			if (type != ItemType.None) {
				_openType = OpenType.Item;
				_itemType = type;
				_itemCount = value;
				// Started by name because StopCoroutine with a string, as used in ClosePopup, only
				// stops coroutines that were started by that string.
				StartCoroutine("RunItemFirst");
			}

			// creature 보상소 연출
			if (creatureData != null) {
				_creatureData = creatureData;
				_openType = OpenType.Creature;
				_creatureRarity = TableCreature.GetRarity(creatureData.tableIndex);
				StartCoroutine("RunCreatureFirst");
			}

			// creatureItem 보상소 연출
			if (itemData != null) {
				_itemData = itemData;
				_openType = OpenType.CreatureItem;
				_creatureRarity = TableCreatureItem.GetItemRarity(_itemData.tableIndex);
				StartCoroutine("RunCreatureItemFirst");
			}
		}
		// Item 보상 연출(컨텐츠 보상)
		public void OpenDirection(ItemType type, int value)
		{
			OpenPopup(false);
			ContentsViewBase._backController.isNotBackKey = true;
			_done.gameObject.SetActive(false);
			_skipButton.gameObject.SetActive(false);
			_isSkipGamble = false;
			_openType = OpenType.Item;
			_itemType = type;
			_itemCount = value;
			_bgm_01 = GameObject.Find("BGM").gameObject.transform.GetComponent<AudioSource>();
			_bgm_01.volume = 0f;
			_p_audio = this.transform.GetComponent<AudioSource>();
			UI.RemoveAllChildObject(_directionParent);
			_CpGambleBg_01 = NGUITools.AddChild(_directionParent, _CpGambleBg);
			StartCoroutine("RunItemFirst");
		}

		// Creature 보상 연출(컨텐츠 보상)
		public void OpenDirection(CreatureData creatureData)
		{
			OpenPopup(false);
			ContentsViewBase._backController.isNotBackKey = true;
			_done.gameObject.SetActive(false);
			_skipButton.gameObject.SetActive(false);
			_isSkipGamble = false;
			_openType = OpenType.Creature;
			_creatureData = creatureData;
			_bgm_01 = GameObject.Find("BGM").gameObject.transform.GetComponent<AudioSource>();
			_bgm_01.volume = 0f;
			_p_audio = this.transform.GetComponent<AudioSource>();
			UI.RemoveAllChildObject(_directionParent);
			_CpGambleBg_01 = NGUITools.AddChild(_directionParent, _CpGambleBg);
			_creatureRarity = TableCreature.GetRarity(creatureData.tableIndex);
			StartCoroutine("RunCreatureFirst");
		}
		// CreatureItem 보상 연출(컨텐츠 보상)
		public void OpenDirection(ItemData itemData)
		{
			OpenPopup(false);
			ContentsViewBase._backController.isNotBackKey = true;
			_done.gameObject.SetActive(false);
			_skipButton.gameObject.SetActive(false);
			_isSkipGamble = false;
			_openType = OpenType.CreatureItem;
			_itemData = itemData;
			_bgm_01 = GameObject.Find("BGM").gameObject.transform.GetComponent<AudioSource>();
			_bgm_01.volume = 0f;
			_p_audio = this.transform.GetComponent<AudioSource>();
			UI.RemoveAllChildObject(_directionParent);
			_CpGambleBg_01 = NGUITools.AddChild(_directionParent, _CpGambleBg);
			_creatureRarity = TableCreatureItem.GetItemRarity(itemData.tableIndex);
			StartCoroutine("RunCreatureItemFirst");
		}

		/// <summary>
		/// Bound by name as an EventDelegate in RunCreatureSecond, with the creature placed in
		/// parameter slot 0. A rename or a change of signature breaks that binding without any
		/// compile error.
		/// </summary>
		private void OpenCreaturePopup(CreatureData data)
		{
			// Setting
			CreaturePopup popup = PopupBase.GetPopup(PopupUINo.CreaturePopup).GetComponent<CreaturePopup>();
			popup.OpenPopup(data, CreaturePopupStyle.LAYOUT_INFO_NOGETINFO);
		}
		/// <summary>
		/// Bound the same way from RunCreatureItemSecond, with the item data in slot 0.
		/// </summary>
		private void OpenItemPopup(ItemData data)
		{
			// Setting
			ItemPopup popup = PopupBase.GetPopup(PopupUINo.ItemPopup).GetComponent<ItemPopup>();
			popup.OpenPopup(data, true, ItemPopupStyle.INFO_NOGETINFO, ITEMPOPUP_SIMPLEINFO_TYPE.INFO);
		}

		// Item 연출
		private IEnumerator RunItemFirst()
		{
			_done.gameObject.SetActive(false);
			MonoSingleton<Directors>.instance.ScreenColorTo(colFrom_01, colTo_01, 0.5f, 0);
			_CpGambleBg_01.transform.GetComponent<Animator>().Play("ani_cp_gamble_01");
			Util.SOUND.PlaySound(this._p_audio, this._CpGamble_Eff_01, true);
			yield return new WaitForSeconds(1f);
			if (!MonoSingleton<TutorialHandler>.instance.isRunTutorial) {
				_skipButton.gameObject.SetActive(true);
				_isSkipGamble = true;
			}
			yield return new WaitForSeconds(1f);
			Util.SOUND.PlaySound(this._p_audio, this._CpGamble_Start_01, true);
			yield return new WaitForSeconds(2f);
			// Fades from clear white to opaque white, so the screen is covered when the result is
			// laid out; the Second coroutine fades back from white.
			MonoSingleton<Directors>.instance.ScreenColorTo(colTo_02, colFrom_02, 0.5f, 0);
			_skipButton.gameObject.SetActive(false);
			_isSkipGamble = false;
			yield return new WaitForSeconds(0.5f);
			// Started with the enumerator rather than by name, so ClosePopup's StopCoroutine calls
			// by name do not reach it.
			StartCoroutine(RunItemSecond());
		}

		// Creature 연출
		private IEnumerator RunCreatureFirst()
		{
			_done.gameObject.SetActive(false);
			MonoSingleton<Directors>.instance.ScreenColorTo(colFrom_01, colTo_01, 0.5f, 0);
			_CpGambleBg_01.transform.GetComponent<Animator>().Play("ani_cp_gamble_01");
			Util.SOUND.PlaySound(this._p_audio, this._CpGamble_Eff_01, true);
			yield return new WaitForSeconds(1f);
			if (!MonoSingleton<TutorialHandler>.instance.isRunTutorial) {
				_skipButton.gameObject.SetActive(true);
				_isSkipGamble = true;
			}
			yield return new WaitForSeconds(1f);
			Util.SOUND.PlaySound(this._p_audio, this._CpGamble_Start_01, true);
			yield return new WaitForSeconds(2f);
			MonoSingleton<Directors>.instance.ScreenColorTo(colTo_02, colFrom_02, 0.5f, 0);
			_skipButton.gameObject.SetActive(false);
			_isSkipGamble = false;
			yield return new WaitForSeconds(0.5f);
			StartCoroutine(RunCreatureSecond());
		}
		// CreatureItem 연출
		private IEnumerator RunCreatureItemFirst()
		{
			_done.gameObject.SetActive(false);
			MonoSingleton<Directors>.instance.ScreenColorTo(colFrom_01, colTo_01, 0.5f, 0);
			_CpGambleBg_01.transform.GetComponent<Animator>().Play("ani_cp_gamble_01");
			Util.SOUND.PlaySound(this._p_audio, this._CpGamble_Eff_01, true);
			yield return new WaitForSeconds(1f);
			if (!MonoSingleton<TutorialHandler>.instance.isRunTutorial) {
				_skipButton.gameObject.SetActive(true);
				_isSkipGamble = true;
			}
			yield return new WaitForSeconds(1f);
			Util.SOUND.PlaySound(this._p_audio, this._CpGamble_Start_01, true);
			yield return new WaitForSeconds(2f);
			MonoSingleton<Directors>.instance.ScreenColorTo(colTo_02, colFrom_02, 0.5f, 0);
			_skipButton.gameObject.SetActive(false);
			_isSkipGamble = false;
			yield return new WaitForSeconds(0.5f);
			StartCoroutine(RunCreatureItemSecond());
		}

		// 연출 파트
		private void SkipDirection()
		{
			_isSkipGamble = false;
			_skipButton.gameObject.SetActive(false);
			StopAllCoroutines();
			if (_openType == OpenType.Creature) {
				SecondCreatureGambleDirect();
			} else if (_openType == OpenType.Item) {
				SecondItemGambleDirect();
			} else if (_openType == OpenType.CreatureItem) {
				StartCoroutine(RunCreatureItemSecond());
			}
		}

		private void SecondItemGambleDirect()
		{
			StartCoroutine(RunItemSecond());
		}

		private void SecondCreatureGambleDirect()
		{
			StartCoroutine(RunCreatureSecond());
		}

		// Item
		private IEnumerator RunItemSecond()
		{
			_done.gameObject.SetActive(false);
			_skipButton.gameObject.SetActive(false);
			_isSkipGamble = false;
			MonoSingleton<Directors>.instance.ScreenColorTo(colFrom_02, colTo_02, 0.5f, 0);
			_CpGambleBg_01.transform.GetComponent<Animator>().Play("ani_cp_gamble_02");
			Util.SOUND.PlaySound(this._p_audio, this._CpGamble_Result_01, true);

			// The layout is reached by position: child 2 of the instance, then its child 0, holds
			// the ten slots. Reordering the prefab's children breaks every Second coroutine.
			GameObject _creature_list = _CpGambleBg_01.transform.GetChild(2).transform.GetChild(0).gameObject;

			// 마지막 캐릭터 컨테이너
			GameObject _creature_01 = _creature_list.transform.GetChild(0).gameObject;
			GameObject _creature_02 = _creature_list.transform.GetChild(1).gameObject;
			GameObject _creature_03 = _creature_list.transform.GetChild(2).gameObject;
			GameObject _creature_04 = _creature_list.transform.GetChild(3).gameObject;
			GameObject _creature_05 = _creature_list.transform.GetChild(4).gameObject;
			GameObject _creature_06 = _creature_list.transform.GetChild(5).gameObject;
			GameObject _creature_07 = _creature_list.transform.GetChild(6).gameObject;
			GameObject _creature_08 = _creature_list.transform.GetChild(7).gameObject;
			GameObject _creature_09 = _creature_list.transform.GetChild(8).gameObject;
			GameObject _creature_10 = _creature_list.transform.GetChild(9).gameObject;

			// 마지막 캐릭터 모습 컨테이너
			GameObject _item_icon = _creature_01.transform.GetChild(1).gameObject;
			GameObject _type_creature = _item_icon.transform.GetChild(1).gameObject;
			GameObject _type_item = _item_icon.transform.GetChild(2).gameObject;

			// 마지막 캐릭터 찾아오기 전에 몇갈레인지 초기설정.
			UISprite _bg_01 = _item_icon.transform.GetChild(0).transform.GetChild(0).GetComponent<UISprite>();
			UISprite _bg_02 = _item_icon.transform.GetChild(0).transform.GetChild(1).GetComponent<UISprite>();
			UISprite _bg_03 = _item_icon.transform.GetChild(0).transform.GetChild(2).GetComponent<UISprite>();

			// 아이템 컨테이너
			UISprite _item_sprite = _type_item.transform.GetChild(0).transform.GetComponent<UISprite>();
			UILabel _item_value = _item_icon.transform.GetChild(4).transform.GetComponent<UILabel>();

			_creature_01.SetActive(true);
			_creature_02.SetActive(false);
			_creature_03.SetActive(false);
			_creature_04.SetActive(false);
			_creature_05.SetActive(false);
			_creature_06.SetActive(false);
			_creature_07.SetActive(false);
			_creature_08.SetActive(false);
			_creature_09.SetActive(false);
			_creature_10.SetActive(false);

			_type_item.SetActive(true);
			_type_creature.SetActive(false);

			// Items always get the grade-1 style backgrounds; there is no grade lookup here.
			_bg_01.spriteName = "img_contents_border_01";
			_bg_02.spriteName = "img_illust_bg_01";
			_bg_03.spriteName = "img_creaturepopup_01";

			_item_sprite.spriteName = Util.GameContents.GetItemTypeSpriteName(_itemType, -1);
			// The count gets an "x" prefix after AddThousandComma formats it.
			_item_value.text = "x" + UI.AddThousandComma(_itemCount);

			// Done appears 3.5 s after the result starts, which also moves Update from skip mode
			// to back-key mode.
			yield return new WaitForSeconds(3.5f);
			_done.gameObject.SetActive(true);
		}

		// Creature
		private IEnumerator RunCreatureSecond()
		{
			_done.gameObject.SetActive(false);
			_skipButton.gameObject.SetActive(false);
			_isSkipGamble = false;
			MonoSingleton<Directors>.instance.ScreenColorTo(colFrom_02, colTo_02, 0.5f, 0);
			_CpGambleBg_01.transform.GetComponent<Animator>().Play("ani_cp_gamble_02");
			Util.SOUND.PlaySound(this._p_audio, this._CpGamble_Result_01, true);

			GameObject _creature_list = _CpGambleBg_01.transform.GetChild(2).transform.GetChild(0).gameObject;

			// 마지막 캐릭터 컨테이너
			GameObject _creature_01 = _creature_list.transform.GetChild(0).gameObject;
			GameObject _creature_02 = _creature_list.transform.GetChild(1).gameObject;
			GameObject _creature_03 = _creature_list.transform.GetChild(2).gameObject;
			GameObject _creature_04 = _creature_list.transform.GetChild(3).gameObject;
			GameObject _creature_05 = _creature_list.transform.GetChild(4).gameObject;
			GameObject _creature_06 = _creature_list.transform.GetChild(5).gameObject;
			GameObject _creature_07 = _creature_list.transform.GetChild(6).gameObject;
			GameObject _creature_08 = _creature_list.transform.GetChild(7).gameObject;
			GameObject _creature_09 = _creature_list.transform.GetChild(8).gameObject;
			GameObject _creature_10 = _creature_list.transform.GetChild(9).gameObject;

			// 마지막 캐릭터 모습 컨테이너
			GameObject _item_icon = _creature_01.transform.GetChild(1).gameObject;
			GameObject _type_creature = _item_icon.transform.GetChild(1).gameObject;
			GameObject _type_item = _item_icon.transform.GetChild(2).gameObject;
			GameObject _portraitBgEffect = _item_icon.transform.GetChild(3).gameObject;
			GameObject _bgEff_01 = _portraitBgEffect.transform.GetChild(0).gameObject;
			GameObject _bgEff_02 = _portraitBgEffect.transform.GetChild(1).gameObject;
			GameObject _bgEff_03 = _portraitBgEffect.transform.GetChild(2).gameObject;
			GameObject _new = _type_creature.transform.GetChild(4).gameObject;
			UIButton _itemBtn = _item_icon.GetComponent<UIButton>();

			// Clearing first leaves exactly one click handler on the card, even if this stage runs
			// again on the same instance.
			_itemBtn.onClick.Clear();
			EventDelegate del = new EventDelegate(this, "OpenCreaturePopup");
			del.parameters[0].value = _creatureData;
			EventDelegate.Add(_itemBtn.onClick, del);

			// New 표시
			if (GSingleton<StorageUser>.instance.newBookCreatureList.Contains(_creatureData.tableIndex)) {
				_new.SetActive(true);
			} else {
				_new.SetActive(false);
			}

			// 마지막 캐릭터 찾아오기 전에 몇갈레인지 초기설정.
			UISprite _bg_01 = _item_icon.transform.GetChild(0).transform.GetChild(0).GetComponent<UISprite>();
			UISprite _bg_02 = _item_icon.transform.GetChild(0).transform.GetChild(1).GetComponent<UISprite>();
			UISprite _bg_03 = _item_icon.transform.GetChild(0).transform.GetChild(2).GetComponent<UISprite>();

			// 캐릭터 컨테이너
			UISprite _creature_portrait = _type_creature.transform.GetChild(0).transform.GetComponent<UISprite>();
			UISprite _star = _type_creature.transform.GetChild(2).transform.GetComponent<UISprite>();
			UISprite _maxstar = _type_creature.transform.GetChild(3).transform.GetComponent<UISprite>();
			UISprite _portrait_fg = _type_creature.transform.GetChild(5).transform.GetComponent<UISprite>();
			UISprite _portrait_bg = _type_creature.transform.GetChild(6).transform.GetComponent<UISprite>();
			UISprite _portrait_type = _type_creature.transform.GetChild(7).transform.GetComponent<UISprite>();

			// 아이템 컨테이너
			UILabel _item_value = _item_icon.transform.GetChild(4).transform.GetComponent<UILabel>();
			UILabel _creature_level = _type_creature.transform.GetChild(1).transform.GetComponent<UILabel>();

			// creature의 데이터 불러오기
			int rarity = TableCreature.GetRarity(_creatureData.tableIndex);
			int maxrarity = TableCreature.GetMaxRarity(_creatureData.tableIndex);
			int creaturegrade = (int)TableCreature.GetGradeType(_creatureData.tableIndex);
			string creature_portraitatlasName = TableCreature.GetPotraitAtlasName(_creatureData.tableIndex);
			string creature_portraitname = TableCreature.GetPortraitName(_creatureData.tableIndex);
			string elemental = TableCreature.GetElemental(_creatureData.tableIndex).ToString().ToLower();

			// 공통 정보를 세팅합니다
			Util.ATLAS.ChangeAtlasWithSprite(_creature_portrait.transform.GetComponent<UISprite>(), creature_portraitatlasName, creature_portraitname);
			
			_creature_level.text = _creatureData.level.ToString();
			Util.ATLAS.ChangeAtlasWithSprite(_star.transform.GetComponent<UISprite>(), "PortraitAtlas_01", "img_portrait_star_normal_01");
			Util.ATLAS.ChangeAtlasWithSprite(_maxstar.transform.GetComponent<UISprite>(), "PortraitAtlas_01", "img_portrait_maxstar_01");

			Util.ATLAS.ChangeAtlasWithSprite(_portrait_fg.transform.GetComponent<UISprite>(), "PortraitAtlas_01", "img_portrait_fg_01");
			Util.ATLAS.ChangeAtlasWithSprite(_portrait_bg.transform.GetComponent<UISprite>(), "PortraitAtlas_01", "img_portrait_bg_01");
			Util.ATLAS.ChangeAtlasWithSprite(_portrait_type.transform.GetComponent<UISprite>(), "PortraitAtlas_01", "icon_portrait_type_fire");

			// The star sprite depends on both rarity and transcendenceLevel; the creature item
			// stage passes 0 here instead.
			_star.spriteName = Util.GameContents.GetFixedStarImgNameForPortrait(rarity, _creatureData.transcendenceLevel);
			// D2 pads to two digits: a max rarity of 5 gives img_portrait_maxstar_05.
			_maxstar.spriteName = string.Format("img_portrait_maxstar_{0:D2}", TableCreature.GetMaxRarity(_creatureData.tableIndex));
			_portrait_fg.spriteName = Util.GameContents.GetEdgeImgNameForPortrait(creaturegrade);
			_portrait_bg.spriteName = Util.GameContents.GetBackgroundImgNameForPortrait(creaturegrade);
			_portrait_type.spriteName = Util.GameContents.GetElementalImgNameForPortrait(elemental);

			// 배경화면 설정
			if (creaturegrade == 1) {
				_bg_01.spriteName = "img_contents_border_01";
				_bg_02.spriteName = "img_illust_bg_01";
				_bg_03.spriteName = "img_creaturepopup_01";
				_portraitBgEffect.SetActive(false);
			}
			if (creaturegrade == 2) {
				_bg_01.spriteName = "img_contents_border_02";
				_bg_02.spriteName = "img_illust_bg_02";
				_bg_03.spriteName = "img_creaturepopup_02";
				_portraitBgEffect.SetActive(true);
				_bgEff_01.SetActive(true);
			}
			if (creaturegrade == 3) {
				_bg_01.spriteName = "img_contents_border_02";
				_bg_02.spriteName = "img_illust_bg_01";
				_bg_03.spriteName = "img_creaturepopup_02";
				_portraitBgEffect.SetActive(true);
				_bgEff_02.SetActive(true);
			}
			if (creaturegrade == 4) {
				_bg_01.spriteName = "img_contents_border_01";
				_bg_02.spriteName = "img_illust_bg_01";
				_bg_03.spriteName = "img_creaturepopup_01";
				_portraitBgEffect.SetActive(true);
				_bgEff_03.SetActive(true);
			}

			_creature_01.SetActive(true);
			_creature_02.SetActive(false);
			_creature_03.SetActive(false);
			_creature_04.SetActive(false);
			_creature_05.SetActive(false);
			_creature_06.SetActive(false);
			_creature_07.SetActive(false);
			_creature_08.SetActive(false);
			_creature_09.SetActive(false);
			_creature_10.SetActive(false);

			_type_item.SetActive(false);
			_type_creature.SetActive(true);

			// A creature reward always shows a count of x1.
			_item_value.text = "x" + 1;

			yield return new WaitForSeconds(3.5f);
			_done.gameObject.SetActive(true);
		}

		// CreatureItem
		private IEnumerator RunCreatureItemSecond()
		{
			_done.gameObject.SetActive(false);
			_skipButton.gameObject.SetActive(false);
			_isSkipGamble = false;
			MonoSingleton<Directors>.instance.ScreenColorTo(colFrom_02, colTo_02, 0.5f, 0);
			_CpGambleBg_01.transform.GetComponent<Animator>().Play("ani_cp_gamble_02");
			Util.SOUND.PlaySound(this._p_audio, this._CpGamble_Result_01, true);

			GameObject _creature_list = _CpGambleBg_01.transform.GetChild(2).transform.GetChild(0).gameObject;

			// 마지막 캐릭터 컨테이너
			GameObject _creature_01 = _creature_list.transform.GetChild(0).gameObject;
			GameObject _creature_02 = _creature_list.transform.GetChild(1).gameObject;
			GameObject _creature_03 = _creature_list.transform.GetChild(2).gameObject;
			GameObject _creature_04 = _creature_list.transform.GetChild(3).gameObject;
			GameObject _creature_05 = _creature_list.transform.GetChild(4).gameObject;
			GameObject _creature_06 = _creature_list.transform.GetChild(5).gameObject;
			GameObject _creature_07 = _creature_list.transform.GetChild(6).gameObject;
			GameObject _creature_08 = _creature_list.transform.GetChild(7).gameObject;
			GameObject _creature_09 = _creature_list.transform.GetChild(8).gameObject;
			GameObject _creature_10 = _creature_list.transform.GetChild(9).gameObject;

			// 마지막 캐릭터 모습 컨테이너
			GameObject _item_icon = _creature_01.transform.GetChild(1).gameObject;
			GameObject _type_creature = _item_icon.transform.GetChild(1).gameObject;
			GameObject _type_item = _item_icon.transform.GetChild(2).gameObject;
			GameObject _portraitBgEffect = _item_icon.transform.GetChild(3).gameObject;
			GameObject _bgEff_01 = _portraitBgEffect.transform.GetChild(0).gameObject;
			GameObject _bgEff_02 = _portraitBgEffect.transform.GetChild(1).gameObject;
			GameObject _bgEff_03 = _portraitBgEffect.transform.GetChild(2).gameObject;
			GameObject _new = _type_creature.transform.GetChild(4).gameObject;
			UIButton _itemBtn = _item_icon.GetComponent<UIButton>();

			_itemBtn.onClick.Clear();
			EventDelegate del = new EventDelegate(this, "OpenItemPopup");
			del.parameters[0].value = _itemData;
			EventDelegate.Add(_itemBtn.onClick, del);

			// New 표시
			_new.SetActive(false);

			// 마지막 캐릭터 찾아오기 전에 몇갈레인지 초기설정.
			UISprite _bg_01 = _item_icon.transform.GetChild(0).transform.GetChild(0).GetComponent<UISprite>();
			UISprite _bg_02 = _item_icon.transform.GetChild(0).transform.GetChild(1).GetComponent<UISprite>();
			UISprite _bg_03 = _item_icon.transform.GetChild(0).transform.GetChild(2).GetComponent<UISprite>();

			// 캐릭터 컨테이너
			UISprite _creature_portrait = _type_creature.transform.GetChild(0).transform.GetComponent<UISprite>();
			UISprite _star = _type_creature.transform.GetChild(2).transform.GetComponent<UISprite>();
			UISprite _maxstar = _type_creature.transform.GetChild(3).transform.GetComponent<UISprite>();
			UISprite _portrait_fg = _type_creature.transform.GetChild(5).transform.GetComponent<UISprite>();
			UISprite _portrait_bg = _type_creature.transform.GetChild(6).transform.GetComponent<UISprite>();
			UISprite _portrait_type = _type_creature.transform.GetChild(7).transform.GetComponent<UISprite>();

			// 아이템 컨테이너
			UILabel _item_value = _item_icon.transform.GetChild(4).transform.GetComponent<UILabel>();
			UILabel _creature_level = _type_creature.transform.GetChild(1).transform.GetComponent<UILabel>();

			// creatureItem의 데이터 불러오기
			int rarity = TableCreatureItem.GetItemRarity(_itemData.tableIndex);
			int maxrarity = TableCreatureItem.GetMaxRarity(_itemData.tableIndex);
			int creaturegrade = (int)TableCreatureItem.GetItemGradeType(_itemData.tableIndex);
			string creature_portraitatlasName = TableCreatureItem.GetItemPotraitAtlasName(_itemData.tableIndex);
			string creature_portraitname = TableCreatureItem.GetItemPotraitName(_itemData.tableIndex);
			// The item type, lowercased, goes to the same icon lookup that creatures use for their
			// element.
			string itemType = TableCreatureItem.GetItemType(_itemData.tableIndex).ToString().ToLower();

			// 공통 정보를 세팅합니다
			Util.ATLAS.ChangeAtlasWithSprite(_creature_portrait.transform.GetComponent<UISprite>(), creature_portraitatlasName, creature_portraitname);
			
			_creature_level.text = _itemData.level.ToString();
			Util.ATLAS.ChangeAtlasWithSprite(_star.transform.GetComponent<UISprite>(), "ItemPortraitAtlas_01", "img_portrait_star_normal_01");
			Util.ATLAS.ChangeAtlasWithSprite(_maxstar.transform.GetComponent<UISprite>(), "ItemPortraitAtlas_01", "img_portrait_maxstar_01");

			Util.ATLAS.ChangeAtlasWithSprite(_portrait_fg.transform.GetComponent<UISprite>(), "ItemPortraitAtlas_01", "img_portrait_fg_01");
			Util.ATLAS.ChangeAtlasWithSprite(_portrait_bg.transform.GetComponent<UISprite>(), "ItemPortraitAtlas_01", "img_portrait_bg_01");
			Util.ATLAS.ChangeAtlasWithSprite(_portrait_type.transform.GetComponent<UISprite>(), "ItemPortraitAtlas_01", "icon_portrait_type_weapon");

			_star.spriteName = Util.GameContents.GetFixedStarImgNameForPortrait(rarity, 0);
			_maxstar.spriteName = string.Format("img_portrait_maxstar_{0:D2}", TableCreatureItem.GetMaxRarity(_itemData.tableIndex));
			_portrait_fg.spriteName = Util.GameContents.GetEdgeImgNameForPortrait(creaturegrade);
			_portrait_bg.spriteName = Util.GameContents.GetBackgroundImgNameForPortrait(creaturegrade);
			_portrait_type.spriteName = Util.GameContents.GetElementalImgNameForPortrait(itemType);

			// 배경화면 설정
			if (creaturegrade == 1) {
				_bg_01.spriteName = "img_contents_border_01";
				_bg_02.spriteName = "img_illust_bg_01";
				_bg_03.spriteName = "img_creaturepopup_01";
				_portraitBgEffect.SetActive(false);
			}
			if (creaturegrade == 2) {
				_bg_01.spriteName = "img_contents_border_02";
				_bg_02.spriteName = "img_illust_bg_02";
				_bg_03.spriteName = "img_creaturepopup_02";
				_portraitBgEffect.SetActive(true);
				_bgEff_01.SetActive(true);
			}
			if (creaturegrade == 3) {
				_bg_01.spriteName = "img_contents_border_02";
				_bg_02.spriteName = "img_illust_bg_01";
				_bg_03.spriteName = "img_creaturepopup_02";
				_portraitBgEffect.SetActive(true);
				_bgEff_02.SetActive(true);
			}
			if (creaturegrade == 4) {
				_bg_01.spriteName = "img_contents_border_01";
				_bg_02.spriteName = "img_illust_bg_01";
				_bg_03.spriteName = "img_creaturepopup_01";
				_portraitBgEffect.SetActive(true);
				_bgEff_03.SetActive(true);
			}

			_creature_01.SetActive(true);
			_creature_02.SetActive(false);
			_creature_03.SetActive(false);
			_creature_04.SetActive(false);
			_creature_05.SetActive(false);
			_creature_06.SetActive(false);
			_creature_07.SetActive(false);
			_creature_08.SetActive(false);
			_creature_09.SetActive(false);
			_creature_10.SetActive(false);

			_type_item.SetActive(false);
			_type_creature.SetActive(true);

			_item_value.text = "x" + 1;

			yield return new WaitForSeconds(3.5f);
			_done.gameObject.SetActive(true);
		}

		// 연출창을 닫기.
		public override void ClosePopup()
		{
			StopCoroutine("RunItemFirst");
			StopCoroutine("RunCreatureFirst");
			StartCoroutine("ResultGambleDirection");
		}
		/// <summary>
		/// Close timeline: fade to black, then a second call that reverses the fade with 0.5 as its
		/// last argument. At 0.5 s the BGM returns to 0.5 and the instance is destroyed; at 1 s a
		/// collection runs, the tutorial flag and back-key block are cleared, and the popup closes.
		/// </summary>
		private IEnumerator ResultGambleDirection()
		{
			_done.gameObject.SetActive(false);
			_skipButton.gameObject.SetActive(false);
			_isSkipGamble = false;
			MonoSingleton<Directors>.instance.ScreenColorTo(colTo_01, colFrom_01, 0.5f, 0);
			MonoSingleton<Directors>.instance.ScreenColorTo(colFrom_01, colTo_01, 0.5f, 0.5f);
			yield return new WaitForSeconds(0.5f);
			_bgm_01.volume = 0.5f;
			Destroy(_CpGambleBg_01);
			yield return new WaitForSeconds(0.5f);
			// Forces a full garbage collection after the background instance has been destroyed.
			System.GC.Collect();
			Util.LOG.DebugInGame("System.GC.Collect()");
			// 컨텐츠 보상 연출일수도 있으니 조건 달아줌.
			if (MonoSingleton<TutorialHandler>.instance.isOpenGambleDirection) {
				MonoSingleton<TutorialHandler>.instance.isOpenGambleDirection = false;
			}
			ContentsViewBase._backController.isNotBackKey = false;
			base.ClosePopup();
		}

		// 캐릭터 연출팝업을 닫은다음 팝업을 여는 연출
		private void DirectionAfterPopupOpen()
		{
			if (_openType == OpenType.Item) {
				string text = Localization.Get("Cont_GetItem");
				if (_itemType == ItemType.Gold &&
					TableInitData.GetUserGoldMaxLimit(1) <= GSingleton<StorageUser>.instance.gold + _itemCount) {
					text = Localization.Get("Cont_CannotTakeGold");
				}
				PortraitPopup popup = (PortraitPopup)PopupBase.GetPopup(PopupUINo.PortraitSmallPopup);
				popup.OpenPopup(true);
				
				popup.SetPopupLabel("Title_GetItem", text, string.Empty, false);
				popup.SetSlotFromSprite(_itemType, _itemCount, 0, false);
				popup.RefreshPortrait(1, false);
			}
			if (_openType == OpenType.Creature) {
				CreaturePopup popup = (CreaturePopup)PopupBase.GetPopup(PopupUINo.CreaturePopup);
				popup.OpenPopup(_creatureData, CreaturePopupStyle.LAYOUT_CREATUREBOOK);
			}
		}
	}
}
