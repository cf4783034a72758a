using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures
{
    /// <summary>
    /// 로비의 모든 뷰(화면)의 기본.
    /// 뷰는 LayoutRoot 의 ContentView(3) 아래에 "<ViewNo>_<이름>" 으로 놓이고 그 번호로 등록된다.
    /// 한 번에 하나의 뷰만 열리고, 연 뷰는 뒤로가기 목록(openViewList)에 쌓인다.
    /// </summary>
    public class ContentsViewBase : NetBehaviour
    {
        const string ATTACH_UI_PREFAB_FOLDER = "UI/AttachUI/";

        #region static
        static Dictionary<ViewNo, ContentsViewBase> _viewDic = new Dictionary<ViewNo, ContentsViewBase>();
        static Dictionary<AttachUINo, AttachUIBase> _attachUIDic = new Dictionary<AttachUINo, AttachUIBase>();

        static ContentsViewBase _currentView;
        static ContentsViewBase _previousView;

        public static List<ContentsViewBase> openViewList = new List<ContentsViewBase>();

        public static BackButtonController _backController;
        public static TopUserInfoView _topUserInfo;
        public static ContentsFrame _contentsFrame;
        public static ContentsTabView _tabView;
        public static ChattingView _chatView;
        public static CreatureFormationView _creatureFormationView;
        public static WebViewPopup _webViewPopup;

        static bool _isAddTempView = false;

        public static ContentsViewBase currentView { get { return _currentView; } }
        public static ContentsViewBase previousView { get { return _previousView; } }
        public static bool isAddTempView { get { return _isAddTempView; } set { _isAddTempView = value; } }
        #endregion

        #region Variable List
        protected Dictionary<int, GameObject> parts;

        ViewNo _viewNo = ViewNo.None;
        bool _isInitialize = false;
        #endregion

        public ViewNo viewNo { get { return _viewNo; } }

        protected StorageUser storageUser { get { return GSingleton<StorageUser>.instance; } }
        protected StorageScenario storageScenario { get { return GSingleton<StorageScenario>.instance; } }
        protected NewMarkInfo nmInfo { get { return GSingleton<NewMarkInfo>.instance; } }
        protected TutorialHandler tutorialHandler { get { return MonoSingleton<TutorialHandler>.instance; } }

        #region static method
        /// <summary>
        /// 로비의 뷰를 모두 등록하고 초기화한다. 메인 뷰는 켜 둔 채로 두고 Start 에서 연다.
        /// </summary>
        public static void InitializeViewBase(LayoutRoot root)
        {
            _backController = root.backbuttonController;
            _topUserInfo = root.topUserView;
            _contentsFrame = root.contentsFrame;
            _tabView = root.tabView;
            _chatView = root.chatView;
            _creatureFormationView = root.creatureFormationView;

            GameObject uiRoot = GameObject.Find("UI Root");
            if (null != uiRoot && null != uiRoot.transform.FindChild("WebViewPopup"))
            {
                _webViewPopup = uiRoot.transform.FindChild("WebViewPopup").GetComponent<WebViewPopup>();
            }

            _viewDic.Clear();
            openViewList.Clear();
            _currentView = null;
            _previousView = null;
            _isAddTempView = false;

            // 먼저 모두 등록하고 (OnInitialize 에서 다른 뷰를 찾는다) 그 다음 초기화
            foreach (KeyValuePair<int, ContentsViewBase> item in UI.GetUIChildList<ContentsViewBase>(root.contentsViewParent))
            {
                item.Value._viewNo = (ViewNo)item.Key;
                _viewDic[(ViewNo)item.Key] = item.Value;
            }

            // 메인 뷰만 켜 둔다: 로비의 다른 부품(크리처 진열대 등)이 모두 깨어난 뒤 Start 에서 열린다
            foreach (ContentsViewBase view in _viewDic.Values)
            {
                view.Initialize();
                view.gameObject.SetActive(view._viewNo == ViewNo.MainUIView);
            }
        }

        public static void DestroyAllView()
        {
            _viewDic.Clear();
            _attachUIDic.Clear();
            openViewList.Clear();
            _currentView = null;
            _previousView = null;
            _isAddTempView = false;

            _backController = null;
            _topUserInfo = null;
            _contentsFrame = null;
            _tabView = null;
            _chatView = null;
            _creatureFormationView = null;
            _webViewPopup = null;
        }

        public static ContentsViewBase GetView(ViewNo no)
        {
            ContentsViewBase view;
            if (_viewDic.TryGetValue(no, out view))
            {
                return view;
            }
            return null;
        }

        public static T GetView<T>(ViewNo no) where T : ContentsViewBase
        {
            return GetView(no) as T;
        }

        public static AttachUIBase GetAttachUI(AttachUINo no)
        {
            AttachUIBase attachUI;
            if (_attachUIDic.TryGetValue(no, out attachUI))
            {
                return attachUI;
            }
            return null;
        }

        /// <summary>
        /// 인벤토리/덱 같은 공용 UI 를 holder 아래에 붙인다. 처음에는 프리팹 "UI/AttachUI/<AttachUINo>" 에서 만든다.
        /// </summary>
        public static AttachUIBase AddAttachUI(AttachUINo no, Transform holder)
        {
            AttachUIBase attachUI = GetAttachUI(no);
            if (null == attachUI)
            {
                GameObject go = ResourceLoader.CreatePrefab(ATTACH_UI_PREFAB_FOLDER, no.ToString() + ".prefab", holder);
                attachUI = (null != go) ? go.GetComponent<AttachUIBase>() : null;
                if (null == attachUI)
                {
                    Debug.LogWarning("ContentsViewBase> no attach UI : " + ATTACH_UI_PREFAB_FOLDER + no);
                    if (null != go)
                    {
                        Destroy(go);
                    }
                    return null;
                }
                _attachUIDic[no] = attachUI;
            }
            else
            {
                attachUI.Detach();
            }

            attachUI.Attach(holder);
            return attachUI;
        }

        public static T AddAttachUI<T>(AttachUINo no, Transform holder) where T : AttachUIBase
        {
            return AddAttachUI(no, holder) as T;
        }

        protected static PopupBase GetPopup(PopupUINo no)
        {
            return PopupBase.GetPopup(no);
        }

        protected static T GetPopup<T>(PopupUINo no) where T : PopupBase
        {
            return PopupBase.GetPopup<T>(no);
        }
        #endregion

        #region method
        void Initialize()
        {
            if (_isInitialize)
            {
                return;
            }
            _isInitialize = true;

            parts = UI.GetUIChildList<GameObject>(gameObject);
            OnInitialize();
        }

        public virtual void OnInitialize()
        {
        }

        // 로비가 시작될 때 아무 뷰도 열리지 않았으면 메인 뷰가 열린다 (PvP 매칭으로 다른 뷰가 먼저 열렸으면 숨는다)
        void Start()
        {
            if (_viewNo != ViewNo.MainUIView || _currentView == this)
            {
                return;
            }

            if (null == _currentView)
            {
                OpenView();
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 이 뷰를 연다: 지금 뷰를 닫고, 뒤로가기 목록에 쌓고, 제목 틀을 연다.
        /// </summary>
        public virtual void OpenView()
        {
            Initialize();

            if (null != _currentView && _currentView != this)
            {
                _previousView = _currentView;
                if (_currentView.gameObject.activeSelf)
                {
                    _currentView.CloseView();
                }
            }
            _currentView = this;

            gameObject.SetActive(true);

            if (_viewNo == ViewNo.MainUIView)
            {
                openViewList.Clear();
            }
            else if (openViewList.Count == 0 || openViewList[openViewList.Count - 1] != this)
            {
                openViewList.Add(this);
            }

            if (null != _contentsFrame)
            {
                _contentsFrame.OpenTitleFrame("Mid_" + _viewNo, (int)_viewNo);
            }

            if (null != _backController)
            {
                _backController.SetBackButtonEvent(null);
            }
        }

        public virtual void CloseView()
        {
            gameObject.SetActive(false);
        }

        public GameObject GetUIGameObject(int uiNo)
        {
            return GetPart<GameObject>(uiNo);
        }

        protected T GetPart<T>(Enum part)
        {
            return GetPart<T>(Convert.ToInt32(part));
        }

        protected T GetPart<T>(int part)
        {
            if (null == parts)
            {
                parts = UI.GetUIChildList<GameObject>(gameObject);
            }
            return UI.GetPart<T>(parts, part);
        }

        protected void EnterCreatureInven()
        {
            GetView(ViewNo.Creature).OpenView();
        }

        protected void EnterGemShop()
        {
            ShopPopup popup = GetPopup(PopupUINo.ShopPopup) as ShopPopup;
            popup.OpenPopup(ShopCategory.Charge, true);
        }
        #endregion
    }
}
