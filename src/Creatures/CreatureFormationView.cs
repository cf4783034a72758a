/*
 * Runs a 3D formation scene. Awake builds an animated portrait and a hidden talk box under each
 * slot anchor of a turntable object, and SetCreatureFormationView fills them from a FormationDeck
 * and loads background and effect prefabs chosen from the clock and date. While
 * SetActiveFormationDeck has it enabled, Update turns the turntable by mouse drag and snaps it in
 * 90-degree steps with iTween, locking input until OnCompleteRotation. OnChangeLayer then orders
 * the avatars by distance to the main camera, assigns sorting layers, and shows the stats and
 * speech of the nearest one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures
{
    public class CreatureFormationView : MonoBehaviour
    {
        /// <summary>
        /// Keys into the child map from UI.GetUIChildList; Awake looks each one up directly, so
        /// every key must exist.
        /// </summary>
        private enum Parts
        {
            MainCamera = 1,
            RotateObject = 2,
            CreatureInfo,
            Effect,
            TalkboxViewCamera,
            Avatar_Collider,
        }

        /// <summary>
        /// Keys for the stat widgets under the creature info object.
        /// </summary>
        private enum CreatureInfoParts
        {
            Level = 1,
            Rarity,
            Name,
            SkillLevel,
            Hp,
            Attack,
            Defense,
            LevelAndName,
        }

        /// <summary>
        /// Guards Awake so the prefabs are built only once.
        /// </summary>
        private bool _initialize = false;
        /// <summary>
        /// Set by SetActiveFormationDeck; Update ignores input while false.
        /// </summary>
        private bool _isActive = false;
        private Dictionary<int, GameObject> _dicParts;
        private FormationDeck _formationDeck;

        /// <summary>
        /// Anchors, avatars and talk boxes are filled in the same loop order in Awake, so index i
        /// in each list belongs to the same slot; OnChangeLayer relies on this when it swaps
        /// avatars and talk boxes together.
        /// </summary>
        private List<UnityEngine.Transform> _avatarParentList = new List<UnityEngine.Transform>();
        private List<AnimationPortrait> _avatarList = new List<AnimationPortrait>();
        private List<TalkBox> _talkBoxList = new List<TalkBox>();

        /// <summary>
        /// True from the release of a drag until iTween calls OnCompleteRotation; blocks new drags
        /// meanwhile.
        /// </summary>
        private bool _isRotationAni;
        private Camera _mainCamera;
        private Animator _mainAnimator;
        private GameObject _rotateObject;
        private GameObject _creatureInfoParent;
        private GameObject _effectObject;
        /// <summary>
        /// _prePosX is the x where the press started and _preDragX the x at the last applied
        /// rotation step; their difference at release is the total drag in pixels.
        /// </summary>
        private float _preDragX;
        private float _prePosX;
        /// <summary>
        /// Target turntable angle in degrees, wrapped back into 0 to 360 after each step.
        /// </summary>
        private float _currentAngle;

        private UILabel _level;
        private UISprite _rarity;
        private UILabel _name;
        private UILabel _skillLevel;
        private UILabel _hp;
        private UILabel _attack;
        private UILabel _defence;
        private UILabel _levelAndName;

        private GameObject _mainBackGround;
        private GameObject _mainEffect;
        private string _speechText;
        private TalkBox _selectionTalkBox;

        private GameObject _avatarCollider;
        private GameObject _talkboxViewCamera;
        /// <summary>
        /// Time band of the loaded background; -1 means none, so the first call always loads one.
        /// </summary>
        private int _timeType = -1;
        /// <summary>
        /// Results of lookups in this table are fed back in as indices, so every entry must stay
        /// within 0 to 9.
        /// </summary>
        private int[] _effectCode = new int[] { 9, 6, 3, 5, 7, 0, 1, 8, 4, 2 }; // index ; 날짜 , array index 0 : 0일, 1 : 1일

        /// <summary>
        /// Appearance line of the front creature, set by OnChangeLayer; empty when the front slot
        /// is empty.
        /// </summary>
        public string speechText { get { return _speechText; } }
        public TalkBox selectionTalkBox { get { return _selectionTalkBox; } }

        public void Awake()
        {
            // Repeated calls return here without building anything again.
            if (_initialize == true)
            {
                return;
            }

            // 기본 UI 설정
            _dicParts = UI.GetUIChildList<GameObject>(gameObject);

            _mainCamera = _dicParts[(int)Parts.MainCamera].GetComponent<Camera>();
            _rotateObject = _dicParts[(int)Parts.RotateObject];
            Dictionary<int, GameObject> avatarParentParts = UI.GetUIChildList<GameObject>(_rotateObject);
            // Collects anchors keyed 1 to Formation.Max under the turntable, skipping missing
            // keys, so the list can be shorter than Formation.Max.
            for (int i = 0; i < (int)Formation.Max; i++)
            {
                if( avatarParentParts.ContainsKey(i + 1))
                {
                    _avatarParentList.Add(avatarParentParts[i + 1].GetComponent<Transform>());
                }
            }

            // 아바타 설정(초기화)
            for (Formation i = Formation.Leader; i < (Formation)_avatarParentList.Count; i++)
            {
                AnimationPortrait animPortrait = ResourceLoader.CreatePrefab("UI/", "AnimationPortrait", _avatarParentList[(int)i]).GetComponent<AnimationPortrait>();
                _avatarList.Add(animPortrait);
                animPortrait.portraitFormation = i;

                var talkBoxParentTrs = animPortrait.transform.FindChild("06_TalkBox");
                CreateTalkbox(talkBoxParentTrs);
            }
            // The first slot's talk box is the default until OnChangeLayer picks the front one.
            _selectionTalkBox = _talkBoxList[0];
            _talkboxViewCamera = _dicParts[(int)Parts.TalkboxViewCamera];
            _avatarCollider = _dicParts[(int)Parts.Avatar_Collider];
            _creatureInfoParent = _dicParts[(int)Parts.CreatureInfo];
            Dictionary<int, GameObject> creatureParts = UI.GetUIChildList<GameObject>(_creatureInfoParent);
            _effectObject = _dicParts[(int)Parts.Effect];
            _level = creatureParts[(int)CreatureInfoParts.Level].GetComponent<UILabel>();
            _rarity = creatureParts[(int)CreatureInfoParts.Rarity].GetComponent<UISprite>();
            _name = creatureParts[(int)CreatureInfoParts.Name].GetComponent<UILabel>();
            _skillLevel = creatureParts[(int)CreatureInfoParts.SkillLevel].GetComponent<UILabel>();
            _hp = creatureParts[(int)CreatureInfoParts.Hp].GetComponent<UILabel>();
            _attack = creatureParts[(int)CreatureInfoParts.Attack].GetComponent<UILabel>();
            _defence = creatureParts[(int)CreatureInfoParts.Defense].GetComponent<UILabel>();
            _levelAndName = creatureParts[(int)CreatureInfoParts.LevelAndName].GetComponent<UILabel>();

            _initialize = true;
        }

        /// <summary>
        /// Creates a talk box under the given parent, records it in _talkBoxList in call order and
        /// hides it.
        /// </summary>
        public void CreateTalkbox(Transform parent)
        {
            var talkBoxObject = ResourceLoader.CreatePrefab("SystemPrefab", "TalkBox_MainUI", parent);
            TalkBox talkBox = talkBoxObject.GetComponent<TalkBox>();
            talkBoxObject.transform.parent = parent;
            _talkBoxList.Add(talkBox);
            talkBox.HideTalkBox();
        }

        public void SetCreatureFormationView(FormationDeck deck)
        {
            // A null deck leaves the scene unchanged.
            if(deck == null)
            {
                return;
            }

            // The turntable returns to its starting angle so the slot order on screen matches the
            // deck again.
            _currentAngle = 0f;
            _rotateObject.transform.eulerAngles = Vector3.zero;

            _formationDeck = deck;
            // Each slot's avatar is shown at 2.5x scale with its arrow hidden; an empty slot
            // passes null creature data.
            for (Formation i = Formation.Leader; i < Formation.Max; i++)
            {
                CreatureData creatureData = deck.GetCreatureData(i);
                _avatarList[(int)i].SetPortrait(creatureData);
                _avatarList[(int)i].SetCreaturePrefabScale(new Vector3(2.5f, 2.5f, 2.5f));
                _avatarList[(int)i].ActivateArrow(false);
            }

            string bgPrefabName = TableInitData.GetMainBGPrefabName(1);
            // The hour picks a time band and matching background suffix: 8 to 15 gives 0 and 01,
            // 16 to 18 gives 1 and 02, anything else 2 and 03. Example: 17:30 gives band 1.
            int hour = System.DateTime.Now.Hour;
            int timeType = -1;
            if(8 <= hour && 16 > hour)
            {
                timeType = 0;
                bgPrefabName = Util.Text.StringFormat(bgPrefabName, "01");
            }
            else if (16 <= hour && 19 > hour)
            {
                timeType = 1;
                bgPrefabName = Util.Text.StringFormat(bgPrefabName, "02");
            }
            else
            {
                timeType = 2;
                bgPrefabName = Util.Text.StringFormat(bgPrefabName, "03");
            }

            // The background is rebuilt only when the band changed since the last load; the old
            // one is destroyed first and the animator is re-read from the new prefab.
            if(timeType != _timeType)
            {
                _timeType = timeType;
                if(null != _mainBackGround)
                {
                    UnityEngine.Object.Destroy(_mainBackGround);
                }
                _mainBackGround = ResourceLoader.CreatePrefab("MainBg/", string.Concat(bgPrefabName, ".prefab"), _mainCamera.transform);
                _mainBackGround.transform.localPosition = new Vector3(0f, 20f, 1120f);
                _mainAnimator = _mainCamera.GetComponentInChildren<Animator>();
            }           

            // The effect is created once and then kept, so its suffix comes from the band in force
            // at first creation.
            if (null == _mainEffect)
            {
                string effectPrefabName = TableInitData.GetMainEffectPrefabName(1);
                if(_timeType == 0)
                {
                    effectPrefabName = Util.Text.StringFormat(effectPrefabName, "01_eff_");
                }
                else if (_timeType == 1)
                {
                    effectPrefabName = Util.Text.StringFormat(effectPrefabName, "02_eff_");
                }
                else if (_timeType == 2)
                {
                    effectPrefabName = Util.Text.StringFormat(effectPrefabName, "03_eff_");
                }                
                // The day's digits are run through _effectCode: for day 23, ten holds 3 and
                // dayIndex becomes 2; for day 7 only index 7 is used. Each sum is taken mod 10 so
                // the next lookup stays in range, and the month is added before the final lookup.
                int dayIndex = System.DateTime.Now.Day;
                int ten = -1;
                int one = -1;
                ten = (dayIndex >= 10 ? (dayIndex % 10) : -1);
                dayIndex = dayIndex >= 10 ? (dayIndex / 10) : dayIndex;
                one = _effectCode[dayIndex];
                if (ten != -1)
                {
                    one += _effectCode[ten];
                }
                one = (one >= 10 ? one %= 10 : one);
                one += System.DateTime.Now.Month;
                one = (one >= 10 ? one %= 10 : one);
                one = _effectCode[one];
                // The final index 0 to 9 is mapped to a prefab number in buckets of 10 / max
                // indices. Example with max 2: count is 5, so indices 0 to 4 give prefab 1; then
                // prevCount is 5 and count 10, so 5 to 9 give prefab 2.
                int max = TableInitData.GetMainEffectPrefabCount(1);
                int count = 10 / max;
                int prevCount = 0;
                int nextCount = 0;
                bool finded = false;
                for (int i = 1; i <= max; i++)
                {
                    for (int j = prevCount; j < count; j++)
                    {
                        if (nextCount == one)
                        {
                            effectPrefabName = Util.Text.StringFormat(effectPrefabName, "0", i.ToString());
                            finded = true;
                            break;
                        }

                        nextCount++;
                    }

                    if (finded)
                    {
                        break;
                    }

                    prevCount = nextCount;
                    count += prevCount;
                }
                _mainEffect = ResourceLoader.CreatePrefab("MainBg/", string.Concat(effectPrefabName, ".prefab"), _effectObject.transform);
            }
            
            // Layer order and front info are recomputed for the refreshed avatars.
            OnChangeLayer();
        }

        private void Update()
        {
            // Drag handling runs only while active and no snap animation is playing.
            if (_isActive == false)
            {
                return;
            }

            if (_isRotationAni == true)
            {
                return;
            }
            if (Input.GetMouseButtonDown(0) == true)
            {
                _prePosX = Input.mousePosition.x;
                _preDragX = _prePosX;
            }
            else if (Input.GetMouseButton(0) == true)
            {
                // While the button is held, the turntable turns 0.08 degrees per pixel moved since
                // the last step, ignoring moves of 0.01 pixel or less.
                float f = _preDragX - Input.mousePosition.x;
                if (Mathf.Abs(f) > 0.01f)
                {
                    _rotateObject.transform.Rotate(Vector3.up, f * 0.08f);
                    _preDragX = Input.mousePosition.x;
                }
            }
            else if (Input.GetMouseButtonUp(0) == true)
            {
                // At release, a total drag over 45 pixels snaps one 90-degree step, negative when
                // the pointer moved right; shorter drags snap back to _currentAngle. Example: from
                // 0, a 100-pixel drag to the right gives -90, wrapped to 270.
                float degrees = _preDragX - _prePosX;
                if (Mathf.Abs(degrees) > 45f)
                {
                    // 방향 판별
                    float angle = 90;
                    _isRotationAni = true;
                    if (degrees > 0) angle = -90;

                    _currentAngle += angle;
                    if (_currentAngle > 360) _currentAngle -= 360;
                    if (_currentAngle < 0) _currentAngle += 360;

                    iTween.RotateTo(_rotateObject, iTween.Hash("rotation", Vector3.up * _currentAngle, "time", 0.3f, "oncomplete", "OnCompleteRotation", "oncompletetarget", gameObject));

                    // Layers are recomputed 0.1 s into the 0.3 s turn.
                    Invoke("OnChangeLayer", 0.1f);
                }
                else
                {
                    iTween.RotateTo(_rotateObject, iTween.Hash("rotation", Vector3.up * _currentAngle, "time", 0.3f, "oncomplete", "OnCompleteRotation", "oncompletetarget", gameObject));
                }
                // Both branches start an animation, so input stays locked until
                // OnCompleteRotation.
                _isRotationAni = true;
            }
        }

        /// <summary>
        /// Turns the scene's parts on or off together, and the background animator follows the same
        /// flag. Enabling resets the turntable to 0 degrees; disabling clears the animation lock
        /// and stops iTween so the next activation accepts drags.
        /// </summary>
        public void SetActiveFormationDeck(bool isActive)
        {
            _isActive = isActive;
            _rotateObject.SetActive(_isActive);
            _creatureInfoParent.SetActive(_isActive);
            _effectObject.SetActive(_isActive);
            _talkboxViewCamera.SetActive(isActive);
            _avatarCollider.SetActive(isActive);

            if(isActive == true)
            {
                _currentAngle = 0f;
                _rotateObject.transform.eulerAngles = Vector3.zero;
                gameObject.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
            }
            else
            {
                OnCompleteRotation();
                iTween.Stop(_rotateObject);
            }

            if (null != _mainAnimator)
            {
                _mainAnimator.enabled = _isActive;
            }
        }

        public void OnCompleteRotation()
        {
            _isRotationAni = false;
        }

        /// <summary>
        /// Bubble-sorts a copy of the avatars nearest-first by distance to the main camera,
        /// swapping the talk boxes alongside so index 0 of both arrays is the front slot. The
        /// nearest avatar gets _AvatarLine01, the next _AvatarLine02, and so on. The loops run to
        /// Formation.Max, so one avatar per slot is expected.
        /// </summary>
        public void OnChangeLayer()
        {
            AnimationPortrait[] newLayerList = _avatarList.ToArray();
            AnimationPortrait temp = null;

            TalkBox[] talkboxLayerList = _talkBoxList.ToArray();
            TalkBox tempTalk = null;

            Vector3 mainCamPosition = _mainCamera.transform.position;
            for (int i = 0; i < (int)Formation.Max; i++)
            {
                for (int j = 0; j < (int)Formation.Max - 1; j++)
                {
                    float fNow = Vector3.Distance(mainCamPosition, newLayerList[j].transform.position);
                    float fNext = Vector3.Distance(mainCamPosition, newLayerList[j + 1].transform.position);
                    if (fNow > fNext)
                    {
                        temp = newLayerList[j + 1];
                        newLayerList[j + 1] = newLayerList[j];
                        newLayerList[j] = temp;

                        tempTalk = talkboxLayerList[j + 1];
                        talkboxLayerList[j + 1] = talkboxLayerList[j];
                        talkboxLayerList[j] = tempTalk;
                    }
                }
            }

            for (int i = 0; i < (int)Formation.Max; i++)
            {
                string layerName = "_AvatarLine0" + (i + 1).ToString();

                newLayerList[i].UpdateCreatureSortingLayer(layerName);
            }

            // The info panel, speech and talk box follow the front creature; _levelAndName starts
            // with the FBF961 color tag, then the level and the graded name.
            if(newLayerList[0].creatureData != null)
            {
                _creatureInfoParent.SetActive(true);

                int tableIndex = newLayerList[0].creatureData.tableIndex;
                _level.text = newLayerList[0].creatureData.level.ToString();
                int grade = TableCreature.GetRarity(tableIndex);
                _rarity.spriteName = Util.GameContents.GetFixedStarImgName(grade, newLayerList[0].creatureData.transcendenceLevel);
                _name.text = Util.GameContents.GetCreatureGradeColorName(tableIndex);
                _skillLevel.text = newLayerList[0].creatureData.skillLevel.ToString();
                // Stats come from TableCreature with all three boolean options set.
                int attack = TableCreature.GetCreatureAttack(newLayerList[0].creatureData, true, true, true);
                int defence = TableCreature.GetCreatureDef(newLayerList[0].creatureData, true, true, true);
                int hp = TableCreature.GetCreatureHP(newLayerList[0].creatureData, true, true, true);

                _hp.text = hp.ToString();
                _attack.text = attack.ToString();
                _defence.text = defence.ToString();

                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                builder.Append("[FBF961]");
                builder.Append(Localization.Get("Lv"));
                builder.Append(".");
                builder.Append(newLayerList[0].creatureData.level);
                builder.Append(" ");
                builder.Append(Util.GameContents.GetCreatureGradeColorName(tableIndex));
                _levelAndName.text = builder.ToString();
                _speechText = TableCreature.GetSpeechAppear(newLayerList[0].creatureData.tableIndex);
                _selectionTalkBox = talkboxLayerList[0];
            }
            else
            {
                // An empty front slot hides the info panel and clears the speech and talk box.
                _creatureInfoParent.SetActive(false);
                _speechText = string.Empty;
                _selectionTalkBox = null;
            }
        }

        public void ActiveMainCamera()
        {
            // Points each slot anchor's billboard at the main camera.
            for (int i = 0; i < (int)Formation.Max; i++)
            {
                _avatarParentList[i].GetComponent<CreatureBillBoard>()._creatureCameraTrs = _mainCamera.transform;
            }
        }
    }
}
