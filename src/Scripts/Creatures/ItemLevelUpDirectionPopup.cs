/*
 * Plays a timed presentation after an item upgrade, then closes itself. OpenDirection spawns the
 * background prefab under the Direction part and caches its child objects by index. It then scales
 * the gained experience by the upgrade grade and starts two coroutines side by side. RunAni runs
 * the animator clip, labels, effects, sounds and screen flashes, then starts
 * ResultGambleDirection; DirectionGage fills the experience gauge and level labels frame by frame.
 * The Done button, or Escape on editor and Android while Done is visible, goes through ClosePopup.
 * ClosePopup stops both coroutines and starts the same teardown, which fades, destroys the spawned
 * objects, restores the BGM and closes the popup.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using static creatures.Response;

namespace Creatures
{
    public class ItemLevelUpDirectionPopup : PopupBase
    {
        /// <summary>
        /// Keys passed to GetPart in OnInitialize: Direction is the parent of the spawned
        /// background, and Done is the close button.
        /// </summary>
        public enum ChildParts
        {
            Direction = 3,
            Done = 4,
        }

        /// <summary>
        /// Set in OpenDirection; it chooses which of the three branches RunAni plays.
        /// </summary>
        UpgradeType _itemlevelupType = UpgradeType.NORMAL_UPGRADE;

        GameObject _directionParent;
        UIButton _done;

        /* inspector에서 드래그들 */
        public GameObject _itemlevelupBg;
        public AudioClip _item_levelup;
        public AudioClip _item_result_01;
        public AudioClip _item_result_02;
        public AudioClip _item_result_03;


        /* 생성 */
        GameObject _renderTex_01;

        /// <summary>
        /// Muted at the start of RunAni; ResultGambleDirection looks the BGM source up again and
        /// sets its volume back to 0.5.
        /// </summary>
        private AudioSource _bgm_01;
        private AudioSource _p_audio;

        private GameObject _itemlevelupbg_01;
        private GameObject _itemlevelup;
        private GameObject _effLower;
        private GameObject _illust;

        private UILabel _itemlevelup_text;
        private UILabel _itemlevelup_text_bg;
        private GameObject _itemlevelup_gague;
        private GameObject _itemlevelup_gague_bg;
        private GameObject _itemlevelup_gague_level;
        private GameObject _itemlevelup_gague_level_shadow;
        private GameObject _itemlevelup_gague_exp;

        /// <summary>
        /// Only read here, never written; its stored level and exp are where the gauge starts, and
        /// its level decides the max-level return at teardown.
        /// </summary>
        ItemData _target;
        /// <summary>
        /// Experience to show, already multiplied by the grade factor; DirectionGage also uses it
        /// to set the tick speed.
        /// </summary>
        float _gainExp;


        public override void OnInitialize()
        {
            GetComponent<BoxCollider>().enabled = true;

            _directionParent = GetPart<GameObject>(ChildParts.Direction);
            _done = GetPart<UIButton>(ChildParts.Done);

            // Clearing before adding keeps repeated initialization from registering ClosePopup
            // twice on the button.
            _done.onClick.Clear();
            EventDelegate.Add(_done.onClick, new EventDelegate.Callback(ClosePopup));
        }

        private void Update()
        {
            // Escape is ignored during the tutorial gamble direction and while Done is hidden, so
            // the back key can end the presentation only when the button could.
            if (MonoSingleton<TutorialHandler>.instance.isOpenGambleDirection)
            {
                return;
            }

            if (!_done.gameObject.activeSelf)
            {
                return;
            }

            if (Application.platform == RuntimePlatform.WindowsEditor ||
                Application.platform == RuntimePlatform.OSXEditor ||
                Application.platform == RuntimePlatform.Android)
            {
                if (Input.GetKeyUp(KeyCode.Escape))
                    PopupBase.CloseLastPopup();
            }
        }


        public void OpenDirection(ItemData target, UpgradeType type, int gainExp)
        {
            OpenPopup(false);
            // Stays true for the whole presentation and is reset near the end of
            // ResultGambleDirection.
            ContentsViewBase._backController.isNotBackKey = true;

            _target = target;
            
            // Hidden until RunAni shows it one second in; during the tutorial direction it stays
            // hidden.
            _done.gameObject.SetActive(false);

            int enforceRateTableNo = TableInitData.GetEnforceRateTableNo(1);

            // For gainExp 100: NORMAL gives 100, GREAT gives 150 and SUPER gives 200.
            float extend = 1.0f;
            if (type == UpgradeType.GREAT_UPGRADE)
            {
                extend = 1.5f;
            }
            else if (type == UpgradeType.SUPER_UPGRADE)
            {
                extend = 2.0f;
            }

            _gainExp = (float)gainExp * extend;

            _itemlevelupType = type;

            // A new instance is spawned on each open and destroyed in ResultGambleDirection.
            _itemlevelupbg_01 = NGUITools.AddChild(_directionParent, _itemlevelupBg);

            Color colFrom = new Color(1, 1, 1, 1);
            Color colTo = new Color(1, 1, 1, 0);
            MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 1, 0);

            _bgm_01 = GameObject.Find("BGM").gameObject.transform.GetComponent<AudioSource>();
            _p_audio = this.transform.GetComponent<AudioSource>();

            // These lookups depend on the child order and names inside the background prefab;
            // reordering its children breaks every cached reference below.
            _itemlevelup = _itemlevelupbg_01.transform.GetChild(3).transform.GetChild(0).gameObject;
            _effLower = _itemlevelupbg_01.transform.GetChild(1).gameObject;
            _illust = _itemlevelupbg_01.transform.Find("Creature_Obj").gameObject.transform.GetChild(0).gameObject;

            Transform uptf = _itemlevelup.transform;
            _itemlevelup_text = uptf.GetChild(0).transform.GetComponent<UILabel>();
            _itemlevelup_text_bg = _itemlevelup_text.transform.GetChild(0).transform.GetComponent<UILabel>();

            _itemlevelup_gague = uptf.GetChild(1).gameObject;
            _itemlevelup_gague_bg = _itemlevelup_gague.transform.GetChild(0).gameObject;
            _itemlevelup_gague_level = _itemlevelup_gague.transform.GetChild(1).gameObject;
            _itemlevelup_gague_level_shadow = _itemlevelup_gague_level.transform.GetChild(0).gameObject;
            _itemlevelup_gague_exp = _itemlevelup_gague.transform.GetChild(2).gameObject;

            // Started by name so that StopCoroutine with the same strings in ClosePopup can stop
            // them; Unity stops a coroutine by name only if it was started by name.
            StartCoroutine("RunAni");
            StartCoroutine("DirectionGage");
        }

        IEnumerator DirectionGage()
        {
            UISprite gage = _itemlevelup_gague.GetComponent<UISprite>();
            UILabel level = _itemlevelup_gague_level.GetComponent<UILabel>();
            UILabel levelShadow = _itemlevelup_gague_level_shadow.GetComponent<UILabel>();
            UILabel exp = _itemlevelup_gague_exp.GetComponent<UILabel>();

            int curLevel = _target.level;
            int maxLevel = TableCreatureItem.GetItemMaxLevel(_target.tableIndex);
            
            float curExp = _target.curLevelExp;
            float nextExp = TableCreatureItem.GetExpFromExpTable(_target.tableIndex, _target.level);

            int tableIndex = _target.tableIndex;
            
            // Shows the item's stored state during the two-second hold before the gauge starts
            // moving.
            gage.fillAmount = curExp / nextExp;
            exp.text = string.Format("{0}/{1}", (int)curExp, (int)nextExp);
            level.text = curLevel.ToString();
            levelShadow.text = curLevel.ToString();

            yield return new WaitForSeconds(2.0f);

            // Experience still to add; -1 means nothing to add, so with a gain of zero or less the
            // loop draws once and exits.
            float curGatherExp = -1.0f;

            if (_gainExp > 0.0f)
            {
                curGatherExp = _gainExp;
            }
            else
            {
                _gainExp = 0;
            }       

            while (true)
            {
                // At max level the gauge is drawn full with "Max" and the loop ends, and any
                // experience still left is dropped.
                if (maxLevel <= curLevel)
                {
                    curGatherExp = -1.0f;
                    gage.fillAmount = 1.0f;
                    exp.text = Localization.Get("Max");
                }
                else
                {
                    gage.fillAmount = curExp / nextExp;
                    exp.text = string.Format("{0}/{1}", (int)curExp, (int)nextExp);
                }

                // The loop stops once under one point remains. A fractional gain such as 101 × 1.5
                // = 151.5 therefore ends with 0.5 never added.
                if (curGatherExp < 1.0f)
                {
                    break;
                }

                // Each frame adds half of the total gain per second, so draining takes about two
                // seconds at any size. Gain 1000 at deltaTime 0.016 gives 8 per frame and about
                // 125 frames.
                int expTick = (int)(Time.deltaTime * (_gainExp * 0.5f));

                if (expTick < 1)
                {
                    expTick = 1;
                }

                // 마지막 남은 경험치 틱에 맞추기
                if (curGatherExp - expTick < 0.0f)
                {
                    expTick = (int)curGatherExp;
                }

                curExp += expTick;
                curGatherExp -= expTick;
                
                // The excess carries over: curExp 90, nextExp 100 and a tick of 15 give level +1
                // and curExp 5. Only one level-up happens per frame, and any remaining excess is
                // checked again after the next tick.
                if (curExp >= nextExp)
                {
                    curExp -= nextExp;
                    curLevel++;

                    level.text = curLevel.ToString();
                    levelShadow.text = curLevel.ToString();

                    nextExp = TableCreatureItem.GetExpFromExpTable(tableIndex, curLevel);
                }

                // Waits one frame, so the gauge advances once per rendered frame.
                yield return 0;
            }
        }

        IEnumerator RunAni()
        {
            // Silences the background music while the presentation plays.
            _bgm_01.volume = 0;

            _itemlevelupbg_01.name = "itemlevelupbg_001";
            _itemlevelup.SetActive(true);
            Util.ATLAS.ChangeAtlasWithSprite(_illust.transform.GetComponent<UISprite>(), TableCreatureItem.GetItemIllustAtlasName(_target.tableIndex), TableCreatureItem.GetIllustName(_target.tableIndex));
            // Created now but kept hidden until near the end of the sequence.
            GameObject creature_eff_02 = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_powerup_02.prefab", _effLower.transform);
            creature_eff_02.SetActive(false);

            Color colFrom = new Color(1, 1, 1, 1);
            Color colTo = new Color(1, 1, 1, 0);

            // All three branches follow the same timeline: clip and labels, 1 s, effect and
            // level-up sound, Done shown, 2.4 s, flash, 0.5 s, result sound. They differ only in
            // clip, text key, gauge sprites, shake strength and result clip.
            if (_itemlevelupType == UpgradeType.GREAT_UPGRADE) // 상재기
            {
                _itemlevelupbg_01.transform.GetChild(3).transform.GetComponent<Animator>().Play("ani_Upgrade_Bg_02");
                _itemlevelup_text.text = Localization.Get("GREAT");
                _itemlevelup_text_bg.text = Localization.Get("GREAT");

                _itemlevelup_gague.transform.GetComponent<UISprite>().spriteName = "img_gague_great";
                _itemlevelup_gague_bg.transform.GetComponent<UISprite>().spriteName = "img_gague_great_bg";

                yield return new WaitForSeconds(1.0f);

                GameObject creature_eff_01 = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_powerup_01.prefab", _itemlevelupbg_01.transform);
                // ResultGambleDirection finds this effect by this exact name to destroy it.
                creature_eff_01.name = "_gacha_eff_01";
                creature_eff_01.transform.localPosition = new Vector3(0, -90, 0);

                Util.SOUND.PlaySound(_p_audio, _item_levelup, true);
                iTween.ShakePosition(_itemlevelup_gague, iTween.Hash("y", 5f, "time", 2.6f));

                // During the tutorial direction Done stays hidden, so the presentation can only
                // end when it finishes on its own.
                if (!MonoSingleton<TutorialHandler>.instance.isOpenDirection)
                {
                    _done.gameObject.SetActive(true);
                }

                yield return new WaitForSeconds(2.4f);

                MonoSingleton<Directors>.instance.ScreenColorTo(colTo, colFrom, 0.5f, 0);
                MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 0.5f, 0.5f);

                yield return new WaitForSeconds(0.5f);

                Util.SOUND.PlaySound(_p_audio, _item_result_02, true);
            }
            else if (_itemlevelupType == UpgradeType.SUPER_UPGRADE) // 초대성공
            {
                _itemlevelupbg_01.transform.GetChild(3).transform.GetComponent<Animator>().Play("ani_Upgrade_Bg_03");
                _itemlevelup_text.text = Localization.Get("SUPER");
                _itemlevelup_text_bg.text = Localization.Get("SUPER");

                _itemlevelup_gague.transform.GetComponent<UISprite>().spriteName = "img_gague_super";
                _itemlevelup_gague_bg.transform.GetComponent<UISprite>().spriteName = "img_gague_super_bg";

                yield return new WaitForSeconds(1.0f);

                GameObject creature_eff_01 = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_powerup_01.prefab", _itemlevelupbg_01.transform);
                creature_eff_01.name = "_gacha_eff_01";
                creature_eff_01.transform.localPosition = new Vector3(0, -90, 0);

                Util.SOUND.PlaySound(_p_audio, _item_levelup, true);
                iTween.ShakePosition(_itemlevelup_gague, iTween.Hash("y", 10f, "time", 2.6f));                

                if (!MonoSingleton<TutorialHandler>.instance.isOpenDirection)
                {
                    _done.gameObject.SetActive(true);
                }

                yield return new WaitForSeconds(2.4f);

                MonoSingleton<Directors>.instance.ScreenColorTo(colTo, colFrom, 0.5f, 0);
                MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 0.5f, 0.5f);

                yield return new WaitForSeconds(0.5f);

                Util.SOUND.PlaySound(_p_audio, _item_result_03, true);
            }
            else // 일반강화
            {
                _itemlevelupbg_01.transform.GetChild(3).transform.GetComponent<Animator>().Play("ani_Upgrade_Bg_01");
                _itemlevelup_text.text = Localization.Get("NORMAL");
                _itemlevelup_text_bg.text = Localization.Get("NORMAL");

                // Only the background sprite changes here; the gauge sprite keeps whatever the
                // prefab has.
                _itemlevelup_gague_bg.transform.GetComponent<UISprite>().spriteName = "img_gague_normal_bg";

                yield return new WaitForSeconds(1.0f);

                GameObject creature_eff_01 = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_powerup_01.prefab", _itemlevelupbg_01.transform);
                creature_eff_01.name = "_gacha_eff_01";
                creature_eff_01.transform.localPosition = new Vector3(0, -90, 0);               

                Util.SOUND.PlaySound(_p_audio, _item_levelup, true);                

                if (!MonoSingleton<TutorialHandler>.instance.isOpenDirection)
                {
                    _done.gameObject.SetActive(true);
                }

                yield return new WaitForSeconds(2.4f);

                MonoSingleton<Directors>.instance.ScreenColorTo(colTo, colFrom, 0.5f, 0);
                MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 0.5f, 0.5f);

                yield return new WaitForSeconds(0.5f);            

                Util.SOUND.PlaySound(_p_audio, _item_result_01, true);
            }
            // Counting from the branch start, the automatic teardown begins after 1 + 2.4 + 0.5 +
            // 0.5 + 2.1 = 6.5 seconds.
            yield return new WaitForSeconds(0.5f);
            creature_eff_02.SetActive(true);
            creature_eff_02.transform.localPosition = new Vector3(0, -60, 0);

            yield return new WaitForSeconds(2.1f);

            // Reached only if Done was not pressed first, because ClosePopup stops this coroutine
            // before it gets here.
            StartCoroutine("ResultGambleDirection");
        }

        /// <summary>
        /// Overridden so the base close is delayed until the teardown coroutine has finished its
        /// fades.
        /// </summary>
        public override void ClosePopup()
        {
            StopCoroutine("RunAni");
            StopCoroutine("DirectionGage");

            StartCoroutine("ResultGambleDirection");
        }

        IEnumerator ResultGambleDirection()
        {
            // Hidden first so that neither the button nor Escape can start the teardown a second
            // time.
            _done.gameObject.SetActive(false);
            
            AudioSource bgm_01 = GameObject.Find("BGM").gameObject.transform.GetComponent<AudioSource>();

            Color colFrom = new Color(0, 0, 0, 0);
            Color colTo = new Color(0, 0, 0, 1);
            // Fades to black and back over about a second while the spawned objects are removed
            // under it.
            MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 0.5f, 0);
            MonoSingleton<Directors>.instance.ScreenColorTo(colTo, colFrom, 0.5f, 0.5f);

            Destroy(_itemlevelupbg_01.transform.Find("_gacha_eff_01").gameObject);

            yield return new WaitForSeconds(0.5f);

            bgm_01.volume = 0.5f;
            Destroy(_itemlevelupbg_01);

            // Uses the stored item level rather than the animated one, and is skipped during the
            // tutorial direction.
            if (!MonoSingleton<TutorialHandler>.instance.isOpenDirection &&
                _target.level >= TableCreatureItem.GetItemMaxLevel(_target.tableIndex))
            {
                IsMaxLevelToBackView();
            }
            yield return new WaitForSeconds(0.5f);

            // Clears the tutorial flag once its presentation has played.
            if (MonoSingleton<TutorialHandler>.instance.isOpenDirection)
            {
                //강화 연출에 대한 정보는 갱신
                MonoSingleton<TutorialHandler>.instance.isOpenDirection = false;
            }

            // Back-key handling is restored before the base close runs.
            ContentsViewBase._backController.isNotBackKey = false;

            base.ClosePopup();

            // Forces a collection after the spawned prefab and effects have been destroyed.
            GC.Collect();
        }

        void IsMaxLevelToBackView()
        {
            // Drops the last entry in the open view list and reopens the new last one. The list
            // needs at least two entries here, or the index goes out of range.
            ContentsViewBase.openViewList.RemoveAt(ContentsViewBase.openViewList.Count - 1); // 강화 보이는거 삭제

            ContentsViewBase.openViewList[ContentsViewBase.openViewList.Count - 1].OpenView();

            // Reopens the item popup for the same item; the second argument comes from this
            // max-level path.
            ItemPopup itemPopup = (ItemPopup)PopupBase.GetPopup(PopupUINo.ItemPopup);
            itemPopup.OpenPopup(_target, true);
        }
    }
}
