/*
 * Plays a timed evolution cutscene that swaps the current creature illustration for the evolved
 * one, then moves on to the creature screen. OpenDirection stores the origin table index and the
 * target creature, then starts RunAni. RunAni builds the background from the _evolutionBg prefab,
 * mutes the BGM object, and steps through the effects, the illustration swap, the stars and the
 * result sound over about 7.4 seconds. The end of RunAni and the Done button both lead to
 * ResultGambleDirection. It fades the screen, destroys the background, restores BGM, opens the
 * creature view and popup, and closes this popup. The back key stays blocked through isNotBackKey
 * until that finish.
 */
namespace Creatures
{
    using System.Collections;
    using creatures;
    using UnityEngine;

    public class EvolutionDirectionPopup : PopupBase
    {
        /// <summary>
        /// Part indices handed to GetPart; Done follows Direction and so takes the value 4.
        /// </summary>
        public enum ChildParts
        {
            Direction = 3,
            Done,
        }

        private GameObject _directionParent;
        private UIButton _done;
        /// <summary>
        /// Evolved creature, set in OpenDirection. Both coroutines read it for its table index and
        /// transcendence level, and it is passed to the popup opened at the end.
        /// </summary>
        private CreatureData _target;

        /// <summary>
        /// Prefab instantiated under the Direction part on each run. Its child 2 must carry the
        /// Animator and a Creature_Obj child holding both illustrations.
        /// </summary>
        public GameObject _evolutionBg;

        /// <summary>
        /// The summon clip plays with the first effect; the three result clips are chosen by rarity
        /// (1-2, 3-4, 5-8).
        /// </summary>
        public AudioClip _gacha_summon;
        public AudioClip _gacha_result_01;
        public AudioClip _gacha_result_02;
        public AudioClip _gacha_result_03;

        /// <summary>
        /// Table index of the pre-evolution creature. It stays -1 until OpenDirection sets it,
        /// which happens before RunAni reads it.
        /// </summary>
        private int _originNo = -1;

        public override void OnInitialize()
        {
            // The popup root must have a BoxCollider, or GetComponent returns null and this line
            // throws.
            transform.GetComponent<BoxCollider>().enabled = true;

            _directionParent = GetPart<GameObject>(ChildParts.Direction);
            _done = GetPart<UIButton>(ChildParts.Done);
            // Clearing first keeps ClosePopup as the only Done handler even if initialization runs
            // again.
            _done.onClick.Clear();
            EventDelegate.Add(_done.onClick, ClosePopup);
        }

        void Update()
        { 
            // Escape handling stays off during the tutorial's gamble direction and until Done
            // becomes visible, so the key cannot end the cutscene earlier than the button could.
            if (MonoSingleton<TutorialHandler>.instance.isOpenGambleDirection)
            {
                return;
            }
          
            if (!_done.gameObject.activeSelf)
            {
                return;
            }

            // Unity reports the Android back button as KeyCode.Escape; on the editor platforms the
            // keyboard's Escape key gets the same handling.
            if (Application.platform == RuntimePlatform.WindowsEditor || 
                Application.platform == RuntimePlatform.OSXEditor ||
                Application.platform == RuntimePlatform.Android)
            {
                if (Input.GetKeyUp(KeyCode.Escape))
                {
                    PopupBase.CloseLastPopup();
                }
            }
        }

        public void OpenDirection(int origin, CreatureData next)
        {
            // The back key is blocked right after showing the popup and is released only at the
            // end of ResultGambleDirection.
            OpenPopup(false);
            ContentsViewBase._backController.isNotBackKey = true;
            this._originNo = origin;
            this._target = next;
            // Done is hidden at the start and shown one second into RunAni, unless the tutorial's
            // direction flag is set.
            _done.gameObject.SetActive(false);
            // Started by name so ClosePopup can stop it with StopCoroutine("RunAni"); Unity stops
            // by string only the coroutines that were started by string.
            StartCoroutine("RunAni");
        }

        IEnumerator RunAni()
        {

            Color colFrom = new Color(1f, 1f, 1f, 1f);
            Color colTo = new Color(1f, 1f, 1f, 0f);

            MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 1.0f, 0.0f); 

            // The BGM object is found by name and silenced for the cutscene; ResultGambleDirection
            // sets its volume back to 0.5.
            AudioSource bgm_01 = GameObject.Find("BGM").gameObject.transform.GetComponent<AudioSource>();
            bgm_01.volume = 0.0f;
            AudioSource p_audio = this.transform.GetComponent<AudioSource>();

            // The before image comes from the origin index and the after image from the target's
            // tableIndex.
            string curIllustAtlasName = TableCreature.GetIllustAtlasName(_originNo);
            string curIllustName = TableCreature.GetIllustName(_originNo);
            string nextIllustAtlasName = TableCreature.GetIllustAtlasName(_target.tableIndex);
            string nextIllustName = TableCreature.GetIllustName(_target.tableIndex);

            GameObject evolutionbg_01 = NGUITools.AddChild(_directionParent, _evolutionBg);
            GameObject evolutionani = evolutionbg_01.transform.GetChild(2).gameObject;
            int rarity = TableCreature.GetRarity(_target.tableIndex);
            evolutionani.transform.GetComponent<Animator>().Play("ani_Evolution_Bg_01");

            // ResultGambleDirection finds this instance by its name to destroy it, so the two
            // names must match.
            evolutionbg_01.name = "evolutionbg_001";

            // Under Creature_Obj, child 1 is the before illustration and child 0 is the after
            // illustration revealed later.
            GameObject illust_01 = evolutionani.transform.Find("Creature_Obj").gameObject.transform.GetChild(1).gameObject;       
            GameObject illust_02 = evolutionani.transform.Find("Creature_Obj").gameObject.transform.GetChild(0).gameObject;

            Util.ATLAS.ChangeAtlasWithSprite(illust_01.transform.GetComponent<UISprite>(), curIllustAtlasName, curIllustName);
            Util.ATLAS.ChangeAtlasWithSprite(illust_02.transform.GetComponent<UISprite>(), nextIllustAtlasName, nextIllustName);

            // Children 8 and 9 of the after illustration are the name and race labels; children 0
            // to 7 hold one star object per rarity.
            UILabel c_name = illust_02.transform.GetChild(8).gameObject.transform.GetComponent<UILabel>();

            UILabel ctype_name = illust_02.transform.GetChild(9).gameObject.transform.GetComponent<UILabel>();

            string creature_name = Util.GameContents.GetCreatureGradeColorName(_target.tableIndex);

            string creature_type_name = TableCreature.GetRace(_target.tableIndex).ToString();

            c_name.text = creature_name;
            ctype_name.text = creature_type_name;

            GameObject star_01 = illust_02.transform.GetChild(0).gameObject;
            GameObject star_02 = illust_02.transform.GetChild(1).gameObject;
            GameObject star_03 = illust_02.transform.GetChild(2).gameObject;
            GameObject star_04 = illust_02.transform.GetChild(3).gameObject;
            GameObject star_05 = illust_02.transform.GetChild(4).gameObject;
            GameObject star_06 = illust_02.transform.GetChild(5).gameObject;
            GameObject star_07 = illust_02.transform.GetChild(6).gameObject;
            GameObject star_08 = illust_02.transform.GetChild(7).gameObject;


            // Timeline from here: at 1s the summon effect and Done appear, at 3.4s the white
            // flash, at 3.9s the illustration swap, at 4.4s the elemental effect, star and sound,
            // and at 7.4s the finish.
            yield return new WaitForSeconds(1f);


            GameObject creature_eff_01 = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_gotcha_01.prefab", evolutionbg_01.transform);
            creature_eff_01.name = "_gacha_eff_01";
            creature_eff_01.transform.localPosition = new Vector3(0f, -90f, 0f);
            Util.SOUND.PlaySound(p_audio, _gacha_summon, true);
            // During the tutorial direction Done stays hidden, so the cutscene runs to its end.
            if(!MonoSingleton<TutorialHandler>.instance.isOpenDirection)
            {
                _done.gameObject.SetActive(true);
            }

            yield return new WaitForSeconds(2.4f);

            // Transparent to white, then white back to transparent; the illustration swap follows
            // the next 0.5s wait.
            MonoSingleton<Directors>.instance.ScreenColorTo(colTo, colFrom, .5f, .0f);
            MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, .5f, .5f);

            yield return new WaitForSeconds(.5f);
            illust_01.SetActive(false);
            illust_02.SetActive(true);

            yield return new WaitForSeconds(.5f);

            // Elemental effects attach under background child 1 at y = -40. Each of the five
            // element types loads its own prefab, and any other type adds none.
            GameObject effLower = evolutionbg_01.transform.GetChild(1).gameObject;

            ElementalType type = TableCreature.GetElemental(_target.tableIndex);
            if (type == ElementalType.Fire)
            {
                GameObject creature_eff_02 = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_gotcha_fire.prefab", effLower.transform);
                creature_eff_02.transform.localPosition = new Vector3(0f, -40f, 0f);
                creature_eff_02.name = "_gacha_eff_02";
            }

            if (type == ElementalType.Water)
            {
                GameObject creature_eff_02 = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_gotcha_water.prefab", effLower.transform);
                creature_eff_02.transform.localPosition = new Vector3(0f, -40f, 0f);
                creature_eff_02.name = "_gacha_eff_02";
            }

            if (type == ElementalType.Forest)
            {
                GameObject creature_eff_02 = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_gotcha_forest.prefab", effLower.transform);
                creature_eff_02.transform.localPosition = new Vector3(0f, -40f, 0f);
                creature_eff_02.name = "_gacha_eff_02";
            }

            if (type == ElementalType.Light)
            {
                GameObject creature_eff_02 = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_gotcha_light.prefab", effLower.transform);
                creature_eff_02.transform.localPosition = new Vector3(0f, -40f, 0f);
                creature_eff_02.name = "_gacha_eff_02";
            }

            if (type == ElementalType.Dark)
            {
                GameObject creature_eff_02 = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_gotcha_dark.prefab", effLower.transform);
                creature_eff_02.transform.localPosition = new Vector3(0f, -40f, 0f);
                creature_eff_02.name = "_gacha_eff_02";
            }

            int transcendenceLevel = _target.transcendenceLevel;
            // Passes the star object for this rarity (child rarity - 1) together with the
            // transcendence level.
            Util.GameContents.GetOneStarImgName(illust_02.transform.GetChild(rarity - 1), transcendenceLevel);

            // Rarity 3, for example, activates child 2 and plays _gacha_result_02. Only values 1
            // to 8 show a star and play a result sound.
            if (rarity == 1)
            {
                star_01.SetActive(true);
                Util.SOUND.PlaySound(p_audio, _gacha_result_01, true);
            }
            if (rarity == 2)
            {
                star_02.SetActive(true);
                Util.SOUND.PlaySound(p_audio, _gacha_result_01, true);
            }
            if (rarity == 3)
            {
                star_03.SetActive(true);
                Util.SOUND.PlaySound(p_audio, _gacha_result_02, true);
            }
            if (rarity == 4)
            {
                star_04.SetActive(true);
                Util.SOUND.PlaySound(p_audio, _gacha_result_02, true);
            }
            if (rarity == 5)
            {
                star_05.SetActive(true);
                Util.SOUND.PlaySound(p_audio, _gacha_result_03, true);
            }
            if (rarity == 6)
            {
                star_06.SetActive(true);
                Util.SOUND.PlaySound(p_audio, _gacha_result_03, true);
            }
            if (rarity == 7)
            {
                star_07.SetActive(true);
                Util.SOUND.PlaySound(p_audio, _gacha_result_03, true);
            }
            if (rarity == 8)
            {
                star_08.SetActive(true);
                Util.SOUND.PlaySound(p_audio, _gacha_result_03, true);
            }

            // The name and race labels appear only now, with the star, although their text was set
            // before the first wait.
            illust_02.transform.GetChild(8).gameObject.SetActive(true);
            illust_02.transform.GetChild(9).gameObject.SetActive(true);
            GameObject creature_eff_03 = GameObject.Find("_gacha_eff_02").gameObject;

            yield return new WaitForSeconds(3.0f);


            // Reached only when ClosePopup has not already stopped this coroutine; both routes run
            // the same ending.
            StartCoroutine("ResultGambleDirection");
        }

        public override void ClosePopup()
        {
            // Stops the cutscene wherever it is and runs the shared ending, so the background is
            // torn down even mid-animation.
            StopCoroutine("RunAni");
            StartCoroutine("ResultGambleDirection");
        }

        IEnumerator ResultGambleDirection()
        {

            // Hiding Done first keeps a second press from starting the ending again.
            _done.gameObject.SetActive(false);
            GameObject _directionParent = GetPart<GameObject>(ChildParts.Direction);

            AudioSource bgm_01 = GameObject.Find("BGM").gameObject.transform.GetComponent<AudioSource>();

            // RunAni creates and names this instance before its first wait, so it exists whenever
            // Done can be pressed.
            GameObject evolutionbg_01 = _directionParent.transform.Find("evolutionbg_001").gameObject;
 
            // Black fade in, then out. The background is destroyed and BGM restored after the
            // first 0.5s, and the creature view opens after the second.
            Color colFrom = new Color(0f, 0f, 0f, 0f);
            Color colTo = new Color(0f, 0f, 0f, 1f);

            MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 0.5f, 0.0f);
            MonoSingleton<Directors>.instance.ScreenColorTo(colTo, colFrom, 0.5f, 0.5f);

            yield return new WaitForSeconds(0.5f);
            bgm_01.volume = 0.5f;
            Destroy(evolutionbg_01);

            yield return new WaitForSeconds(.5f);
            ContentsViewBase.GetView(ViewNo.Creature).OpenView();

            // The flag is read twice but unchanged in between, so only one branch runs: normal
            // play opens CreaturePopup on the evolved creature, while the tutorial only clears its
            // flag.
            if (!MonoSingleton<TutorialHandler>.instance.isOpenDirection)
            {
                CreaturePopup popup = PopupBase.GetPopup(PopupUINo.CreaturePopup) as CreaturePopup;
                popup.OpenPopup(_target);
            }

            if (MonoSingleton<TutorialHandler>.instance.isOpenDirection)
            {
                MonoSingleton<TutorialHandler>.instance.isOpenDirection = false;
            }

            // The back key is released and the popup closed last, after the next screen is already
            // open.
            ContentsViewBase._backController.isNotBackKey = false;
            base.ClosePopup();
        }
    }
}
