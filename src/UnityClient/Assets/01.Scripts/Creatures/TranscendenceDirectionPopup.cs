/*
 * Plays a two-stage transcendence animation for a creature, then hands off to the creature popup
 * showing the result. OpenDirection stores the base, sacrifice and reward creature data, adds an
 * instance of the background prefab under the Direction part, caches its sprites and labels by
 * fixed child indices, and starts RunAni. RunAni shows the base creature, plays the first
 * animation with a skip button, then flashes the screen and calls SecondDirect; SkipDirection
 * stops it and jumps to SecondDirect at once. RunAniSecond shows the reward level and stars and
 * then enables Done, whose click runs ClosePopup and ResultGambleDirection. The shared back-key
 * flag is set on open and cleared only at the end of that close sequence.
 */
using System.Collections;
using UnityEngine;
using Creatures;

namespace Creatures
{
    public class TranscendenceDirectionPopup : PopupBase
    {
        #region UI

        /// <summary>
        /// Values passed to GetPart to find child parts, so Direction is 3, Done is 4 and
        /// SkipButton is 5.
        /// </summary>
        public enum ChildParts
        {
            Direction = 3,
            Done,
            SkipButton,
        }

        GameObject _directionParent;
        UIButton _done;
        UIButton _skipButton;

        #endregion

        #region Creature Infomation

        /// <summary>
        /// Set by OpenDirection and read by both animation coroutines. RunAni indexes the base and
        /// sacrifice data, and RunAniSecond and IsMaxLevelToBackView use the reward data.
        /// </summary>
        CreatureData _baseCreatureData = null;
        CreatureData _sacrificeCreatureData = null;
        CreatureData _rewardCreatureData = null;

        int _baseRarity = 0;
        int _rewardRarity = 0;

        #endregion

        #region Object
        /// <summary>
        /// The instance of _transcendenceBg created in OpenDirection. Its Animator drives both
        /// stages, and ResultGambleDirection destroys it.
        /// </summary>
        GameObject _transcendenceBg_01;
        GameObject _ani_obj;
        GameObject _eff_fg;
        GameObject _creature_obj;
        UISprite _obj_background_01;
        UISprite _obj_background_02;
        UISprite _obj_background_03;
        UISprite _obj_background_04;
        UISprite _obj_background_05;

        GameObject _creature_illust;
        GameObject _creature_star;

        GameObject _sacrifice_obj;
        GameObject _sacrifice_illust;
        UISprite _sacrifice_stone;

        UILabel _creature_name;
        UILabel _creature_type_name;
        UISprite _creature_type_icon;
        UILabel _creature_Level;

        #endregion

        #region Prefab

        public GameObject _transcendenceBg;

        public AudioClip _trans_stat_01;
        public AudioClip _trans_result_01;

        #endregion

        #region Sound

        /// <summary>
        /// The scene's "BGM" source is muted in RunAni and set back to 0.5 in
        /// ResultGambleDirection. _p_audio is this popup's own source, used for the effect clips.
        /// </summary>
        AudioSource _bgm_01;
        AudioSource _p_audio;

        /// <summary>
        /// Read only by the Escape check in Update. OpenDirection and SkipDirection both set it to
        /// false.
        /// </summary>
        bool _isSkipGamble = true;
        #endregion

        /// <summary>
        /// Enables the popup's BoxCollider and binds the Done and Skip clicks. Done's handlers are
        /// cleared first, so ClosePopup is its only listener. The skip button starts hidden until
        /// RunAni shows it.
        /// </summary>
        public override void OnInitialize()
        {
            this.GetComponent<BoxCollider>().enabled = true;
            this._directionParent = GetPart<GameObject>(ChildParts.Direction);

            this._done = GetPart<UIButton>(ChildParts.Done);
            this._done.onClick.Clear();
            EventDelegate.Add(this._done.onClick, ClosePopup);

            this._skipButton = GetPart<UIButton>(ChildParts.SkipButton);
            this._skipButton.gameObject.SetActive(false);
            EventDelegate.Add(this._skipButton.onClick, SkipDirection);
        }

        /// <summary>
        /// Polls the back key each frame. It does nothing while the tutorial's gamble direction is
        /// open, and nothing until Done is visible, so Escape only closes popups after the result
        /// stage.
        /// </summary>
        void Update()
        {
            if (MonoSingleton<TutorialHandler>.instance.isOpenGambleDirection == true)
                return;

            if (this._done.gameObject.activeSelf == false)
                return;

            if (Application.platform == RuntimePlatform.WindowsEditor
                || Application.platform == RuntimePlatform.OSXEditor
                || Application.platform == RuntimePlatform.Android)
            {
                if (Input.GetKeyUp(KeyCode.Escape	))
                {
                    CloseLastPopup();
                }
            }

            if (this._done.gameObject.activeSelf == false)
            {
                if (Input.GetKeyDown(KeyCode.Escape) && _isSkipGamble == true)
                {
                    SkipDirection();
                }
                return;
            }
        }

        /// <summary>
        /// OpenDirection must be called after OnInitialize, since it uses _done, _skipButton and
        /// _directionParent. It runs the base popup open, then blocks the shared back key until
        /// ResultGambleDirection clears it.
        /// </summary>
        public void OpenDirection(CreatureData baseCreatureData, CreatureData sacrificeCreatureData, CreatureData rewardCreatureData)
        {
            base.OpenPopup(false);
            ContentsViewBase._backController.isNotBackKey = true;

            this._done.gameObject.SetActive(false);
            this._skipButton.gameObject.SetActive(false);
            this._isSkipGamble = false;

            this._baseCreatureData = baseCreatureData;
            // Both rarities are looked up from the table index, so both creature records need a
            // valid tableIndex.
            this._baseRarity = TableCreature.GetRarity(baseCreatureData.tableIndex);

            this._sacrificeCreatureData = sacrificeCreatureData;

            this._rewardCreatureData = rewardCreatureData;
            this._rewardRarity = TableCreature.GetRarity(rewardCreatureData.tableIndex);

            // A GameObject named "BGM" must exist in the scene. Find returns null when it is
            // missing, and the .gameObject access then throws.
            GameObject bgmm = GameObject.Find("BGM").gameObject;
            this._bgm_01 = bgmm.transform.GetComponent<AudioSource>();

            this._p_audio = this.transform.GetComponent<AudioSource>();

            // Each call adds a new copy of the background prefab. Only the close sequence destroys
            // it, so opening twice without closing leaves the first copy behind.
            this._transcendenceBg_01 = NGUITools.AddChild(this._directionParent, this._transcendenceBg);
            this._transcendenceBg_01.name = "transcendenceBg_001";

            // Every reference below is found by child position in the prefab hierarchy. Reordering
            // or inserting children in the prefab changes what each field points to, or throws
            // when an index is out of range.
            this._ani_obj = this._transcendenceBg_01.transform.GetChild(2).gameObject;
            this._eff_fg = this._transcendenceBg_01.transform.GetChild(3).transform.GetChild(0).gameObject;

            this._creature_obj = this._ani_obj.transform.GetChild(0).gameObject;
            // Background sprites sit at children 0 to 4 of the creature object's first child. Only
            // sprites 02 to 05 are set again per grade in RunAni.
            this._obj_background_01 = this._creature_obj.transform.GetChild(0).transform.GetChild(0).transform.GetComponent<UISprite>();
            this._obj_background_02 = this._creature_obj.transform.GetChild(0).transform.GetChild(1).transform.GetComponent<UISprite>();
            this._obj_background_03 = this._creature_obj.transform.GetChild(0).transform.GetChild(2).transform.GetComponent<UISprite>();
            this._obj_background_04 = this._creature_obj.transform.GetChild(0).transform.GetChild(3).transform.GetComponent<UISprite>();
            this._obj_background_05 = this._creature_obj.transform.GetChild(0).transform.GetChild(4).transform.GetComponent<UISprite>();

            this._creature_illust = this._creature_obj.transform.GetChild(1).transform.GetChild(0).gameObject;
            this._creature_star = this._creature_obj.transform.GetChild(3).gameObject;

            this._sacrifice_obj = this._ani_obj.transform.GetChild(1).gameObject;
            this._sacrifice_illust = this._sacrifice_obj.transform.GetChild(0).gameObject;
            this._sacrifice_stone = this._sacrifice_obj.transform.GetChild(1).transform.GetComponent<UISprite>();

            this._creature_name = this._creature_obj.transform.GetChild(4).gameObject.transform.GetComponent<UILabel>();
            this._creature_type_name = this._creature_obj.transform.GetChild(5).gameObject.transform.GetComponent<UILabel>();
            this._creature_type_icon = this._creature_obj.transform.GetChild(6).gameObject.transform.GetComponent<UISprite>();
            this._creature_Level = this._creature_obj.transform.GetChild(7).gameObject.transform.GetComponent<UILabel>();

            StartCoroutine(this.RunAni());
        }

        /// <summary>
        /// First stage. It fades the screen from opaque black to clear, mutes the BGM, fills the
        /// panel with the base creature, and plays "ani_Transcendence_Bg_02". After that, waits of
        /// 0.5, 0.5, 2.5 and 0.5 seconds put the hand-off to SecondDirect 4 seconds after it
        /// starts.
        /// </summary>
        IEnumerator RunAni()
        {
            Color colFrom_01 = new Color(0f, 0f, 0f, 1);
            Color colTo_01 = new Color(0f, 0f, 0f, 0);
            Directors.instance.ScreenColorTo(colFrom_01, colTo_01, 0.5f, 0f);
            this._bgm_01.volume = 0f;

            string _base_name = Util.GameContents.GetCreatureGradeColorName(this._baseCreatureData.tableIndex);
            string _base_type_name = TableCreature.GetRace(this._baseCreatureData.tableIndex).ToString();

            int _base_level = this._baseCreatureData.level;
            int _base_maxlevel = TableCreature.GetMaxLevel(this._baseCreatureData.tableIndex);

            int _base_transcendencelevel = this._baseCreatureData.transcendenceLevel;
            // The shown cap is the table max level plus the transcendence level. For example,
            // level 30 with max 30 and transcendence 2 gives the label "30/32".
            int _base_transcendencemaxlevel = _base_maxlevel + _base_transcendencelevel;

            CreatureGrade _base_grade = TableCreature.GetGradeType(this._baseCreatureData.tableIndex);
            CreatureGrade _sacrifice_grade = TableCreature.GetGradeType(this._sacrificeCreatureData.tableIndex);

            Util.ATLAS.ChangeAtlasWithSprite(this._creature_illust.transform.GetComponent<UISprite>(), TableCreature.GetIllustAtlasName(this._baseCreatureData.tableIndex), TableCreature.GetIllustName(this._baseCreatureData.tableIndex));
            Util.GameContents.GetOneStarImgName(this._creature_star.transform, this._baseCreatureData.transcendenceLevel);

            Util.ATLAS.ChangeAtlasWithSprite(this._sacrifice_illust.transform.GetComponent<UISprite>(), TableCreature.GetIllustAtlasName(this._sacrificeCreatureData.tableIndex), TableCreature.GetIllustName(this._sacrificeCreatureData.tableIndex));

            this._creature_name.text = _base_name;
            this._creature_type_name.text = _base_type_name;
            this._creature_Level.text = _base_level + "/" + _base_transcendencemaxlevel;

            // The stone icon comes from the sacrifice creature's grade. There is no default case,
            // so any other grade keeps the sprite from the prefab.
            switch (_sacrifice_grade)
            {
                case CreatureGrade.GradeNormal:
                    this._sacrifice_stone.spriteName = "icon_creature_stone_normal_01";
                    break;
                case CreatureGrade.GradeHero:
                    this._sacrifice_stone.spriteName = "icon_creature_stone_hero_01";
                    break;
                case CreatureGrade.GradeUnique:
                    this._sacrifice_stone.spriteName = "icon_creature_stone_unique_01";
                    break;
                case CreatureGrade.GradeLegend:
                    this._sacrifice_stone.spriteName = "icon_creature_stone_legend_01";
                    break;
            }


            // The frame, panel, illust background and popup sprites follow the base creature's
            // grade, with suffixes 01 to 04 for Normal, Hero, Unique and Legend.
            switch (_base_grade)
            {
                case CreatureGrade.GradeNormal:
                    this._obj_background_02.spriteName = "img_contents_border_01";
                    this._obj_background_03.spriteName = "img_creaturepopup_bg_01";
                    this._obj_background_04.spriteName = "img_illust_bg_01";
                    this._obj_background_05.spriteName = "img_creaturepopup_01";
                    break;
                case CreatureGrade.GradeHero:
                    this._obj_background_02.spriteName = "img_contents_border_02";
                    this._obj_background_03.spriteName = "img_creaturepopup_bg_02";
                    this._obj_background_04.spriteName = "img_illust_bg_02";
                    this._obj_background_05.spriteName = "img_creaturepopup_02";
                    break;
                case CreatureGrade.GradeUnique:
                    this._obj_background_02.spriteName = "img_contents_border_03";
                    this._obj_background_03.spriteName = "img_creaturepopup_bg_03";
                    this._obj_background_04.spriteName = "img_illust_bg_03";
                    this._obj_background_05.spriteName = "img_creaturepopup_03";
                    break;
                case CreatureGrade.GradeLegend:
                    this._obj_background_02.spriteName = "img_contents_border_04";
                    this._obj_background_03.spriteName = "img_creaturepopup_bg_04";
                    this._obj_background_04.spriteName = "img_illust_bg_04";
                    this._obj_background_05.spriteName = "img_creaturepopup_04";
                    break;
            }

            // The element icon is set only for these five values. Any other value keeps the prefab
            // sprite.
            ElementalType type = TableCreature.GetElemental(this._baseCreatureData.tableIndex);
            if (type == ElementalType.Fire)
            {
                this._creature_type_icon.spriteName = "icon_elemental_fire";
            }
            if (type == ElementalType.Water)
            {
                this._creature_type_icon.spriteName = "icon_elemental_water";
            }
            if (type == ElementalType.Forest)
            {
                this._creature_type_icon.spriteName = "icon_elemental_forest";
            }
            if (type == ElementalType.Light)
            {
                this._creature_type_icon.spriteName = "icon_elemental_light";
            }
            if (type == ElementalType.Dark)
            {
                this._creature_type_icon.spriteName = "icon_elemental_dark";
            }

            this._transcendenceBg_01.transform.GetComponent<Animator>().Play("ani_Transcendence_Bg_02");

            yield return new WaitForSeconds(0.5f);

            // The skip button is visible from 0.5 s to 3.5 s into the stage, so SkipDirection can
            // only be clicked in that span.
            this._skipButton.gameObject.SetActive(true);

            yield return new WaitForSeconds(0.5f);

            Util.SOUND.PlaySound(this._p_audio, this._trans_stat_01, true);

            yield return new WaitForSeconds(2.5f);

            Color colFrom_02 = new Color(1f, 1f, 1f, 1);
            Color colTo_02 = new Color(1f, 1f, 1f, 0);
            // The two calls run a white flash. The first goes from transparent to opaque white
            // with a 0 argument, and the second from opaque back to transparent with a 0.5
            // argument. The following 0.5 s wait lets the switch to the second stage happen under
            // the flash.
            Directors.instance.ScreenColorTo(colTo_02, colFrom_02, 0.5f, 0f);
            Directors.instance.ScreenColorTo(colFrom_02, colTo_02, 0.5f, 0.5f);

            this._skipButton.gameObject.SetActive(false);

            yield return new WaitForSeconds(0.5f);

            SecondDirect();
        }

        /// <summary>
        /// StopAllCoroutines ends RunAni wherever it is, so later steps such as the start sound or
        /// the flash may not run. The BGM stays muted, because RunAni mutes it before its first
        /// wait.
        /// </summary>
        void SkipDirection()
        {
            this._isSkipGamble = false;
            this._skipButton.gameObject.SetActive(false);
            StopAllCoroutines();

            SecondDirect();
        }

        void SecondDirect()
        {
            StartCoroutine(this.RunAniSecond());
        }

        /// <summary>
        /// Second stage. It plays "ani_Transcendence_Bg_03", swaps the level label and stars to the
        /// reward creature using the same cap as RunAni, then after 1 second shows the front
        /// effect, plays the result clip and reveals Done.
        /// </summary>
        IEnumerator RunAniSecond()
        {
            this._transcendenceBg_01.transform.GetComponent<Animator>().Play("ani_Transcendence_Bg_03");

            int _reward_level = this._rewardCreatureData.level;
            int _reward_maxlevel = TableCreature.GetMaxLevel(this._rewardCreatureData.tableIndex);

            int _reward_transcendencelevel = this._rewardCreatureData.transcendenceLevel;
            int _reward_transcendencemaxlevel = _reward_maxlevel + _reward_transcendencelevel;

            this._creature_Level.text = _reward_level + "/" + _reward_transcendencemaxlevel;

            Util.GameContents.GetOneStarImgName(this._creature_star.transform, this._rewardCreatureData.transcendenceLevel);

            yield return new WaitForSeconds(1f);

            this._eff_fg.SetActive(true);
            Util.SOUND.PlaySound(this._p_audio, this._trans_result_01, true);

            this._done.gameObject.SetActive(true);
        }

        /// <summary>
        /// Runs the close sequence as a coroutine instead of closing at once. The base ClosePopup
        /// is called at the end of ResultGambleDirection.
        /// </summary>
        public override void ClosePopup()
        {
            StopCoroutine("RunAni");

            StartCoroutine("ResultGambleDirection");
        }


        IEnumerator ResultGambleDirection()
        {
            // Hiding Done first stops a second click from starting the sequence again. It also
            // makes Update ignore Escape from here on.
            this._done.gameObject.SetActive(false);

            Color colFrom = new Color(0, 0, 0, 0);
            Color colTo = new Color(0, 0, 0, 1);

            // Same call pattern as the white flash, but in black. The 0.5 s wait below lets the
            // teardown happen while the screen is covered.
            Directors.instance.ScreenColorTo(colFrom, colTo, 0.5f, 0f);
            Directors.instance.ScreenColorTo(colTo, colFrom, 0.5f, 0.5f);

            yield return new WaitForSeconds(0.5f);

            this._bgm_01.volume = 0.5f;

            // Removes the background instance made in OpenDirection, together with the cached
            // children inside it.
            Destroy(this._transcendenceBg_01);
            ContentsViewBase._tabView.MenuIconRefresh();

            IsMaxLevelToBackView();

            yield return new WaitForSeconds(0.5f);

            System.GC.Collect();

            PopupBase._isNotCheckAchievementDirection = true;
            // Sets back the flags changed on open before the base close runs, so the back key
            // works again once this popup is gone.
            ContentsViewBase._backController.isNotBackKey = false;
            base.ClosePopup();
        }

        /// <summary>
        /// Drops the last entry from the shared open-view list and opens the one now on top. The
        /// list needs at least two entries, or the index access throws. It then opens CreaturePopup
        /// with the reward data, so the result screen shows the creature after transcendence.
        /// </summary>
        void IsMaxLevelToBackView()
        {
            ContentsViewBase.openViewList.RemoveAt(ContentsViewBase.openViewList.Count - 1);
            ContentsViewBase.openViewList[ContentsViewBase.openViewList.Count - 1].OpenView();

            CreaturePopup _cp = (CreaturePopup)PopupBase.GetPopup(PopupUINo.CreaturePopup);

            _cp.OpenPopup(this._rewardCreatureData);
        }
    }
}
