/*
 * Plays an item evolution sequence: the old item's illustration is swapped for the new one, the
 * new item's rarity star is shown with a matching sound, and the screen then fades out into the
 * inventory view for the item's type. OpenDirection stores the origin table index and the target
 * item, hides the Done button and starts RunAni by name. RunAni spawns the background from
 * _itemevolutionBg under the Direction part and names it so ResultGambleDirection can find and
 * destroy it. RunAni starts ResultGambleDirection when it ends, and ClosePopup stops RunAni and
 * then starts ResultGambleDirection. OnInitialize has to run before Update or OpenDirection,
 * because both use the cached _done button.
 */
namespace Creatures
{
    using System.Collections;
    using UnityEngine;

    public class ItemEvolutionDirectionPopup : PopupBase
    {
        /// <summary>
        /// The values are the part indices passed to GetPart. Direction is the parent for the
        /// spawned background and Done is the close button.
        /// </summary>
        public enum ChildParts
        {
            Direction = 3,
            Done = 4,
        }

        private GameObject _directionParent;
        private UIButton _done;
        private ItemData _target;
        /// <summary>
        /// Stays -1 until OpenDirection sets it. It is the table index of the item before evolution
        /// and is used only to look up the first illustration.
        /// </summary>
        private int _originNo = -1;

        public GameObject _itemevolutionBg;

        /// <summary>
        /// The summon clip plays when the door effect appears. Result clip 01 plays for rarity 1
        /// and 2, clip 02 for rarity 3 and 4, and clip 03 for rarity 5 to 8.
        /// </summary>
        public AudioClip _gacha_summon;
        public AudioClip _gacha_result_01;
        public AudioClip _gacha_result_02;
        public AudioClip _gacha_result_03;

        public override void OnInitialize()
        {
            transform.GetComponent<BoxCollider>().enabled = true;

            _directionParent = GetPart<GameObject>(ChildParts.Direction);
            _done = GetPart<UIButton>(ChildParts.Done);

            // Clearing the list first means ClosePopup is registered only once if OnInitialize
            // runs again, so one click starts one result sequence.
            _done.onClick.Clear();
            EventDelegate.Add(_done.onClick, ClosePopup);
        }

        void Update()
        {
            if (MonoSingleton<TutorialHandler>.instance.isOpenGambleDirection)
                return;

            // Escape is ignored while Done is hidden, so the back key works only from the point
            // where the button itself can be clicked.
            if (!_done.gameObject.activeSelf)
                return;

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

        public void OpenDirection(int origin, ItemData next)
        {
            base.OpenPopup(false);
            // The shared back controller is blocked for the whole sequence. ResultGambleDirection
            // sets it back to false just before closing.
            ContentsViewBase._backController.isNotBackKey = true;

            _originNo = origin;
            _target = next;

            _done.gameObject.SetActive(false);

            // The coroutine is started by name so that ClosePopup can stop it with
            // StopCoroutine("RunAni").
            StartCoroutine("RunAni");
        }

        private IEnumerator RunAni()
        {
            Color colFrom = new Color(1f, 1f, 1f, 1f);
            Color colTo = new Color(1f, 1f, 1f, 0f);
            // The screen starts as opaque white and becomes transparent as the effect begins.
            MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 1f, 0f);

            AudioSource bgm_01 = GameObject.Find("BGM").gameObject.transform.GetComponent<AudioSource>();
            // Background music is muted for the sequence. ResultGambleDirection raises it to 0.5
            // again.
            bgm_01.volume = 0f;

            AudioSource p_audio = gameObject.transform.GetComponent<AudioSource>();

            string curIllustAtlasName = TableCreatureItem.GetItemIllustAtlasName(_originNo);
            string curIllustName = TableCreatureItem.GetIllustName(_originNo);

            string nextIllustAtlasName = TableCreatureItem.GetItemIllustAtlasName(_target.tableIndex);
            string nextIllustName = TableCreatureItem.GetIllustName(_target.tableIndex);

            GameObject itemevolutionbg_01 = NGUITools.AddChild(_directionParent, _itemevolutionBg);
            // Depends on the prefab's child order: child 2 holds the Animator and the
            // illustrations, and child 1 is the lower effect.
            GameObject itemevolutionani = itemevolutionbg_01.transform.GetChild(2).gameObject;

            int rarity = TableCreatureItem.GetItemRarity(_target.tableIndex);

            itemevolutionani.transform.GetComponent<Animator>().Play("ani_Evolution_Bg_01");
            // ResultGambleDirection finds the background by this exact name, so changing it leaves
            // the background undestroyed.
            itemevolutionbg_01.name = "itemevolutionbg_001";

            // Under Creature_Obj, child 1 shows the item before evolution and child 0 shows the
            // evolved item. The two are swapped at the peak of the white flash.
            GameObject illust_01 = itemevolutionani.transform.Find("Creature_Obj").gameObject.transform.GetChild(1).gameObject;
            GameObject illust_02 = itemevolutionani.transform.Find("Creature_Obj").gameObject.transform.GetChild(0).gameObject;

            Util.ATLAS.ChangeAtlasWithSprite(illust_01.transform.GetComponent<UISprite>(), curIllustAtlasName, curIllustName);
            Util.ATLAS.ChangeAtlasWithSprite(illust_02.transform.GetComponent<UISprite>(), nextIllustAtlasName, nextIllustName);

            // Children 0 to 7 of illust_02 are the stars for rarity 1 to 8. Children 8 and 9 are
            // the name and restriction-type labels, which are switched on only after the star.
            UILabel c_name = illust_02.transform.GetChild(8).gameObject.transform.GetComponent<UILabel>();
            UILabel ctype_name = illust_02.transform.GetChild(9).gameObject.transform.GetComponent<UILabel>();

            string creature_name = Util.GameContents.GetItemGradeColorName(_target.tableIndex);
            string creature_type_name = TableCreatureItem.GetItemRestrictType(_target.tableIndex).ToString();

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

            yield return new WaitForSeconds(1f);

            GameObject _acc_door = ResourceLoader.CreatePrefab("EffectCombat/", "eff_creature_gotcha_01.prefab", itemevolutionbg_01.transform);
            _acc_door.name = "_gacha_eff_01";
            _acc_door.transform.localPosition = new Vector3(0, -90, 0);

            Util.SOUND.PlaySound(p_audio, _gacha_summon, true);

            // Done appears about one second in, unless a tutorial direction is open. In that case
            // only the end of RunAni leads to the result.
            if (!MonoSingleton<TutorialHandler>.instance.isOpenDirection)
                _done.gameObject.SetActive(true);

            yield return new WaitForSeconds(2.4f);

            MonoSingleton<Directors>.instance.ScreenColorTo(colTo, colFrom, 0.5f, 0f);
            // White flash. The screen fades to white over 0.5 s and a second fade back to
            // transparent is set with 0.5 as its last argument. After the following 0.5 s wait the
            // illustrations are swapped.
            MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 0.5f, 0.5f);

            yield return new WaitForSeconds(0.5f);

            illust_01.SetActive(false);
            illust_02.SetActive(true);

            yield return new WaitForSeconds(0.5f);

            GameObject effLower = itemevolutionbg_01.transform.GetChild(1).gameObject;

            Util.GameContents.GetOneStarImgName(illust_02.transform.GetChild(rarity - 1));

            // Example: rarity 4 turns on star_04 and plays _gacha_result_02. A rarity outside 1 to
            // 8 shows no star and plays no result sound.
            if (rarity == 1) { star_01.SetActive(true); Util.SOUND.PlaySound(p_audio, _gacha_result_01, true); }
            if (rarity == 2) { star_02.SetActive(true); Util.SOUND.PlaySound(p_audio, _gacha_result_01, true); }

            if (rarity == 3) { star_03.SetActive(true); Util.SOUND.PlaySound(p_audio, _gacha_result_02, true); }
            if (rarity == 4) { star_04.SetActive(true); Util.SOUND.PlaySound(p_audio, _gacha_result_02, true); }

            if (rarity == 5) { star_05.SetActive(true); Util.SOUND.PlaySound(p_audio, _gacha_result_03, true); }
            if (rarity == 6) { star_06.SetActive(true); Util.SOUND.PlaySound(p_audio, _gacha_result_03, true); }
            if (rarity == 7) { star_07.SetActive(true); Util.SOUND.PlaySound(p_audio, _gacha_result_03, true); }
            if (rarity == 8) { star_08.SetActive(true); Util.SOUND.PlaySound(p_audio, _gacha_result_03, true); }

            illust_02.transform.GetChild(8).gameObject.SetActive(true);
            illust_02.transform.GetChild(9).gameObject.SetActive(true);

            yield return new WaitForSeconds(3f);

            // After three seconds on the result, the sequence continues on its own.
            StartCoroutine("ResultGambleDirection");
        }

        public override void ClosePopup()
        {
            // RunAni is stopped first so that it cannot later start a second
            // ResultGambleDirection.
            StopCoroutine("RunAni");
            StartCoroutine("ResultGambleDirection");
        }

        private IEnumerator ResultGambleDirection()
        {
            // Hiding Done makes Update ignore Escape and prevents a second click during the fade.
            _done.gameObject.SetActive(false);

            GameObject _directionParent = GetPart<GameObject>(ChildParts.Direction);

            AudioSource bgm_01 = GameObject.Find("BGM").gameObject.transform.GetComponent<AudioSource>();

            GameObject itemevolutionbg_01 = _directionParent.transform.Find("itemevolutionbg_001").gameObject;

            Color colFrom = new Color(0f, 0f, 0f, 0f);
            Color colTo = new Color(0f, 0f, 0f, 1f);

            // Black fade in and out. The background is destroyed 0.5 s in, while the screen is
            // covered.
            MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 0.5f, 0f);
            MonoSingleton<Directors>.instance.ScreenColorTo(colTo, colFrom, 0.5f, 0.5f);

            yield return new WaitForSeconds(0.5f);

            bgm_01.volume = 0.5f;

            Destroy(itemevolutionbg_01);

            yield return new WaitForSeconds(0.5f);

            // Only these four item types open an inventory view. Any other type opens no view.
            if (_target != null)
            {
                switch (_target.type)
                {
                    case CreatureItemType.Weapon:
                        ContentsViewBase.GetView(ViewNo.WeaponInventory).OpenView();
                        break;

                    case CreatureItemType.Protection:
                        ContentsViewBase.GetView(ViewNo.ProtectionInventory).OpenView();
                        break;

                    case CreatureItemType.Accessory:
                        ContentsViewBase.GetView(ViewNo.AccessoryInventory).OpenView();
                        break;

                    case CreatureItemType.Rune:
                        ContentsViewBase.GetView(ViewNo.RuneInventory).OpenView();
                        break;
                }
            }

            // Outside a tutorial, the item popup opens on the evolved item and the last selected
            // creature is restored from its previous value. In a tutorial, only the flag is
            // cleared.
            if (!MonoSingleton<TutorialHandler>.instance.isOpenDirection)
            {
                ItemPopup popup = (ItemPopup)PopupBase.GetPopup(PopupUINo.ItemPopup);
                popup.OpenPopup(_target, true);

                GSingleton<StorageUser>.instance.lastSelectCreatureNo = GSingleton<StorageUser>.instance.prevLastSelectCreatureNo;
            }
            else
            {
                MonoSingleton<TutorialHandler>.instance.isOpenDirection = false;
            }

            // Releases the back-key block set in OpenDirection, before the base class closes the
            // popup.
            ContentsViewBase._backController.isNotBackKey = false;
            base.ClosePopup();
        }
    }
}
