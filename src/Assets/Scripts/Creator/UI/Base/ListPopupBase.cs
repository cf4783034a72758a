using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using creatures;

namespace Creatures
{
    /// <summary>
    /// 목록을 보이는 팝업의 기본 (ListViewerBase 의 팝업판).
    /// 목록은 부품 999 (UIPanel + UIScrollView) 아래에 보이는 줄 수만큼 SimpleInfo 를 만들고 스크롤에 따라 돌려 쓴다.
    /// 줄 프리팹은 "UI/SimpleInfo/<ListPopupType>" (인스펙터의 _simpleInfoPrefabName 이 있으면 그것).
    /// </summary>
    public class ListPopupBase : PopupBase
    {
        public enum ListPopupType
        {
            AttainmentPackageSimpleInfo,
            ChallengeArenaRankingSimpleInfo,
            ChallengeArenaRewardSimpleInfo,
            EventQuestSimpleInfo,
            GemPayBackEventSimpleInfo,
            GetInfoSimpleInfo,
            GuildActivityLogSimpleInfo,
            GuildQuestSimpleInfo,
            GuildRaidHistorySimpleInfo,
            GuildRaidRankingContributionSimpleInfo,
            GuildRaidRankingSimpleInfo,
            GuildRaidRewardRankingSimpleInfo,
            GuildRaidRewardWeeklySimpleInfo,
            GuildRankingSimpleInfo,
            HotTimeRegionEventSimpleInfo,
            PurchaseEventRewardSimpleInfo,
            PvPLeagueInfoSimpleInfo,
            PvPSeasonRewardSimpleInfo,
            QuestSimpleInfo,
            RegionSimpleInfo,
            RubyKingRankingSimpleInfo,
            RubyKingRewardSimpleInfo,
            ShopGembleSimpleInfo,
            ShopItemSimpleInfo,
            ShopPackageSimpleInfo,
            SpecialMixFixedSimpleInfo,
            SpecialMixLimitedSimpleInfo,
            SpecialQuestSimpleInfo,
        }

        enum Parts
        {
            SimpleInfoParent = 999,
        }

        #region Variable List
        public string _simpleInfoPrefabName = string.Empty;   //인스펙터 : 목록 종류와 다른 줄 프리팹 (던전 상점 : ShopItemSimpleInfoSmall)
        protected GameObject _simpleViewParent;
        protected Transform _simpleInfoParentTransform;

        protected ListPopupType _listPopupType;

        protected List<DataStructBase> _dataList = new List<DataStructBase>();
        protected List<SimpleInfoBase> _simpleInfoList = new List<SimpleInfoBase>();

        protected float _itemHeightGap = 100;
        EventDelegate.Callback _simpleInfoFunc;
        UIPanel _scrollPanel;
        UIScrollView _scrollView;
        IEnumerator _updateListViewer;

        bool _isListAnimation = true;
        public bool isListClear = true;
        int _preOffsetLineCount = 0;
        int _itemCachedLine;
        int _colCount = 1;
        #endregion

        #region Property
        public bool isListAnimation { get { return _isListAnimation; } set { _isListAnimation = value; } }
        protected UIScrollView scrollView { get { return _scrollView; } }
        protected UIPanel scrollPanel { get { return _scrollPanel; } }
        public Transform simpleInfoParentTransform { get { return _simpleInfoParentTransform; } }

        int _itemCachedCount { get { return _itemCachedLine * _colCount; } }
        float _itemWidth { get { return Util.Resolution._androidWidth / _colCount; } }
        #endregion

        #region method
        public override void OnInitialize()
        {
            _simpleViewParent = GetPart<GameObject>(Parts.SimpleInfoParent);
            _simpleInfoParentTransform = _simpleViewParent.transform;
            _scrollPanel = GetPart<UIPanel>(Parts.SimpleInfoParent);
            _scrollView = GetPart<UIScrollView>(Parts.SimpleInfoParent);
        }

        public override void OpenPopup(bool isIndependent = false)
        {
            //한번 보고 나올때 List Clear 여부
            if (isListClear == true)
            {
                if (_simpleInfoList.Count > 0 || _dataList.Count > 0)
                    ClearAllDataList();
            }

            base.OpenPopup(isIndependent);
            _scrollView.DisableSpring();

            Refresh();
            UpdateListViewerRefresh();
        }

        public override void ClosePopup()
        {
            _scrollView.DisableSpring();

            StopListViewer();
            _scrollView.currentMomentum = Vector3.zero;

            base.ClosePopup();
        }

        public void SetDataListWithRefresh<T>(ListPopupType type, List<T> dataList) where T : DataStructBase
        {
            if (dataList == null)
            {
                return;
            }

            _dataList.Clear();
            foreach (DataStructBase data in dataList)
            {
                _dataList.Add(data);
            }
            _listPopupType = type;

            Refresh();
        }

        public virtual void SetSimpleInfoGap(int heightGap, int colCount = 1)
        {
            _itemHeightGap = heightGap;
            _colCount = colCount;
        }

        public virtual void ClearAllDataList()
        {
            UI.RemoveAllChildObject(_simpleViewParent);
            _simpleInfoList.Clear();
            _dataList.Clear();
        }

        public virtual void Refresh()
        {
            int viewLineCount = (int)(_scrollPanel.GetViewSize().y / _itemHeightGap); //화면상에서 보여지는 데이터의 갯수
            _itemCachedLine = viewLineCount + 3; //화면에서 벗어난 공간에 있을 여유분 2줄+1
            _preOffsetLineCount = 0;

            #region clear previous data
            UI.RemoveAllChildObject(_simpleViewParent);
            _simpleInfoList.Clear();
            #endregion

            int itemMakingCount = _itemCachedCount;
            if (_dataList.Count < _itemCachedCount)
                itemMakingCount = _dataList.Count;

            for (int i = 0; i < itemMakingCount; i++)
            {
                var simpleInfoName = string.IsNullOrEmpty(_simpleInfoPrefabName) ? _listPopupType.ToString() : _simpleInfoPrefabName;
                var go = ResourceLoader.CreatePrefab("UI/SimpleInfo/", (simpleInfoName + ".prefab"), _simpleViewParent.transform);
                SimpleInfoBase info = go.GetComponent<SimpleInfoBase>();

                info.SetSimpleInfo(_dataList[i]);
                info.SetSimpleInfoFuncUnit(RunSimpleInfoFunc);

                SetInfoPosition(info, i);

                _simpleInfoList.Add(info);
            }

            _scrollView.ResetPosition();

            if (_isListAnimation == true)
            {
                UIDirectionHandler.ListViewerDirection(_simpleInfoList);
            }
        }

        void SetInfoPosition(SimpleInfoBase info, int order)
        {
            if (_colCount > 1)
            {
                float x = -(_itemWidth - 14) / 2 + (_itemWidth - 14) * (order % _colCount);
                info.transform.localPosition = Vector3.right * x + Vector3.down * (_itemHeightGap * (order / _colCount));
            }
            else
                info.transform.localPosition = Vector3.down * (_itemHeightGap * order);
        }

        /// <summary>
        /// index 번째 줄이 맨 위에 오도록 스크롤한다.
        /// </summary>
        public void SetScrollPositionMoveCount(int index)
        {
            _scrollView.MoveAbsolute(new Vector3(0, _itemHeightGap * (index / _colCount)));
        }

        /// <summary>
        /// 스크롤에 따라 줄을 돌려 쓰는 일을 처음부터 다시 한다.
        /// </summary>
        public void UpdateListViewerRefresh()
        {
            StopListViewer();

            _preOffsetLineCount = 0;
            _updateListViewer = UpdateListViewer(_scrollPanel, _scrollView);
            StartCoroutine(_updateListViewer);
        }

        void StopListViewer()
        {
            if (null != _updateListViewer)
            {
                StopCoroutine(_updateListViewer);
                _updateListViewer = null;
            }
        }

        IEnumerator UpdateListViewer(UIPanel panel, UIScrollView scrollView)
        {
            while (true)
            {
                Vector3 constraint = panel.CalculateConstrainOffset(scrollView.bounds.min, scrollView.bounds.max);

                if (constraint.sqrMagnitude > 0.1f && scrollView.shouldMoveVertically == true)
                {
                    float panelOffsetHeight = panel.clipOffset.y + _itemHeightGap; //하나 이상의 줄이 완전히 짤렸는지 체크하기 위해 패널의 높이를 보정
                    int offsetLineCount = -((int)panelOffsetHeight / (int)_itemHeightGap); //패널의 Top에서 벗어난 데이터의 줄 수를 구함

                    if (offsetLineCount > _preOffsetLineCount)
                    {
                        for (int i = _preOffsetLineCount + 1; i <= offsetLineCount; i++)
                        {
                            LoadRecycleItem(i * _colCount, true);
                        }
                        _preOffsetLineCount = offsetLineCount;
                    }
                    else if (offsetLineCount < _preOffsetLineCount)
                    {
                        for (int i = _preOffsetLineCount - 1; i >= offsetLineCount; i--)
                        {
                            LoadRecycleItem(i * _colCount, false);
                        }
                        _preOffsetLineCount = offsetLineCount;
                    }
                }

                yield return null;
            }
        }

        void LoadRecycleItem(int offsetOrderCount, bool isLowerData)
        {
            //패널에서 벗어난 데이터의 밑에 있는 데이터가 도래할 _simpleInfoList 배열 내의 index 값을 구함
            int offsetLineIndex = (offsetOrderCount - _colCount) / _itemCachedCount + 1;
            int currentSimpleInfoIndex = (offsetOrderCount - _colCount) % _itemCachedCount;
            int loadedDataIndex = currentSimpleInfoIndex + (_itemCachedCount * offsetLineIndex);

            if (!isLowerData)
            {
                currentSimpleInfoIndex = offsetOrderCount % _itemCachedCount;
                loadedDataIndex = offsetOrderCount;
            }

            if (currentSimpleInfoIndex < 0 || loadedDataIndex >= _dataList.Count)
            {
                return;
            }

            for (int i = 0; i < _colCount; i++)
            {
                if (currentSimpleInfoIndex + i >= _simpleInfoList.Count)
                {
                    return;
                }

                SimpleInfoBase currentSimpleInfo = _simpleInfoList[currentSimpleInfoIndex + i];
                if ((loadedDataIndex + i) >= _dataList.Count)
                {
                    currentSimpleInfo.gameObject.SetActive(false);
                }
                else
                {
                    currentSimpleInfo.gameObject.SetActive(true);
                    currentSimpleInfo.SetSimpleInfo(_dataList[loadedDataIndex + i]);
                }

                SetInfoPosition(currentSimpleInfo, loadedDataIndex + i);
            }
        }

        public void RunSimpleInfoFunc()
        {
            if (_simpleInfoFunc != null)
            {
                _simpleInfoFunc();
            }
        }

        public void SetSimpleInfoFunc(EventDelegate.Callback func)
        {
            _simpleInfoFunc = func;
        }

        /// <summary>
        /// 누른 줄의 유저 정보를 받아 그 유저의 화면(VisitUIView)을 연다.
        /// </summary>
        protected void RequestUserInfo()
        {
            if (null == SimpleInfoBase.current)
            {
                Debug.LogWarning("No select simpleInfo");
                return;
            }

            Request msg = new Request();
            msg.user_id = SimpleInfoBase.current.userId;

            SendGameServer(C2S_Command.GET_USER_INFO, msg, ResponseGetUserInfo);
        }

        void ResponseGetUserInfo(creatures.Response msg)
        {
            UserData user = new UserData(msg.user_info);
            user._userId = SimpleInfoBase.current.userId;

            FormationDeck deck = new FormationDeck(msg.user_info.creature_list);

            ClosePopup();

            VisitUIView targetView = (VisitUIView)GetView(ViewNo.VisitUIView);
            targetView.OpenView();
            targetView.SetVisitView(user, deck, msg.user_info.guild_mark, false, false, false);
        }

        public bool IsMakeCompleteSimpleInfo()
        {
            if (_simpleInfoList.Count == 0)
                return false;

            return _simpleInfoList.Count == _simpleInfoParentTransform.childCount;
        }
        #endregion
    }
}
