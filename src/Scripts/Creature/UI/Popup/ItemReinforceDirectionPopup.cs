/*
 * Plays the full-screen item reinforcement animation and then shows whether the upgrade succeeded
 * or failed. OpenDirection stores the items, outcome and bonus, then starts the RunAni coroutine.
 * RunAni spawns the effect prefab, waits through fixed delays, fills in the plus-level digits and
 * result text, and finally calls ClosePopup. ClosePopup, reached from the Done button or from the
 * end of RunAni, stops RunAni and runs ResultGambleDirection. That coroutine fades out, destroys
 * the prefab, restores the BGM and back key, and may return to an earlier view when the item is at
 * its tier cap.
 */
using UnityEngine;
using System.Collections;

namespace Creatures
{
    public class ItemReinforceDirectionPopup : PopupBase
    {
        #region : Variables of Views

        /// <summary>
        /// Part indices passed to GetPart; Direction is the parent the effect prefab is added
        /// under.
        /// </summary>
        public enum ChildParts
        {
            Direction = 3,
            Done = 4,
        }

        #endregion

        #region : variables

        private GameObject _directionParent;
        private UIButton _done;

        private int _baseHp;
        private int _baseAttack;
        private int _baseDefense;
        private ItemData _baseItemData;
        private int _sacrificeRarity;
        private ItemData _sacrificeItemData;

        private int _rewardHp;
        private int _rewardAttack;
        private int _rewardDefense;
        private ItemData _rewardItemData;

        private bool _isReinforceSuccess;

        #endregion

        #region : Public Variables

        public GameObject _reinforceBg;
        public AudioClip _reinforce_start_01;
        public AudioClip _reinforce_result_01;
        public AudioClip _reinforce_result_02;

        #endregion

        /// <summary>
        /// Bonus shown on failure, stored as the caller's value divided by 100 in integer
        /// arithmetic.
        /// </summary>
        private int _bonusPercent = 0;

        #region Initialize, Open, Close

        public override void OnInitialize()
        {
            GetComponent<BoxCollider>().enabled = true;

            _directionParent = GetPart<GameObject>(ChildParts.Direction);
            _done = GetPart<UIButton>(ChildParts.Done);

            _done.onClick.Clear();
            EventDelegate.Add(_done.onClick, ClosePopup);
        }

        /// <summary>
        /// Escape closes the last popup only on the editors and Android, and only while the Done
        /// button is visible and the gamble-direction tutorial is not open.
        /// </summary>
        void Update()
        {
            if (MonoSingleton<TutorialHandler>.instance.isOpenGambleDirection == true)
                return;

            if (_done.gameObject.activeSelf == false)
                return;

            if ((Application.platform == RuntimePlatform.WindowsEditor) ||
                  (Application.platform == RuntimePlatform.OSXEditor) ||
                    (Application.platform == RuntimePlatform.Android))
            {
                if (Input.GetKeyUp(KeyCode.Escape))
                    PopupBase.CloseLastPopup();
            }
        }

        /// <summary>
        /// Entry point; the popup opens non-independently and the global back key is blocked until
        /// ResultGambleDirection clears it.
        /// </summary>
        public void OpenDirection(ItemData baseItemData, ItemData sacrificeItemData, ItemData rewardItemData, bool isReinforceSuccess, int bonusPercent)
        {
            OpenPopup(false);
            ContentsViewBase._backController.isNotBackKey = true;
            _done.gameObject.SetActive(true);

            _isReinforceSuccess = isReinforceSuccess;

            _baseItemData = baseItemData;
            _sacrificeRarity = TableCreatureItem.GetItemRarity(sacrificeItemData.tableIndex);
            _sacrificeItemData = sacrificeItemData;

            _rewardItemData = rewardItemData;

            // Integer division, e.g. 1550 becomes 15 and 99 becomes 0.
            _bonusPercent = bonusPercent / 100;

            // During a tutorial the Done button starts hidden; RunAni re-enables it unless the
            // tutorial's direction flag is set.
            if (MonoSingleton<TutorialHandler>.instance.isRunTutorial == true)
                _done.gameObject.SetActive(false);

            // Started by name so that ClosePopup's StopCoroutine("RunAni") can cancel it when Done
            // is pressed early.
            StartCoroutine("RunAni");
        }

        /// <summary>
        /// Fixed timeline: 1 s intro, start sound, 4.5 s effect, white flash with a 0.6 s wait,
        /// result, then 5 s (success) or 5.5 s (failure) before closing.
        /// </summary>
        IEnumerator RunAni()
        {
            //화면 전환
            Color colFrom_01 = new Color(0f, 0f, 0f, 1f);
            // Fades from opaque black to transparent over the new screen.
            Color colTo_01 = new Color(0f, 0f, 0f, 0f);
            MonoSingleton<Directors>.instance.ScreenColorTo(colFrom_01, colTo_01, 0.5f, 0.0f);

            AudioSource bgm_01 = GameObject.Find("BGM").gameObject.transform.GetComponent<AudioSource>();
            // BGM is muted for the whole animation and set back to 0.5 in ResultGambleDirection.
            bgm_01.volume = 0;

            AudioSource p_audio = transform.GetComponent<AudioSource>();
            // The spawned prefab must remain the first child of _directionParent, because
            // ResultGambleDirection finds it again with GetChild(0).
            GameObject reinforceBg_01 = NGUITools.AddChild(_directionParent, _reinforceBg);
            reinforceBg_01.name = "reinforceBg_001";

            #region 게임 오브젝트
            GameObject reinobj = reinforceBg_01.transform.FindChild("Reinforce_Obj").gameObject;
            GameObject reinui = reinforceBg_01.transform.FindChild("Reinforce_Ui").gameObject;

            //애니메이션 오브젝트
            GameObject illust_01 = reinobj.transform.GetChild(0).gameObject;
            GameObject illust_02 = reinobj.transform.GetChild(1).gameObject;
            // Child order in the prefab is fixed: 0 and 1 are the two illustrations, 2 is the
            // stone.
            GameObject stone_01 = reinobj.transform.GetChild(2).gameObject;

            //완료
            GameObject complete_text = reinui.transform.GetChild(0).gameObject;
            // Reinforce_Ui children: 0 result text, 1 success info, 2 failure info, 3 the
            // plus-level digit group.
            UILabel complete_text_01 = reinui.transform.GetChild(0).transform.GetComponent<UILabel>();
            UILabel complete_text_02 = complete_text.transform.GetChild(0).transform.GetComponent<UILabel>();
            GameObject successinfo_01 = reinui.transform.GetChild(1).gameObject;
            UILabel c_name = successinfo_01.transform.GetChild(1).transform.GetComponent<UILabel>();
            string item_name = Util.GameContents.GetItemGradeColorName(_rewardItemData.tableIndex);

            //실패
            GameObject failedinfo_01 = reinui.transform.GetChild(2).gameObject;

            //강화 카운트
            GameObject reincount = reinui.transform.GetChild(3).gameObject;
            // The digit group holds the plus sign and then the tens and units digits, each with a
            // fg and bg sprite.
            UIGrid grid = reinui.transform.GetChild(3).transform.GetComponent<UIGrid>();
            UISprite plus = reincount.transform.GetChild(0).transform.GetComponent<UISprite>();
            UISprite plus_fg = plus.transform.GetChild(0).transform.GetComponent<UISprite>();
            UISprite plus_bg = plus.transform.GetChild(1).transform.GetComponent<UISprite>();
            UISprite lcount_01 = reincount.transform.GetChild(1).transform.GetComponent<UISprite>();
            UISprite lcount_02 = reincount.transform.GetChild(2).transform.GetComponent<UISprite>();
            UISprite lcount_01_fg = lcount_01.transform.GetChild(0).transform.GetComponent<UISprite>();
            UISprite lcount_01_bg = lcount_01.transform.GetChild(1).transform.GetComponent<UISprite>();
            UISprite lcount_02_fg = lcount_02.transform.GetChild(0).transform.GetComponent<UISprite>();
            UISprite lcount_02_bg = lcount_02.transform.GetChild(1).transform.GetComponent<UISprite>();
            #endregion

            #region 기본 세팅
            //기초 이미지
            Util.ATLAS.ChangeAtlasWithSprite(illust_01.transform.GetComponent<UISprite>(), TableCreatureItem.GetItemIllustAtlasName(_baseItemData.tableIndex), TableCreatureItem.GetIllustName(_baseItemData.tableIndex));
            // The first illustration shows the base item and the second shows the sacrificed item.
            Util.ATLAS.ChangeAtlasWithSprite(illust_02.transform.GetComponent<UISprite>(), TableCreatureItem.GetItemIllustAtlasName(_sacrificeItemData.tableIndex), TableCreatureItem.GetIllustName(_sacrificeItemData.tableIndex));

            //기본 돌 설정 부분.
            stone_01.transform.GetComponent<UISprite>().spriteName = TableCreatureItem.GetItemDropImgName(_sacrificeItemData.tableIndex);

            //에니 실행
            reinforceBg_01.transform.GetComponent<Animator>().Play("ani_Reinforce_Bg_02");

            yield return new WaitForSeconds(1.0f);

            // The start sound plays only after the 1 s intro delay.
            Util.SOUND.PlaySound(p_audio, _reinforce_start_01, true);

            if (MonoSingleton<TutorialHandler>.instance.isOpenDirection == false)
                _done.gameObject.SetActive(true);

            GameObject rein_eff = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_powerup_01.prefab", reinui.transform);
            rein_eff.transform.position = new UnityEngine.Vector3(0f, 120f, 0f);

            yield return new WaitForSeconds(4.5f);
            #endregion

            //화면 전환
            Color colFrom_02 = new Color(1f, 1f, 1f, 0f);
            Color colTo_02 = new Color(1f, 1f, 1f, 1f);
            // Two opposite fades with different last arguments (0.0f, then 0.6f) give a white
            // flash, which hides the switch to the result animation.
            MonoSingleton<Directors>.instance.ScreenColorTo(colFrom_02, colTo_02, 0.5f, 0.0f);
            MonoSingleton<Directors>.instance.ScreenColorTo(colTo_02, colFrom_02, 0.5f, 0.6f);
            yield return new WaitForSeconds(0.6f);

            #region 결과
            if (_isReinforceSuccess == true)
            {
                //성공시 에니
                reinforceBg_01.transform.GetComponent<Animator>().Play("ani_Reinforce_Bg_success");
                complete_text.SetActive(true);
                successinfo_01.SetActive(true);
                reincount.SetActive(true);

                // e.g. plusLevel 13 gives tens 1 and units 3; plusLevel 7 gives units 7 and leaves
                // tens at 0.
                int lcount_ten = 0;
                int lcount = _rewardItemData.plusLevel % 10;
                if (_rewardItemData.plusLevel >= 10)
                    lcount_ten = _rewardItemData.plusLevel / 10;
                else //하나만 남는다.
                {
                    // With one digit the whole tens slot is hidden, and the units digit and plus
                    // sign have their x halved to pull them toward the centre.
                    lcount_01.gameObject.SetActive(false);
                    lcount_01_fg.gameObject.SetActive(false);
                    lcount_01_bg.gameObject.SetActive(false);
                    //위치 설정
                    Vector3 my_pos = lcount_02.gameObject.transform.localPosition;
                    my_pos.x = my_pos.x / 2;
                    lcount_02.gameObject.transform.localPosition = my_pos;
                    Vector3 my_pos02 = plus.gameObject.transform.localPosition;
                    my_pos02.x = my_pos02.x / 2;
                    plus.gameObject.transform.localPosition = my_pos02;
                }

                // Sprite names are built from the digit, e.g. 3 gives "img_reinforce_03" and
                // "img_reinforce_03_giow".
                lcount_01_fg.spriteName = "img_reinforce_0" + lcount_ten;
                lcount_01_bg.spriteName = "img_reinforce_0" + lcount_ten + "_giow";
                lcount_02_fg.spriteName = "img_reinforce_0" + lcount;
                lcount_02_bg.spriteName = "img_reinforce_0" + lcount + "_giow";
                plus_fg.spriteName = "img_reinforce_plus";
                plus_bg.spriteName = "img_reinforce_plus_glow";

                complete_text_01.text = Localization.Get("UpGradeSuccess");
                complete_text_02.text = Localization.Get("UpGradeSuccess");
                c_name.text = item_name;

                Util.SOUND.PlaySound(p_audio, _reinforce_result_01, true);
                yield return new WaitForSeconds(5.0f);
            }
            else
            {
                //실패시 에니
                reinforceBg_01.transform.GetComponent<Animator>().Play("ani_Reinforce_Bg_failed");
                failedinfo_01.SetActive(true);
                reincount.SetActive(true);
                complete_text.SetActive(true);

                //강화 수치 복원.
                int new_reinforceLevel = _rewardItemData.plusLevel + 1;
                int lcount_ten = 0;
                int lcount = new_reinforceLevel % 10;

                if (new_reinforceLevel >= 10)
                    lcount_ten = new_reinforceLevel / 10;
                else //하나만 남는다.
                {
                    // Only the tens sprites are hidden here; the grid is set to keep inactive
                    // children and repositioned, unlike the manual offsets used on success.
                    lcount_01_fg.gameObject.SetActive(false);
                    lcount_01_bg.gameObject.SetActive(false);
                    grid.hideInactive = false;  //숨겨진거 체크 하지 않기..
                    grid.enabled = true;        //ui리프레쉬..
                    grid.Reposition();
                }

                lcount_01_fg.spriteName = "img_reinforce_0" + lcount_ten + "_destroy_01";
                lcount_01_bg.spriteName = "img_reinforce_0" + lcount_ten + "_destroy_02";
                lcount_02_fg.spriteName = "img_reinforce_0" + lcount + "_destroy_01";
                lcount_02_bg.spriteName = "img_reinforce_0" + lcount + "_destroy_02";
                plus_fg.spriteName = "img_reinforce_plus_destroy";
                plus_bg.spriteName = "img_reinforce_plus_destroy";

                complete_text_01.text = Localization.Get("UpGradeFailed");
                complete_text_02.text = Localization.Get("UpGradeFailed");

                UILabel complete_text_03 = failedinfo_01.transform.GetChild(3).transform.GetComponent<UILabel>();
                //강화 보너스 치 비율
                complete_text_03.text = "+" + _bonusPercent + "%";
                Util.SOUND.PlaySound(p_audio, _reinforce_result_02, true);

                yield return new WaitForSeconds(5.5f);
            }
            #endregion

            // Routes through the same path as the Done button, so the result cleanup runs in
            // either case.
            ClosePopup();
        }

        /// <summary>
        /// Stops the timeline wherever it is and hands over to the closing coroutine.
        /// </summary>
        public override void ClosePopup()
        {
            StopCoroutine("RunAni");

            StartCoroutine("ResultGambleDirection");
        }

        IEnumerator ResultGambleDirection()
        {
            //화면 전환
            _done.gameObject.SetActive(false);

            AudioSource bgm_01 = GameObject.Find("BGM").gameObject.transform.GetComponent<AudioSource>();
            GameObject reinforceBg_01 = _directionParent.transform.GetChild(0).gameObject;
            GameObject illust = reinforceBg_01.transform.Find("Reinforce_Obj").gameObject.transform.GetChild(0).gameObject;

            Color colFrom = new Color(0f, 0f, 0f, 0f);
            Color colTo = new Color(0f, 0f, 0f, 1f);
            MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 0.5f, 0.0f);

            // Fades to black and back so the prefab can be destroyed while the screen is dark.
            MonoSingleton<Directors>.instance.ScreenColorTo(colTo, colFrom, 0.5f, 0.5f);

            yield return new WaitForSeconds(0.5f);

            bgm_01.volume = 0.5f;
            Destroy(reinforceBg_01);

            // When the reward has reached the maximum tier for its rarity it cannot be reinforced
            // again, so the player is taken back a view and shown the item.
            if (_rewardItemData.plusLevel >= TableCreatureItemUpgrade.GetMaxUpgradeItemTier(TableCreatureItem.GetItemRarity(_rewardItemData.tableIndex)))
            {
                IsMaxLevelToBackView();
            }

            ContentsViewBase._tabView.MenuIconRefresh();
            
			// The extra 0.5 s lets the fade finish before the forced collection and the base
			// close.
			yield return new WaitForSeconds(0.5f);
            System.GC.Collect();
            Util.LOG.DebugInGame("System.GC.Collect()");
            if (MonoSingleton<TutorialHandler>.instance.isOpenDirection == true)
                MonoSingleton<TutorialHandler>.instance.isOpenDirection = false;

            // Reverses the block set in OpenDirection.
            ContentsViewBase._backController.isNotBackKey = false;

            base.ClosePopup();
        }
        /// <summary>
        /// Pops the top entry of openViewList and reopens the view beneath it, so the list needs at
        /// least two entries, then opens ItemPopup on the reward item.
        /// </summary>
        private void IsMaxLevelToBackView()
        {
            ContentsViewBase.openViewList.RemoveAt(ContentsViewBase.openViewList.Count - 1);
            ContentsViewBase.openViewList[ContentsViewBase.openViewList.Count - 1].OpenView();

            ItemPopup itemPopup = (ItemPopup)PopupBase.GetPopup(PopupUINo.ItemPopup);
            itemPopup.OpenPopup(_rewardItemData, true);
        }
        #endregion
    }

}
