/*
 * Abstract base for content views that show the formation turntable. OnInitialize fetches the
 * camera and turntable parts, places one animated portrait under each of the Formation.Max
 * anchors, then calls OnInitializeFormationView for the subclass. SetCreatureByFormationDeck fills
 * the portraits from a deck and re-layers them. Update turns the turntable by mouse drag and snaps
 * it in 90-degree steps, locked until OnCompleteRotation, and does nothing in DeckView mode;
 * ActiveMainCamera switches back to MainView.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures
{
    public abstract class CreatureFormationViewBase : ContentsViewBase
    {
        #region 구조

        private enum Parts
        {
            MainCamera = 51,
            RotateObject,
        }

        private enum CameraMode
        {
            MainView,
            DeckView,
        }
        #endregion

        private bool _isRotationAni;
        private Camera _mainCamera;
        private Camera _deckCamera;
        private GameObject _rotateObject;
        private float _preDragX;
        private float _prePosX;
        private float _currentAngle;
        /// <summary>
        /// Defaults to MainView, the first member, so drags work from the start; in this class only
        /// ActiveMainCamera assigns it.
        /// </summary>
        private CameraMode _camMode;
        private List<UnityEngine.Transform> _avatarParentList = new List<UnityEngine.Transform>();
        private List<AnimationPortrait> _avatarList = new List<AnimationPortrait>();

        protected CreatureFormationViewBase() : base() { }

        public override void OnInitialize()
        {
            _mainCamera = GetPart<Camera>(Parts.MainCamera);
            _rotateObject = GetPart<GameObject>(Parts.RotateObject);
            Dictionary<int, GameObject> avatarParentParts = UI.GetUIChildList<GameObject>(_rotateObject);
            // 아바타 설정
            for (int i = 0; i < (int)Formation.Max; i++)
            {
                // Every key 1 to Formation.Max must exist under the turntable, since each is read
                // without a check.
                _avatarParentList.Add( avatarParentParts[i + 1].GetComponent<Transform>());
            }


            for (Formation i = Formation.Leader; i < Formation.Max; i++)
            {
                AnimationPortrait animPortrait = ResourceLoader.CreatePrefab("UI/", "AnimationPortrait.prefab", _avatarParentList[((int)i)]).GetComponent<AnimationPortrait>();
                _avatarList.Add(animPortrait);
                animPortrait.portraitFormation = i;
            }

            // The subclass hook runs last, after the avatars exist.
            OnInitializeFormationView();
        }

        public abstract void OnInitializeFormationView();

        #region utility func


        /// <summary>
        /// Each slot's avatar gets its creature, or null for an empty slot, arrows are hidden, and
        /// layers are recomputed; a null deck is ignored.
        /// </summary>
        public void SetCreatureByFormationDeck(FormationDeck deck)
        {
            if (deck == null)
            {
                return;
            }

            Debug.Log("SetCreatureByFormationDeck()");
            Debug.LogWarning(_avatarList.Count);

            for(Formation i = Formation.Leader; i < Formation.Max; i++)
            {
                CreatureData creatureData = deck.GetCreatureData(i);
                _avatarList[(int)i].SetPortrait(creatureData);
                _avatarList[(int)i].ActivateArrow(false);
            }

            OnChangeLayer();
        }
        #endregion



        #region 유니티 기본 함수
        void Update()
        {
            if (_camMode == CameraMode.DeckView)
            {
                return;
            }

            if (_isRotationAni == true)
            {
                return;
            }
            if (UnityEngine.Input.GetMouseButtonDown(0) == true)
            {
                _prePosX = UnityEngine.Input.mousePosition.x;
                _preDragX = _prePosX;
            }
            else if (UnityEngine.Input.GetMouseButton(0) == true)
            {
                float f = _preDragX - UnityEngine.Input.mousePosition.x;
                // Any nonzero move turns the turntable 0.08 degrees per pixel.
                if (Mathf.Abs(f) > 0)
                {
                    _rotateObject.transform.Rotate(Vector3.up, f * 0.08f);
                    _preDragX = UnityEngine.Input.mousePosition.x;
                }
            }
            else if (UnityEngine.Input.GetMouseButtonUp(0) == true)
            {
                // A drag over 45 pixels steps 90 degrees, negative for a rightward drag; shorter
                // drags snap back. Both branches keep input locked until OnCompleteRotation.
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

                    Invoke("OnChangeLayer", 0.1f);
                }
                else
                {
                    iTween.RotateTo(_rotateObject, iTween.Hash("rotation", Vector3.up * _currentAngle, "time", 0.3f, "oncomplete", "OnCompleteRotation", "oncompletetarget", gameObject));
                }
                _isRotationAni = true;
            }
        }
        #endregion

        #region 유틸 함수

        public void OnCompleteRotation()
        {
            _isRotationAni = false;
        }
        /// <summary>
        /// Sorts a copy of the avatars nearest-first by distance to the main camera and assigns
        /// sorting layers from _AvatarLine01 upward through Util.Layer.SetSortingOrder.
        /// </summary>
        public void OnChangeLayer()
        {
            AnimationPortrait[] newLayerList = _avatarList.ToArray();
            AnimationPortrait temp = null;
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
                    }
                }
            }

            for (int i = 0; i < (int)Formation.Max; i++)
            {
                string newLayerName = "_AvatarLine0" + (i + 1).ToString();
                Util.Layer.SetSortingOrder(newLayerList[i].gameObject, newLayerName);
            }
        }

        /// <summary>
        /// Aims each anchor's billboard at the main camera and re-enables drag input.
        /// </summary>
        public void ActiveMainCamera()
        {
            for (int i = 0; i < (int)Formation.Max; i++)
            {
                _avatarParentList[i].GetComponent<CreatureBillBoard>()._creatureCameraTrs = _mainCamera.transform;
            }
            _camMode = CameraMode.MainView;
        }
        #endregion
    }
}
