/*
 * Plays a two-stage reveal for a list of gambled creatures and then closes behind a black fade.
 * OpenDirection stores the list, blocks the back key, hides Done and Skip, and starts RunBg. RunBg
 * builds the background prefab, plays the opening sequence and then chains into RunSecond, which
 * rebuilds the prefab and fills every slot with one creature's portrait, stats and grade styling.
 * SkipDirection cuts straight to RunSecond, and ClosePopup runs ResultGambleDirection to tear
 * everything down. The Done button's active state is the shared phase flag: while it is hidden,
 * Escape means skip and closing is refused.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Creatures
{
    //-------------------------------------------------------------------------------------------------------------------
    // 가챠 결과 연출용 팝업.
    //-------------------------------------------------------------------------------------------------------------------
    public class BigGambleDirectionPopup : PopupBase
    {
        /// <summary>
        /// Values are the keys handed to GetPart in OnInitialize to fetch the direction parent and
        /// the Done and Skip buttons.
        /// </summary>
        enum ChildParts
        {
            Direction = 3,
            Done = 4,
            SkipButton = 5,
            Portrait = 6,
        };

        enum PortraitParts
        {
            Position = 0,
            Icon = 1,
            Value = 2,
        };

        #region Variable

        /// <summary>
        /// Parent of the instantiated background prefab. RunSecond clears all its children before
        /// adding a new copy, so at most one instance stays live there.
        /// </summary>
        GameObject _directionParent;
        /// <summary>
        /// Besides closing the popup, the active state of this button marks the phase. It is
        /// inactive while the reveal runs and is activated only at the end of RunSecond.
        /// </summary>
        UIButton _done;
        UIButton _skipButton;
        GameObject _creatureBg_01;

        /// <summary>
        /// Scratch field that both coroutines overwrite for each creature they inspect, so it only
        /// holds the grade of the last creature read.
        /// </summary>
        CreatureGrade _stonegrade;

        /// <summary>
        /// Found by the object name "BGM" in OpenDirection. RunBg mutes it and
        /// ResultGambleDirection sets its volume back to 0.5.
        /// </summary>
        AudioSource _bgm_01;
        AudioSource _p_audio;

        private List<UISprite> _itemIcon = new List<UISprite>();
        private List<UILabel> _itemValue = new List<UILabel>();

        /// <summary>
        /// Escape and the Skip button only skip while this is true. OpenDirection clears it, RunBg
        /// sets it during the skip window, and SkipDirection clears it again.
        /// </summary>
        bool _isSkipGamble = true;

        #endregion

        #region Public Variable
        /// <summary>
        /// Prefab instantiated by both coroutines. Every GetChild index path in this class depends
        /// on its hierarchy, so reordering its children breaks the lookups.
        /// </summary>
        public GameObject _gambleBg;

        public AudioClip _Gamble_Start_01;
        public AudioClip _Gamble_Result_01;

        /// <summary>
        /// Entry i drives slot i of the prefab's creature list. The list needs at least as many
        /// entries as there are slots, because both coroutines index it by slot number.
        /// </summary>
        [ReadOnly]
        public List<CreatureData> _gambleList;

        #endregion


        #region Base methods

        /// <summary>
        /// Done is cleared before ClosePopup is added, so it holds exactly one close handler even
        /// if this runs again.
        /// </summary>
        override public void OnInitialize()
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
        /// Escape acts by phase. While Done is hidden it can only trigger a skip, and after Done
        /// appears it closes the last popup on the listed platforms.
        /// </summary>
        void Update()
        {
            if (_done.gameObject.activeSelf == false)
            {
                // 스킵모드 체크
                if (Input.GetKeyDown(KeyCode.Escape) && _isSkipGamble == true)
                {
                    SkipDirection();
                }
                return;
            }

            // On any other platform Escape does nothing once the results are shown.
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor
                || Application.platform == RuntimePlatform.Android)
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    PopupBase.CloseLastPopup();
                }
            }
        }


        #endregion

        /// <summary>
        /// Entry point for the reveal. It must be called with the creature list before anything
        /// else runs.
        /// </summary>
        public void OpenDirection(List<CreatureData> dataList)
        {
            // 플레이어의 관념에서 봤을때 몇초간 시간이 지난후에 결과창이 보이도록 한달까..?
            _gambleList = dataList;

            OpenPopup(false);
            // Blocks the shared back-key handling until ResultGambleDirection releases it.
            ContentsViewBase._backController.isNotBackKey = true;

            _done.gameObject.SetActive(false);
            _skipButton.gameObject.SetActive(false);
            // Skipping stays off until RunBg reaches the tutorial check.
            _isSkipGamble = false;

            _p_audio = transform.GetComponent<AudioSource>();
            _bgm_01 = GameObject.Find("BGM").gameObject.transform.GetComponent<AudioSource>();

            // Started by name so that ClosePopup's StopCoroutine("RunBg") can find it. Unity's
            // string overload only stops coroutines that were started by string.
            StartCoroutine("RunBg");
        }

        /// <summary>
        /// Target of the per-slot click EventDelegate, which resolves it by method name. The
        /// delegate passes the clicked creature's data as the single parameter.
        /// </summary>
        void OpenCreaturePopup(CreatureData data)
        {
            CreaturePopup pop = PopupBase.GetPopup(PopupUINo.CreaturePopup).GetComponent<CreaturePopup>();
            pop.OpenPopup(data, CreaturePopupStyle.LAYOUT_INFO_NOGETINFO);
        }

        /// <summary>
        /// Timeline from start: the screen fades from white over 0.5 s, then at 0.5 s the start
        /// sound plays and Skip may appear. Skip closes at 7.0 s, a fade back to white begins at
        /// 7.5 s, and RunSecond starts at 9.0 s.
        /// </summary>
        IEnumerator RunBg()
        {
            Color _colFrom = new Color(1, 1, 1, 1);
            Color _colTo = new Color(1, 1, 1, 0);

            // Opaque white to transparent white, so the prefab appears out of a white screen.
            Directors.instance.ScreenColorTo(_colFrom, _colTo, 0.5f, 0);

            _bgm_01.volume = 0;

            _creatureBg_01 = NGUITools.AddChild(_directionParent, _gambleBg);
            _creatureBg_01.name = "creaturebg_001";

            _creatureBg_01.GetComponent<Animator>().Play("ani_creature_gamble_01");


            // Fixed child paths into the prefab hierarchy, reaching the background glow, the lower
            // effects, the creature slots and the stone rotation effects.
            GameObject _gambleBgEffect_01 = _creatureBg_01.transform.GetChild(0).GetChild(1).GetChild(2).gameObject;

            Transform _gambleEffectLower_01 = _creatureBg_01.transform.GetChild(1);
            Transform _creatureList_01 = _creatureBg_01.transform.GetChild(2).GetChild(0);

            Transform _stoneEffRotation = _creatureBg_01.transform.GetChild(2).GetChild(1).GetChild(1).GetChild(0);

            GameObject _gambleEffect_01 = _gambleEffectLower_01.GetChild(2).gameObject;
            GameObject _gambleEffect_02 = _gambleEffectLower_01.GetChild(3).gameObject;

            // Turns on every stone rotation effect, whatever its count.
            for (int i = 0; i < _stoneEffRotation.childCount; i++)
            {
                _stoneEffRotation.GetChild(i).gameObject.SetActive(true);
            }
            _gambleEffect_01.SetActive(true);

            List<GameObject> _creatureList = new List<GameObject>();
            // Collects exactly 11 slots, and each index i also reads _gambleList[i] below.
            for (int i = 0; i < 11; i++)
            {
                _creatureList.Add(_creatureList_01.GetChild(i).gameObject);
            }
            for (int i = 0; i < _creatureList.Count; i++)
            {
                _stonegrade = TableCreature.GetGradeType(_gambleList[i].tableIndex);
                // Depends on the CreatureGrade enum order. For example, ten Normal creatures plus
                // one Legend turn both effects on, while all Normal or Hero leaves them off.
                if (_stonegrade >= CreatureGrade.GradeUnique)
                {
                    _gambleBgEffect_01.SetActive(true);
                    _gambleEffect_02.SetActive(true);
                }
            }
            yield return new WaitForSeconds(0.5f);

            Util.SOUND.PlaySound(_p_audio, _Gamble_Start_01, true);


            // The Skip button is offered only once the FirstEnterDungeon tutorial is complete, so
            // players still in that tutorial watch the whole sequence.
            if (GSingleton<StorageScenario>.instance.IsCompletedTutorial(TutorialNo.FirstEnterDungeon) == true)
            {
                _skipButton.gameObject.SetActive(true);
                _isSkipGamble = true;
            }
            // Skip window of 6.5 s. After it, skipping is disabled for the rest of the first
            // stage.
            yield return new WaitForSeconds(6.5f);

            _skipButton.gameObject.SetActive(false);
            _isSkipGamble = false;

            yield return new WaitForSeconds(0.5f);

            // Fades back to opaque white so the prefab swap in RunSecond happens behind a white
            // screen.
            Directors.instance.ScreenColorTo(_colTo, _colFrom, 0.5f, 0);

            yield return new WaitForSeconds(1.5f);

            StartCoroutine(RunSecond());
        }

        /// <summary>
        /// Called by SkipDirection after it has stopped every coroutine.
        /// </summary>
        void SecondGambleDirect()
        {
            StartCoroutine(RunSecond());
        }

        /// <summary>
        /// Result stage. It swaps in a fresh prefab, fills each slot with creature data and
        /// styling, and reveals Done 6.5 s after the slots are built.
        /// </summary>
        IEnumerator RunSecond()
        {
            Color _colFrom = new Color(1, 1, 1, 1);
            Color _colTo = new Color(1, 1, 1, 0);

            // Both colors are opaque white, so the screen stays white for 0.2 s while the prefab
            // is replaced.
            Directors.instance.ScreenColorTo(_colFrom, _colFrom, 0.2f, 0);

            Util.SOUND.PlaySound(_p_audio, _Gamble_Result_01, true);

            yield return new WaitForSeconds(0.1f);

            // Removes whatever instance RunBg left, so skipping at any moment still ends with a
            // single copy.
            UI.RemoveAllChildObject(_directionParent);
            _creatureBg_01 = NGUITools.AddChild(_directionParent, _gambleBg);
            _creatureBg_01.name = "creaturebg_001";

            _creatureBg_01.transform.GetComponent<Animator>().Play("ani_creature_gamble_11");
            _done.gameObject.SetActive(false);

            // 이펙트 세팅
            GameObject _gambleBgEffect_01 = _creatureBg_01.transform.GetChild(0).GetChild(1).GetChild(2).gameObject;
            
            Transform _gambleEffectLower_01 = _creatureBg_01.transform.GetChild(1);

            GameObject _gambleEffect_01 = _gambleEffectLower_01.GetChild(2).gameObject;
            GameObject _gambleEffect_02 = _gambleEffectLower_01.GetChild(3).gameObject;

            Transform _creatureList_01 = _creatureBg_01.transform.GetChild(2).GetChild(0);

            // Hides the lower effects from the first stage, which a new instance may otherwise
            // show.
            _gambleEffect_01.SetActive(false);
            _gambleEffect_02.SetActive(false);
            yield return new WaitForSeconds(0.1f);

            Directors.instance.ScreenColorTo(_colFrom, _colTo, 0.5f, 0);


            List<Transform> _creatureList = new List<Transform>();

            // Unlike RunBg, this uses the real child count, so every slot in the prefab is filled
            // from _gambleList.
            for (int i = 0; i < _creatureList_01.childCount; i++)
            {
                _creatureList.Add(_creatureList_01.GetChild(i).transform);
            }

            for (int i = 0; i < _creatureList.Count; i++)
            {
                Transform _creatureStoneTrn = _creatureList[i].GetChild(0);
                UISprite _creatureStoneSprite = _creatureStoneTrn.GetComponent<UISprite>();
                GameObject _creatureSton_01_eff = _creatureStoneTrn.GetChild(1).gameObject;
                
                Transform _creaturePortraitTrn = _creatureList[i].GetChild(1);
                UISprite _itemIconBg_01 = _creaturePortraitTrn.GetChild(0).GetChild(0).GetComponent<UISprite>();
                UISprite _itemIconBg_02 = _creaturePortraitTrn.GetChild(0).GetChild(1).GetComponent<UISprite>();
                UISprite _itemIconBg_03 = _creaturePortraitTrn.GetChild(0).GetChild(2).GetComponent<UISprite>();
                UISprite _itemIconBg_04 = _creaturePortraitTrn.GetChild(0).GetChild(3).GetComponent<UISprite>();

                GameObject _itemPortrait = _creaturePortraitTrn.GetChild(1).gameObject;
                UILabel _portraitLevel = _creaturePortraitTrn.GetChild(2).GetComponent<UILabel>();
                UISprite _portraitStar = _creaturePortraitTrn.GetChild(3).GetComponent<UISprite>();
                UISprite _portraitElemental = _creaturePortraitTrn.GetChild(4).GetComponent<UISprite>();
                
                GameObject _bgEffect = _creaturePortraitTrn.GetChild(5).gameObject;
                GameObject _bgEff_01 = _bgEffect.transform.GetChild(0).gameObject;
                GameObject _bgEff_02 = _bgEffect.transform.GetChild(1).gameObject;
                GameObject _bgEff_03 = _bgEffect.transform.GetChild(2).gameObject;
                GameObject _bgEff_04 = _bgEffect.transform.GetChild(3).gameObject;
                GameObject _bgEff_05 = _bgEffect.transform.GetChild(4).gameObject;

                UILabel _portraitUpgradeCount = _creaturePortraitTrn.GetChild(6).GetComponent<UILabel>();

                // Clearing first keeps exactly one click handler per portrait.
                _creaturePortraitTrn.GetComponent<UIButton>().onClick.Clear();
                // Binds parameter 0 to this slot's creature, so each portrait opens its own
                // creature in the info popup.
                EventDelegate _del = new EventDelegate(this, "OpenCreaturePopup");
                _del.parameters[0].value = _gambleList[i];
                _creaturePortraitTrn.GetComponent<UIButton>().onClick.Add(_del);

                // new 마크
                GameObject _portraitNewMark = _creaturePortraitTrn.GetChild(7).gameObject;
                // The new mark shows only if the creature's table index is in the user's
                // newBookCreatureList.
                if (GSingleton<StorageUser>.instance.newBookCreatureList.Contains(_gambleList[i].tableIndex))
                {
                    _portraitNewMark.SetActive(true);
                }
                else
                {
                    _portraitNewMark.SetActive(false);
                }


                string _portraitAtlasName = TableCreature.GetIngamePotraitAtlasName(_gambleList[i].tableIndex);
                string _portraitName = TableCreature.GetInGamePortraitName(_gambleList[i].tableIndex);
                int _rarity = TableCreature.GetRarity(_gambleList[i].tableIndex);

                // Builds a label such as "Lv. 12" from the localized "Lv" prefix and the creature
                // level.
                StringBuilder _sbLvText = new StringBuilder(Localization.Get("Lv"));
                _sbLvText.Append(". ");
                _sbLvText.Append(_gambleList[i].level);
                _portraitLevel.text = _sbLvText.ToString();
                ElementalType _type = TableCreature.GetElemental(_gambleList[i].tableIndex);

                Util.ATLAS.ChangeAtlasWithSprite(_itemPortrait.transform.GetComponent<UISprite>(), _portraitAtlasName, _portraitName);
                _stonegrade = TableCreature.GetGradeType(_gambleList[i].tableIndex);
                // The star sprite name comes from both rarity and transcendenceLevel.
                _portraitStar.spriteName = Util.GameContents.GetFixedStarImgName(_rarity, _gambleList[i].transcendenceLevel);

                // For example, plusLevel 3 shows "3", while plusLevel 0 hides the count label.
                if (_gambleList[i].plusLevel >= 1)
                {
                    _portraitUpgradeCount.text = _gambleList[i].plusLevel.ToString();
                } else
                {
                    _creaturePortraitTrn.GetChild(6).gameObject.SetActive(false);
                }

                // Grade picks the stone sprite, the four background sprites and the effects. Only
                // Legend lights the stone effect, Unique and Legend both light the shared
                // background glow, and Normal hides the slot's effect root.
                switch (_stonegrade)
                {
                    case CreatureGrade.GradeNormal:
                        _creatureStoneSprite.spriteName = "icon_creature_stone_normal_01";
                        _creatureSton_01_eff.SetActive(false);
                        _itemIconBg_01.spriteName = "img_contents_border_01";
                        _itemIconBg_02.spriteName = "img_illust_bg_01";
                        _itemIconBg_03.spriteName = "img_creaturepopup_bg_01";
                        _itemIconBg_04.spriteName = "img_creaturepopup_01";
                        _bgEffect.SetActive(false);
                        break;
                    case CreatureGrade.GradeHero:
                        _creatureStoneSprite.spriteName = "icon_creature_stone_hero_01";
                        _creatureSton_01_eff.SetActive(false);
                        _itemIconBg_01.spriteName = "img_contents_border_02";
                        _itemIconBg_02.spriteName = "img_illust_bg_02";
                        _itemIconBg_03.spriteName = "img_creaturepopup_bg_02";
                        _itemIconBg_04.spriteName = "img_creaturepopup_02";
                        _bgEffect.SetActive(true);
                        _bgEff_01.SetActive(true);
                        _bgEff_04.SetActive(false);
                        _bgEff_05.SetActive(false);
                        break;
                    case CreatureGrade.GradeUnique:
                        _creatureStoneSprite.spriteName = "icon_creature_stone_unique_01";
                        _creatureSton_01_eff.SetActive(false);
                        _itemIconBg_01.spriteName = "img_contents_border_03";
                        _itemIconBg_02.spriteName = "img_illust_bg_03";
                        _itemIconBg_03.spriteName = "img_creaturepopup_bg_03";
                        _itemIconBg_04.spriteName = "img_creaturepopup_03";
                        _bgEffect.SetActive(true);
                        _bgEff_02.SetActive(true);
                        _gambleBgEffect_01.SetActive(true);
                        break;
                    case CreatureGrade.GradeLegend:
                        _creatureStoneSprite.spriteName = "icon_creature_stone_legend_01";
                        _creatureSton_01_eff.SetActive(true);
                        _itemIconBg_01.spriteName = "img_contents_border_04";
                        _itemIconBg_02.spriteName = "img_illust_bg_04";
                        _itemIconBg_03.spriteName = "img_creaturepopup_bg_04";
                        _itemIconBg_04.spriteName = "img_creaturepopup_04";
                        _bgEffect.SetActive(true);
                        _bgEff_03.SetActive(true);
                        _gambleBgEffect_01.SetActive(true);
                        break;
                }

                // An element outside these five leaves the prefab's default sprite in place.
                if (_type == ElementalType.Fire)
                {
                    _portraitElemental.spriteName = "icon_elemental_fire";
                }
                else if (_type == ElementalType.Water)
                {
                    _portraitElemental.spriteName = "icon_elemental_water";
                }
                else if (_type == ElementalType.Forest)
                {
                    _portraitElemental.spriteName = "icon_elemental_forest";
                }
                else if (_type == ElementalType.Light)
                {
                    _portraitElemental.spriteName = "icon_elemental_light";
                }
                else if (_type == ElementalType.Dark)
                {
                    _portraitElemental.spriteName = "icon_elemental_dark";
                }
            }

            // Until Done appears here, ClosePopup returns early and Escape can still call
            // SkipDirection.
            yield return new WaitForSeconds(6.5f);

            _done.gameObject.SetActive(true);
        }


        /// <summary>
        /// StopAllCoroutines stops RunBg, and also any RunSecond already running, so a late skip
        /// restarts the result stage instead of running it twice.
        /// </summary>
        void SkipDirection()
        {
            _isSkipGamble = false;
            _skipButton.gameObject.SetActive(false);
            StopAllCoroutines();
            // 2차연출 바로 재생
            SecondGambleDirect();
        }

        /// <summary>
        /// Overrides the base close so the popup first plays a fade-out before the base close runs.
        /// </summary>
        public override void ClosePopup()
        {
            // 스킵버튼 누르고 애니메이션 재생 직후에는 닫히지 않도록 처리
            if (_done.gameObject.activeSelf == false)
                return;

            // Stops RunBg by name, which works because OpenDirection started it by name.
            StopCoroutine("RunBg");

            StartCoroutine("ResultGambleDirection");
        }

        /// <summary>
        /// Teardown sequence. It fades to black and back, hides both buttons, restores the BGM
        /// volume, destroys the prefab, releases the back key and finally calls the base close.
        /// </summary>
        IEnumerator ResultGambleDirection()
        {
            Color _colFrom = new Color(0, 0, 0, 0);
            Color _colTo = new Color(0, 0, 0, 1);

            // The second call's last argument is 0.5 against the first call's 0, so the fade back
            // to clear follows the fade to black.
            Directors.instance.ScreenColorTo(_colFrom, _colTo, 0.5f, 0);
            Directors.instance.ScreenColorTo(_colTo, _colFrom, 0.5f, 0.5f);
            yield return new WaitForSeconds(0.5f);

            _done.gameObject.SetActive(false);
            _skipButton.gameObject.SetActive(false);

            _bgm_01.volume = 0.5f;

            // The prefab is destroyed during the black part of the fade.
            Destroy(_creatureBg_01);
            yield return new WaitForSeconds(0.5f);

            // Releases the back key that OpenDirection blocked, before the base close runs.
            ContentsViewBase._backController.isNotBackKey = false;

            base.ClosePopup();
        }
    }

}
