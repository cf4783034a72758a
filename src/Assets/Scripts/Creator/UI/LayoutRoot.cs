/*
 * Builds the main screen layout once, on Awake. It maps its UI children by the integer values of
 * Parts, then fetches the back button, top bar, tab bar, content parent, chat, formation view and
 * content frame and exposes them through read-only properties. It registers itself with
 * ContentsViewBase before the tab bar initializes, and on destroy it tears down the views that
 * base tracks. If an arena match has already completed, it opens the PvP deck selection view with
 * the opponent's data straight away.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
    public class LayoutRoot : MonoBehaviour
    {
        enum Parts
        {
            TopUserInfo = 1,
            TabView = 2,
            ContentView = 3,
            ChatView = 4,
            CreatureFormationView = 5,
            WorldMap = 6,
            ContentsFrame = 7,
            BackButton = 99,
        }

        #region Variable List
        /// <summary>
        /// Children keyed by the integer values of Parts; a missing key makes the dictionary
        /// indexer in Awake throw.
        /// </summary>
        Dictionary<int, GameObject> _layoutRootDic;
        BackButtonController _backbuttonController;
        TopUserInfoView _topUserView;
        CreatureFormationView _creatureFormationView;
        GameObject _contentsViewParent;
        ContentsTabView _tabView;
        ChattingView _chatView;
        WorldMap _worldMap;
        ContentsFrame _contentsFrame;
        #endregion

        #region Property
        public BackButtonController backbuttonController { get { return _backbuttonController; } }
        public TopUserInfoView topUserView { get { return _topUserView; } }
        public CreatureFormationView creatureFormationView { get { return _creatureFormationView; } }
        public GameObject contentsViewParent { get { return _contentsViewParent; } }
        public ContentsTabView tabView { get { return _tabView; } }
        public ChattingView chatView { get { return _chatView; } }
        public WorldMap worldMap { get { return _worldMap; } }
        public ContentsFrame contentsFrame { get { return _contentsFrame; } }
        #endregion

        public void Awake()
        {
            _layoutRootDic = UI.GetUIChildList<GameObject>(gameObject);
            _contentsViewParent = _layoutRootDic[(int)Parts.ContentView];
            _creatureFormationView = _layoutRootDic[(int)Parts.CreatureFormationView].GetComponent<CreatureFormationView>();
            _backbuttonController = _layoutRootDic[(int)Parts.BackButton].GetComponent<BackButtonController>();
            // The back button and the content frame are initialized as soon as they are fetched,
            // before ContentsViewBase is given this layout.
            _backbuttonController.Initialize();
            _chatView = _layoutRootDic[(int)Parts.ChatView].GetComponent<ChattingView>();
            _topUserView = _layoutRootDic[(int)Parts.TopUserInfo].GetComponent<TopUserInfoView>();
            _tabView = _layoutRootDic[(int)Parts.TabView].GetComponent<ContentsTabView>();
            _contentsFrame = _layoutRootDic[(int)Parts.ContentsFrame].GetComponent<ContentsFrame>();
            _contentsFrame.Initialize();

            // Registration happens before the tab bar initializes and before any GetView call
            // below.
            ContentsViewBase.InitializeViewBase(this);
            _tabView.Initialize();

            // Opens deck selection when matching has completed; the enemy's info is filled only if
            // SetEnemyData returns data.
            if (NetSingleton<ArenaNetHandler_Clone>.instance.isMatchingComplete)
            {
                LadderUserData enemyData = GSingleton<StorageArena>.instance.SetEnemyData(GSingleton<StorageArena>.instance.duelSnapshot);

                PvpSelectDeckView deckView = (PvpSelectDeckView)ContentsViewBase.GetView(ViewNo.PvpSelectDeckView);
                deckView.OpenView();

                if (enemyData != null)
                {
                    deckView.pvpEnemySimpleInfo.SetSimpleInfo(enemyData);
                }
            }

            // Reparents the popup direction handler singleton under this layout and places it at
            // the layout's origin.
            MonoSingleton<UIPopupDirectionHandler>.instance.transform.parent = transform;
            MonoSingleton<UIPopupDirectionHandler>.instance.transform.localPosition = Vector3.zero;
        }

        /// <summary>
        /// Views reached through ContentsViewBase are destroyed together with this layout.
        /// </summary>
        public void OnDestroy()
        {
            ContentsViewBase.DestroyAllView();
        }
    }
}
