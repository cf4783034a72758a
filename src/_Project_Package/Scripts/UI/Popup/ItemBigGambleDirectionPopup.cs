/*
 * Plays a two-stage reveal for a batch of creature items, then shows each item's portrait, grade
 * art and type icon in eleven slots. OpenDirection stores the list, hides the Done and Skip
 * buttons and starts RunBg. RunBg builds the gamble prefab, lights the stone effects, offers a
 * timed skip window and, about nine seconds later, starts RunSecond. RunSecond rebuilds the prefab
 * with the result animation, fills every slot from _itemList and shows Done. SkipDirection jumps
 * straight to RunSecond, and ClosePopup only acts once Done is visible, fading out through
 * ResultGambleDirection.
 */
using System.Collections;
using System.Collections.Generic;

using System.Text;
using UnityEngine;
using Creatures;

namespace Creatures
{
    public class ItemBigGambleDirectionPopup : PopupBase
    {
        /// <summary>
        /// Numbers passed to GetPart in OnInitialize to fetch the direction parent and the two
        /// buttons.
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
            Position = 0,
			Icon = 1,
			Value = 2,
        }

        /// <summary>
        /// Parent of the instantiated gamble prefab; RunSecond removes all of its children before
        /// adding a fresh copy.
        /// </summary>
        private GameObject _directionParent;
        private UIButton _done;
        private UIButton _skipButton;

        private GameObject _creatureItemBg_01;
        /// <summary>
        /// Prefab that both coroutines instantiate under _directionParent; its child order is what
        /// every GetChild path below depends on.
        /// </summary>
        public GameObject _gambleBg;

		/// <summary>
		/// Grade of the item handled in the current loop pass; it is overwritten per item, so after
		/// a loop it holds the last item's grade.
		/// </summary>
		private CreatureItemGrade _stonegrade;

		private List<UISprite> _itemIcon = new List<UISprite>();
        private List<UILabel> _itemValue = new List<UILabel>();

        /// <summary>
        /// True only while the skip window is open; Update calls SkipDirection on Escape only in
        /// that case.
        /// </summary>
        private bool _isSkipGamble = true;

        /// <summary>
        /// Music source taken from the scene object named BGM. It is muted when RunBg starts and
        /// set back to 0.5 in ResultGambleDirection.
        /// </summary>
        private AudioSource _bgm_01;
        private AudioSource _p_audio;

        public AudioClip _Gamble_Start_01;
        public AudioClip _Gamble_Result_01;

        /// <summary>
        /// Items to reveal. Both coroutines read entries 0 to 10, so the list needs at least eleven
        /// items or indexing throws.
        /// </summary>
        public List<ItemData> _itemList;

		/// <summary>
		/// Runs before any OpenDirection call. Done's click list is cleared first so ClosePopup is
		/// its only handler, and the Skip button starts hidden.
		/// </summary>
		public override void OnInitialize()
		{
            GetComponent<BoxCollider>().enabled = true;

            _directionParent = GetPart<GameObject>(ChildParts.Direction);

            _done = GetPart<UIButton>(ChildParts.Done);
            _done.onClick.Clear();
            EventDelegate.Add(_done.onClick, ClosePopup);

            _skipButton = GetPart<UIButton>(ChildParts.SkipButton);
            _skipButton.gameObject.SetActive(false);
            EventDelegate.Add(_skipButton.onClick, SkipDirection);
        }

        /// <summary>
        /// While Done is hidden the direction is still playing, so Escape may only skip (and only
        /// inside the skip window), and the early return keeps it from closing anything. Once Done
        /// shows, Escape closes the last popup on the editors and Android.
        /// </summary>
        private void Update()
        {
            if (!_done.gameObject.activeSelf)
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    if (_isSkipGamble == true)
                    {
                        SkipDirection();
                    }
                }
                return;
            }

            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.Android)
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    CloseLastPopup();
                }
            }
        }

        /// <summary>
        /// Sets the shared back-key block for the whole direction; ResultGambleDirection clears it
        /// just before the base close. RunBg is started by name so that StopCoroutine("RunBg") in
        /// ClosePopup can stop it.
        /// </summary>
        public void OpenDirection(List<ItemData> dataList)
        {
            this._itemList = dataList;

            base.OpenPopup(false);
            ContentsViewBase._backController.isNotBackKey = true;
            _done.gameObject.SetActive(false);
            _skipButton.gameObject.SetActive(false);
            _isSkipGamble = false;

            _p_audio = transform.GetComponent<AudioSource>();
            // Needs a scene object named BGM with an AudioSource; without one this line throws
            // before RunBg starts.
            _bgm_01 = GameObject.Find("BGM").gameObject.transform.GetComponent<AudioSource>();

            StartCoroutine("RunBg");
        }

        /// <summary>
        /// Target of the slot buttons built in RunSecond. NGUI binds it by method name and fills
        /// data from the delegate's first parameter, so renaming this method breaks those clicks.
        /// </summary>
        private void OpenItemPopup(ItemData data)
        {
            ItemPopup popup = PopupBase.GetPopup(PopupUINo.ItemPopup).GetComponent<ItemPopup>();
            popup.OpenPopup(data, true, ItemPopupStyle.INFO_NOGETINFO, ITEMPOPUP_SIMPLEINFO_TYPE.INFO);
        }

        /// <summary>
        /// Intro timeline: fade from opaque white to clear over 0.5 s, then waits of 0.5, 6.5, 0.5
        /// and 1.5 s. That is 9.0 s in total before RunSecond begins, unless SkipDirection stops
        /// this coroutine earlier.
        /// </summary>
        private IEnumerator RunBg()
        {
            Color colFrom = new Color(1f, 1f, 1f, 1f);
            Color colTo = new Color(1f, 1f, 1f, 0f);
            MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 0.5f, 0);

            _bgm_01.volume = 0;

            _creatureItemBg_01 = NGUITools.AddChild(_directionParent, _gambleBg);
            _creatureItemBg_01.name = "creatureitembg_001";
            _creatureItemBg_01.transform.GetComponent<Animator>().Play("ani_creature_gamble_01");

            // Fixed child indexes into the prefab hierarchy; reordering the prefab's children
            // makes these lookups return the wrong objects or throw.
            GameObject gambleBgEffect_01 = _creatureItemBg_01.transform.GetChild(0).transform.GetChild(1).transform.GetChild(2).gameObject;
            GameObject gambleEffectLower_01 = _creatureItemBg_01.transform.GetChild(1).gameObject;
            GameObject gambleEffect_01 = gambleEffectLower_01.transform.GetChild(2).gameObject;
            GameObject gambleEffect_02 = gambleEffectLower_01.transform.GetChild(3).gameObject;

            Transform creatureItemList_01 = _creatureItemBg_01.transform.GetChild(2).transform.GetChild(0).transform;

            GameObject _summoner = _creatureItemBg_01.transform.GetChild(2).transform.GetChild(1).gameObject;
            GameObject stone_eff_01 = _summoner.transform.GetChild(1).transform.GetChild(0).transform.GetChild(0).gameObject;
            GameObject stone_eff_02 = _summoner.transform.GetChild(1).transform.GetChild(0).transform.GetChild(1).gameObject;
            GameObject stone_eff_03 = _summoner.transform.GetChild(1).transform.GetChild(0).transform.GetChild(2).gameObject;
            GameObject stone_eff_04 = _summoner.transform.GetChild(1).transform.GetChild(0).transform.GetChild(3).gameObject;
            GameObject stone_eff_05 = _summoner.transform.GetChild(1).transform.GetChild(0).transform.GetChild(4).gameObject;
            GameObject stone_eff_06 = _summoner.transform.GetChild(1).transform.GetChild(0).transform.GetChild(5).gameObject;
            GameObject stone_eff_07 = _summoner.transform.GetChild(1).transform.GetChild(0).transform.GetChild(6).gameObject;
            GameObject stone_eff_08 = _summoner.transform.GetChild(1).transform.GetChild(0).transform.GetChild(7).gameObject;
            GameObject stone_eff_09 = _summoner.transform.GetChild(1).transform.GetChild(0).transform.GetChild(8).gameObject;
            GameObject stone_eff_10 = _summoner.transform.GetChild(1).transform.GetChild(0).transform.GetChild(9).gameObject;
            GameObject stone_eff_11 = _summoner.transform.GetChild(1).transform.GetChild(0).transform.GetChild(10).gameObject;

            // All eleven stone effects under the summoner are switched on, one per slot.
            stone_eff_01.SetActive(true);
            stone_eff_02.SetActive(true);
            stone_eff_03.SetActive(true);
            stone_eff_04.SetActive(true);
            stone_eff_05.SetActive(true);
            stone_eff_06.SetActive(true);
            stone_eff_07.SetActive(true);
            stone_eff_08.SetActive(true);
            stone_eff_09.SetActive(true);
            stone_eff_10.SetActive(true);
            stone_eff_11.SetActive(true);

            gambleEffect_01.SetActive(true);

            var creatureItemList = new List<GameObject>();
            // The slot count is fixed at eleven, matching the stone effects and the item indexes
            // used below.
            for (int i = 0; i < 11; ++i)
            {
                creatureItemList.Add(creatureItemList_01.GetChild(i).gameObject);
            }

            // Only checks whether any item reaches Legend grade or higher, relying on the enum
            // order. For example, if only item 4 is Legend, both highlight effects turn on; if
            // none is, they keep their prefab state.
            for (int i = 0; i < creatureItemList.Count; ++i)
            {
                _stonegrade = TableCreatureItem.GetItemGradeType(_itemList[i].tableIndex);

                if (_stonegrade >= CreatureItemGrade.GradeLegend)
                {
                    gambleBgEffect_01.SetActive(true);
                    gambleEffect_02.SetActive(true);
                }
            }

            yield return new WaitForSeconds(0.5f);

            Util.SOUND.PlaySound(_p_audio, _Gamble_Start_01, true);

            // Skip is offered only after the FirstEnterDungeon tutorial is complete; otherwise
            // _isSkipGamble stays false and Escape does nothing during the intro.
            if (GSingleton<StorageScenario>.instance.IsCompletedTutorial(TutorialNo.FirstEnterDungeon))
            {
                _skipButton.gameObject.SetActive(true);
                _isSkipGamble = true;
            }

            yield return new WaitForSeconds(6.5f);

            // The skip window closes before the fade back to white, so a late Escape cannot
            // restart the result mid-fade.
            _skipButton.gameObject.SetActive(false);
            _isSkipGamble = false;

            yield return new WaitForSeconds(0.5f);
            MonoSingleton<Directors>.instance.ScreenColorTo(colTo,colFrom, 0.5f, 0f);

            yield return new WaitForSeconds(1.5f);

            StartCoroutine(RunSecond());
        }

        /// <summary>
        /// Entry point SkipDirection uses after StopAllCoroutines has cleared any running
        /// direction.
        /// </summary>
        private void SecondGambleDirect()
        {
            StartCoroutine(RunSecond());
        }

        /// <summary>
        /// Result stage. The screen is held opaque white while the intro copy is removed and a new
        /// copy plays the result animation. It then fades to clear over 0.5 s and, 6.5 s later,
        /// shows Done.
        /// </summary>
        private IEnumerator RunSecond()
        {
            Color colFrom = new Color(1f, 1f, 1f, 1f);
            Color colTo = new Color(1f, 1f, 1f, 0f);
            MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colFrom, 0.1f, 0f);

            Util.SOUND.PlaySound(_p_audio, _Gamble_Result_01, true);

            yield return new WaitForSeconds(0.1f);

            MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colFrom, 0.1f, 0f);

            // Removes the intro prefab copy (or a partial one left by a skip) so only one copy is
            // under the parent.
            UI.RemoveAllChildObject(_directionParent);

            _creatureItemBg_01 = NGUITools.AddChild(_directionParent, _gambleBg);
            _creatureItemBg_01.name = "creatureitembg_001";
            _creatureItemBg_01.transform.GetComponent<Animator>().Play("ani_creature_gamble_11");

            // Done stays hidden until the end so ClosePopup ignores clicks and Update keeps Escape
            // in skip mode.
            _done.gameObject.SetActive(false);

            GameObject gambleEffectLower_01 = _creatureItemBg_01.transform.GetChild(1).gameObject;
            GameObject gambleBgEffect_01 = _creatureItemBg_01.transform.GetChild(0).transform.GetChild(1).transform.GetChild(2).gameObject;
            GameObject gambleEffect_01 = gambleEffectLower_01.transform.GetChild(2).gameObject;
            GameObject gambleEffect_02 = gambleEffectLower_01.transform.GetChild(3).gameObject;

            Transform creatureItemList_01 = _creatureItemBg_01.transform.GetChild(2).transform.GetChild(0).transform;

            Transform itemIconBgList_01 = _creatureItemBg_01.transform.GetChild(2).transform.GetChild(0).transform;
            Transform itemIconBgList_02 = _creatureItemBg_01.transform.GetChild(2).transform.GetChild(0).transform;
            Transform itemIconBgList_03 = _creatureItemBg_01.transform.GetChild(2).transform.GetChild(0).transform;
            Transform itemIconBgList_04 = _creatureItemBg_01.transform.GetChild(2).transform.GetChild(0).transform;

            // The fresh copy starts with both lower effects off; below, only Unique and Legend
            // items turn gambleBgEffect_01 back on.
            gambleEffect_01.SetActive(false);
            gambleEffect_02.SetActive(false);

            yield return new WaitForSeconds(0.1f);

            MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 0.5f, 0f);

            var creatureItemList = new List<GameObject>();
            for (int i = 0; i < 11; ++i)
            {
                creatureItemList.Add(creatureItemList_01.GetChild(i).gameObject);
            }

            // Slot i is filled from _itemList[i], so slot order matches list order.
            for (int i = 0; i < creatureItemList.Count; ++i)
            {
                UISprite creatureStone = creatureItemList[i].transform.GetChild(0).transform.GetComponent<UISprite>();
                UISprite itemIconBg_01 = creatureItemList[i].transform.GetChild(1).transform.GetChild(0).transform.GetChild(0).transform.GetComponent<UISprite>();
                UISprite itemIconBg_02 = creatureItemList[i].transform.GetChild(1).transform.GetChild(0).transform.GetChild(1).transform.GetComponent<UISprite>();
                UISprite itemIconBg_03 = creatureItemList[i].transform.GetChild(1).transform.GetChild(0).transform.GetChild(2).transform.GetComponent<UISprite>();
                UISprite itemIconBg_04 = creatureItemList[i].transform.GetChild(1).transform.GetChild(0).transform.GetChild(3).transform.GetComponent<UISprite>();

                UISprite portraitStar = creatureItemList[i].transform.GetChild(1).transform.GetChild(3).transform.GetComponent<UISprite>();
                UISprite portraitElemental = creatureItemList[i].transform.GetChild(1).transform.GetChild(4).transform.GetComponent<UISprite>();
                UILabel portraitLevel = creatureItemList[i].transform.GetChild(1).transform.GetChild(2).transform.GetComponent<UILabel>();
                UILabel portraitUpgradeCount = creatureItemList[i].transform.GetChild(1).transform.GetChild(6).transform.GetComponent<UILabel>();

                GameObject creatureSton_01_eff = creatureItemList[i].transform.GetChild(0).transform.GetChild(1).gameObject;
                GameObject itemPortrait = creatureItemList[i].transform.GetChild(1).transform.GetChild(1).gameObject;
                GameObject bgEffect = creatureItemList[i].transform.GetChild(1).transform.GetChild(5).gameObject;
                GameObject bgEff_01 = bgEffect.transform.GetChild(0).gameObject;
                GameObject bgEff_02 = bgEffect.transform.GetChild(1).gameObject;
                GameObject bgEff_03 = bgEffect.transform.GetChild(2).gameObject;
                GameObject bgEff_04 = bgEffect.transform.GetChild(3).gameObject;
                GameObject bgEff_05 = bgEffect.transform.GetChild(4).gameObject;

                // The click list is cleared before adding so each slot holds a single delegate
                // carrying its own item.
                creatureItemList[i].transform.GetChild(1).GetComponent<UIButton>().onClick.Clear();
                EventDelegate del = new EventDelegate(this, "OpenItemPopup");
                del.parameters[0].value = _itemList[i];
                creatureItemList[i].transform.GetChild(1).GetComponent<UIButton>().onClick.Add(del);

                GameObject portraitNewMark = creatureItemList[i].transform.GetChild(1).transform.GetChild(7).gameObject;
                // Shows the new mark when the item's table index is in the user's
                // newBookCreatureList.
                if (GSingleton<StorageUser>.instance.newBookCreatureList.Contains(_itemList[i].tableIndex))
                {
                    portraitNewMark.SetActive(true);
                }
                else
                {
                    portraitNewMark.SetActive(false);
                }

                string portraitAtlasName = TableCreatureItem.GetItemIllustAtlasName(_itemList[i].tableIndex);
                string portraitName = TableCreatureItem.GetItemIllustName(_itemList[i].tableIndex);
                int rarity = TableCreatureItem.GetItemRarity(_itemList[i].tableIndex);

                // If Localization.Get returns Lv and the item's level is 7, the label reads Lv. 7.
                var sbLvText = new StringBuilder(Localization.Get("Lv"));
                sbLvText.Append(". ");
                sbLvText.Append(_itemList[i].level);
                portraitLevel.text = sbLvText.ToString();

                CreatureItemType type = TableCreatureItem.GetItemType(_itemList[i].tableIndex);

                Util.ATLAS.ChangeAtlasWithSprite(itemPortrait.transform.GetComponent<UISprite>(), portraitAtlasName, portraitName);
                _stonegrade = TableCreatureItem.GetItemGradeType(_itemList[i].tableIndex);
                portraitStar.spriteName = Util.GameContents.GetFixedStarImgName(rarity, 0);

                // A plus level of 1 or more is shown as a number; otherwise the label object is
                // hidden. Each run builds a fresh prefab copy, so the hiding does not carry over.
                if (_itemList[i].plusLevel >= 1)
                {
                    portraitUpgradeCount.text = _itemList[i].plusLevel.ToString();
                }
                else
                {
                    creatureItemList[i].transform.GetChild(1).transform.GetChild(6).gameObject.SetActive(false);
                }

                // The grade picks the stone sprite, the four frame sprites (suffix 01 to 04) and
                // the effects. Normal gets none, Hero bgEff_01, Unique bgEff_02 plus the
                // background glow, and Legend bgEff_03, the stone's own effect and the glow.
                // Grades not listed keep prefab defaults.
                switch (_stonegrade)
                {
                    case CreatureItemGrade.GradeNormal:
                        {
                            creatureStone.spriteName = "icon_item_stone_normal_01";
                            creatureItemList[i].transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(false);

                            itemIconBg_01.spriteName = "img_contents_border_01";
                            itemIconBg_02.spriteName = "img_illust_bg_01";
                            itemIconBg_03.spriteName = "img_creaturepopup_bg_01";
                            itemIconBg_04.spriteName = "img_creaturepopup_01";

                            bgEffect.SetActive(false);
                        }
                        break;
                    case CreatureItemGrade.GradeHero:
                        {
                            creatureStone.spriteName = "icon_item_stone_hero_01";
                            creatureItemList[i].transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(false);

                            itemIconBg_01.spriteName = "img_contents_border_02";
                            itemIconBg_02.spriteName = "img_illust_bg_02";
                            itemIconBg_03.spriteName = "img_creaturepopup_bg_02";
                            itemIconBg_04.spriteName = "img_creaturepopup_02";

                            bgEffect.SetActive(true);

                            bgEff_01.SetActive(true);
                            bgEff_04.SetActive(false);
                            bgEff_05.SetActive(false);
                        }
                        break;
                    case CreatureItemGrade.GradeUnique:
                        {
                            creatureStone.spriteName = "icon_item_stone_unique_01";
                            creatureItemList[i].transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(false);

                            itemIconBg_01.spriteName = "img_contents_border_03";
                            itemIconBg_02.spriteName = "img_illust_bg_03";
                            itemIconBg_03.spriteName = "img_creaturepopup_bg_03";
                            itemIconBg_04.spriteName = "img_creaturepopup_03";

                            bgEffect.SetActive(true);

                            bgEff_02.SetActive(true);
                            gambleBgEffect_01.SetActive(true);
                        }
                        break;
                    case CreatureItemGrade.GradeLegend:
                        {
                            creatureStone.spriteName = "icon_item_stone_legend_01";
                            creatureItemList[i].transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(true);

                            itemIconBg_01.spriteName = "img_contents_border_04";
                            itemIconBg_02.spriteName = "img_illust_bg_04";
                            itemIconBg_03.spriteName = "img_creaturepopup_bg_04";
                            itemIconBg_04.spriteName = "img_creaturepopup_04";

                            bgEffect.SetActive(true);

                            bgEff_03.SetActive(true);

                            gambleBgEffect_01.SetActive(true);
                        }
                        break;
                }

                // Item types other than these four leave the type icon as the prefab set it.
                if (type == CreatureItemType.Weapon)
                {
                    portraitElemental.spriteName = "icon_itemtype_weapon";
                }
                else if (type == CreatureItemType.Protection)
                {
                    portraitElemental.spriteName = "icon_itemtype_protection";
                }
                else if (type == CreatureItemType.Accessory)
                {
                    portraitElemental.spriteName = "icon_itemtype_accessory";
                }
                else if (type == CreatureItemType.Rune)
                {
                    portraitElemental.spriteName = "icon_itemtype_rune";
                }
            }

            // This full wait still runs after a skip, so Done appears 6.5 s after the result
            // rebuild either way.
            yield return new WaitForSeconds(6.5f);

            _done.gameObject.SetActive(true);
        }

        /// <summary>
        /// Clearing the flag first stops a second Escape from re-entering. StopAllCoroutines ends
        /// RunBg, and any RunSecond already running, before a single new RunSecond starts.
        /// </summary>
        private void SkipDirection()
        {
            _isSkipGamble = false;
            _skipButton.gameObject.SetActive(false);

            StopAllCoroutines();
            SecondGambleDirect();
        }

		/// <summary>
		/// Ignored until Done is visible, so neither the button nor Escape can close mid-direction.
		/// RunBg is stopped by name in case it is still running.
		/// </summary>
		public override void ClosePopup()
		{
            if(!_done.gameObject.activeSelf)
            {
                return;
            }

            StopCoroutine("RunBg");
            StartCoroutine("ResultGambleDirection");
		}

        /// <summary>
        /// Two fades are requested at once, clear to black and black to clear, each over 0.5 s.
        /// After the first half second the buttons are hidden, the music is restored and the prefab
        /// copy is destroyed. The back-key block is lifted before the base close.
        /// </summary>
        private IEnumerator ResultGambleDirection()
        {
            Color colFrom = new Color(0f, 0f, 0f, 0f);
            Color colTo = new Color(0f, 0f, 0f, 1f);
            MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 0.5f, 0);
            MonoSingleton<Directors>.instance.ScreenColorTo(colTo, colFrom, 0.5f, 0.5f);

            yield return new WaitForSeconds(0.5f);

            _done.gameObject.SetActive(false);
            _skipButton.gameObject.SetActive(false);
            _bgm_01.volume = 0.5f;

            Destroy(_creatureItemBg_01);

            yield return new WaitForSeconds(0.5f);
            ContentsViewBase._backController.isNotBackKey = false;
            base.ClosePopup();
        }
    }
}
