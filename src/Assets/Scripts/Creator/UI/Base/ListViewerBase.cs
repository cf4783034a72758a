/*
 * Shows a data list in a scroll panel by building only enough row prefabs to cover the visible
 * area plus a few spare lines, then reusing those rows as the user scrolls. Callers pass data with
 * SetDataList or SetDataListWithRefresh. Refresh then creates rows from a prefab named after the
 * ResponsePacketType, binds the data and lays the rows out in one or more columns. While the view
 * is open, the UpdateListViewer coroutine checks the panel's clip offset every frame and calls
 * LoadRecycleItem to move rows that scrolled off one edge to the matching data index. Row taps go
 * through RunSimpleInfoFunc to a callback a subclass sets, such as RequestUserInfo, whose reply
 * opens the visit view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using creatures;

namespace Creatures
{
    public class ListViewerBase : ContentsViewBase
    {       
        /// <summary>
        /// Each member's name is used both as the prefab file name under UI/SimpleInfo/ and as the
        /// component type name that Refresh fetches from it, so a new entry needs a prefab and a
        /// component with exactly that name.
        /// </summary>
        public enum ResponsePacketType
        {
            GuildMemberSimpleInfo,
            GuildSimpleInfo,
            LadderSimpleInfo,
            FriendSimpleInfo,
            MailSimpleInfo,
            BattleRecordSimpleInfo,
            AchievementsSimpleInfo,
            ShopItemSimpleInfo,
            DungeonSimpleInfo,
            RegionSimpleInfo,
            SupporterSimpleInfo,
            ChallengeTowerSimpleInfo,
            ShopGembleSimpleInfo,
            RankingSimpleInfo,
            RequestSimpleInfo,
            PurchaseEventSimpleInfo,
            GuildRaidHistorySimpleInfo,
            GuildAbilitySimpleInfo,
			SpecialMixBannerSimpleInfo,
        }

        /// <summary>
        /// Keys passed to GetPart; the single SimpleInfoParent key yields the row parent object,
        /// its UIPanel and its UIScrollView.
        /// </summary>
        enum Parts
        {
            Background = 0,
            NoMemberLabel = 80,
            NoData = 99,
            SimpleInfoParent = 999,
        }

        #region Variable List
        protected float _loadingOffset;
       
        protected GameObject _simpleViewParent;

        /// <summary>
        /// Set by SetDataList; Refresh reads it to pick the row prefab, and ResponseGetUserInfo
        /// reads it to decide whether the guild admin flags apply.
        /// </summary>
        protected ResponsePacketType _listViewType;

        /// <summary>
        /// _dataList holds every record, while _simpleInfoList holds only the built rows, at most
        /// _itemCachedCount of them; the row in slot k always shows a data index whose remainder by
        /// _itemCachedCount is k.
        /// </summary>
        protected List<DataStructBase> _dataList = new List<DataStructBase>();
        protected List<SimpleInfoBase> _simpleInfoList = new List<SimpleInfoBase>();

        /// <summary>
        /// Vertical spacing between rows in panel units; Refresh divides the panel height by it and
        /// the coroutine truncates it to int, so SetSimpleInfoGap must run before Refresh for a new
        /// spacing to take effect.
        /// </summary>
        protected float _itemHeightGap = 100;
        /// <summary>
        /// Callback each row triggers through RunSimpleInfoFunc; while it is null a tap does
        /// nothing.
        /// </summary>
        EventDelegate.Callback _simpleInfoFunc;
        UIPanel _scrollPanel;

        UIScrollView _scrollView;
        protected GameObject _noData;

        /// <summary>
        /// Read only by ResponseGetUserInfo for guild member lists; this class never assigns it.
        /// </summary>
        protected bool _isAdmin;

        /// <summary>
        /// When true, Refresh hands the new rows to UIDirectionHandler.ListViewerDirection to
        /// animate them.
        /// </summary>
        bool _isListAnimation = true;
        protected bool _isLoadComplete = false;       
        protected int _itemMakingCount = 0;      
        /// <summary>
        /// When true, OpenView discards the previous rows and data before refreshing; when false,
        /// the held data is built into rows again.
        /// </summary>
        public bool isListClear = true;
        /// <summary>
        /// Line count the coroutine saw on its previous pass; it starts at 0, and each frame's
        /// value is compared with it to find which lines newly crossed the top.
        /// </summary>
        int _preOffsetLineCount = 0;
        int _itemCachedLine;
        /// <summary>
        /// Set by SetSimpleInfoGap; the default of 1 gives a single column.
        /// </summary>
        int _colCount = 1;
        #endregion

        #region Property
        public float infoViewHeightGap { get { return _itemHeightGap; } }
        public bool isListAnimation { get { return _isListAnimation; } set { _isListAnimation = value; } }
        protected UIScrollView scrollView { get { return _scrollView; } }
        public bool isLoadComplete { get { return _isLoadComplete; } }
        protected Transform _simpleInfoParentTransform;
        public Transform simpleInfoParentTransform { get { return _simpleInfoParentTransform; } }

        #region private property
        /// <summary>
        /// Total rows built and recycled, for example 9 cached lines times 2 columns gives 18 rows.
        /// </summary>
        int _itemCachedCount { get { return _itemCachedLine * _colCount; } }
        /// <summary>
        /// Width of one column: the screen width value from Util.Resolution split evenly by the
        /// column count.
        /// </summary>
        float _itemWidth { get { return Util.Resolution._androidWidth / _colCount; } }
        #endregion
        #endregion

        #region method
        /// <summary>
        /// Must run before OpenView, because Refresh and the coroutine use the panel and scroll
        /// view fetched here.
        /// </summary>
        public override void OnInitialize()
        {
            _simpleViewParent = GetPart<GameObject>(Parts.SimpleInfoParent);
            _simpleInfoParentTransform = _simpleViewParent.transform;
            _scrollPanel = GetPart<UIPanel>(Parts.SimpleInfoParent);
			_scrollView = GetPart<UIScrollView>(Parts.SimpleInfoParent);
        }
        
        /// <summary>
        /// Order matters here: old rows are cleared first, the spring is stopped so leftover spring
        /// motion does not move the panel, and NoData is fetched before Refresh shows or hides it.
        /// The scroll watcher starts only after the rows it recycles exist.
        /// </summary>
        public override void OpenView()
        {
            //한번 보고 나올때 List Clear 여부
            if (isListClear == true)
            {
                // Clears only when something is held, so an already empty viewer skips the child
                // removal.
                if(_simpleInfoList.Count > 0 || _dataList.Count > 0)
                    ClearAllDataList();
            }

            base.OpenView();
            _scrollView.DisableSpring();
            UI.RemoveAllChildObject(_simpleViewParent);

            if (null != GetPart<GameObject>(Parts.NoData))
            {
                _noData = GetPart<GameObject>(Parts.NoData);
            }
            Refresh();
            
            // A new watcher coroutine is started on every open.
            StartCoroutine(UpdateListViewer(_scrollPanel, _scrollView));
        }

        /// <summary>
        /// Stops the spring and zeroes the scroll momentum so the panel does not keep drifting
        /// after the view closes.
        /// </summary>
        public override void CloseView()
        {
             _scrollView.DisableSpring();

            StopCoroutine("UpdateListViewer");
            _scrollView.currentMomentum = Vector3.zero;

            base.CloseView();
        }

		/// <summary>
		/// Stores the list and rebuilds the rows in one call, which lets a network reply handler do
		/// both at once.
		/// </summary>
		public void SetDataListWithRefresh<T>(ResponsePacketType type, List<T> dataList) where T : DataStructBase
		{
			SetDataList<T>(type, dataList);
			Refresh();
		}

        /// <summary>
        /// Copies each element into _dataList in order, replacing any previous contents. A null
        /// list leaves both the old data and the old list type untouched, while an empty list still
        /// clears the data.
        /// </summary>
        public void SetDataList<T>(ResponsePacketType type, List<T> dataList) where T : DataStructBase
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

            _listViewType = type;            
        }		

        /// <summary>
        /// Takes effect on the next Refresh. With colCount above 1 the rows form a grid, and the
        /// coroutine moves a whole line of colCount rows at a time.
        /// </summary>
        public virtual void SetSimpleInfoGap(int heightGap, int colCount = 1)
        {
            _itemHeightGap = heightGap;
            _colCount = colCount;
        }

        /// <summary>
        /// Destroys the row objects under the parent and empties both lists; _listViewType is kept.
        /// </summary>
        public virtual void ClearAllDataList()
        {
            UI.RemoveAllChildObject(_simpleViewParent);
            _simpleInfoList.Clear();
            _dataList.Clear();
        }

        /// <summary>
        /// Rebuilds all rows starting from the first data item. For a 600-unit panel and a gap of
        /// 93, 600/93 truncates to 6 visible lines, so 9 lines are cached and at most 9 times
        /// _colCount prefabs are built, even when _dataList holds hundreds of items.
        /// </summary>
        public virtual void Refresh()
        {
            int viewLineCount = (int)(_scrollPanel.GetViewSize().y / _itemHeightGap); //화면상에서 보여지는 데이터의 갯수
            _itemCachedLine = viewLineCount + 3; //화면에서 벗어난 공간에 있을 여유분 2줄+1
            _itemMakingCount = 0; //이미 생성된 데이터 갯수

            if (_dataList == null)
                return;

            #region clear previous data
            UI.RemoveAllChildObject(_simpleViewParent);
            _simpleInfoList.Clear();
            #endregion

            // NoMemberLabel is optional; when present it shows a fixed message for an empty list
            // and is blanked otherwise.
            if(null != GetPart<UILabel>(Parts.NoMemberLabel))
            {
                if(_dataList.Count <= 0)
                {
                    GetPart<UILabel>(Parts.NoMemberLabel).text = "Requested does not exist.";
                }
                else
                {
                    GetPart<UILabel>(Parts.NoMemberLabel).text = string.Empty;
                }
            }

            int itemCount = 0;
            // Builds _itemCachedCount rows, or fewer when the data is shorter, so no row is
            // created without data.
            _itemMakingCount = _itemCachedCount;

            if (_dataList.Count < _itemCachedCount)
                _itemMakingCount = _dataList.Count;

            for (int i = 0; i < _itemMakingCount; i++)
            {
                DataStructBase data = _dataList[i];
                SimpleInfoBase info = null;

                var simpleInfoName = _listViewType.ToString();
                // Each row is instantiated under the row parent, and its component is fetched by
                // the same type name; the cast requires that component to derive from
                // SimpleInfoBase.
                var go = ResourceLoader.CreatePrefab("UI/SimpleInfo/", (simpleInfoName + ".prefab"), _simpleViewParent.transform);
                info = (SimpleInfoBase)go.GetComponent(simpleInfoName);

                info.SetSimpleInfo(data);
                // Every row reports taps back to this viewer, which forwards them to the callback
                // set by SetSimpleInfoFunc.
                info.SetSimpleInfoFuncUnit(RunSimpleInfoFunc);

                SetInfoPosition(info, itemCount);

                _simpleInfoList.Add(info);
                itemCount++;
            }

            // Returns the scroll view to its start after the rebuild, so the clip offset counts
            // lines from the first row again.
            GetPart<UIScrollView>(Parts.SimpleInfoParent).ResetPosition();
            
            if (_isListAnimation == true)
            {
                UIDirectionHandler.ListViewerDirection(_simpleInfoList);
            }
            
            // NoData is shown only when the data list is empty.
            if (null != GetPart<GameObject>(Parts.NoData))
            {
                _noData = GetPart<GameObject>(Parts.NoData);
                if (_dataList.Count <= 0)
                {
                    _noData.SetActive(true);
                }
                else
                {
                    _noData.SetActive(false);
                }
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
		/// Runs once per frame until stopped, and acts only when the panel reports a constrain
		/// offset and the view scrolls vertically. It turns the clip offset into a count of lines
		/// scrolled past the top: with a gap of 100, a clip offset y of -250 gives 1 line and -50
		/// gives 0. Each line that newly passed the top sends its row to the bottom, and each line
		/// scrolled back into view is rebound in place.
		/// </summary>
		public IEnumerator UpdateListViewer(UIPanel panel, UIScrollView scrollView)
		{
			while(true)
			{
				Vector3 constraint = panel.CalculateConstrainOffset(scrollView.bounds.min, scrollView.bounds.max);

				if(constraint.sqrMagnitude > 0.1f && scrollView.shouldMoveVertically == true)
				{
                    float panelOffsetHeight = panel.clipOffset.y + _itemHeightGap; //하나 이상의 줄이 완전히 짤렸는지 체크하기 위해 패널의 높이를 보정
                    int offsetLineCount = - ((int)panelOffsetHeight / (int)_itemHeightGap); //패널의 Top에서 벗어난 데이터의 줄 수를 구함                  

                    // Scrolling down: every line from the previous count + 1 up to the new count
                    // is handled, so a fast fling that skips several lines in one frame still
                    // recycles all of them.
                    if (offsetLineCount > _preOffsetLineCount)
                    {
                        for (int i = _preOffsetLineCount + 1; i <= offsetLineCount; i++)
                        {
                            int offsetOrderCount = i * _colCount;
                            LoadRecycleItem(offsetOrderCount, true);
                        }
                        _preOffsetLineCount = offsetLineCount;
                    }
                    else if (offsetLineCount < _preOffsetLineCount)
                    {
                        // Scrolling up: lines are restored one at a time from the previous count -
                        // 1 down to the new count.
                        for (int i = _preOffsetLineCount - 1; i >= offsetLineCount; i--)
                        {
                            int offsetOrderCount = i * _colCount;
                            LoadRecycleItem(offsetOrderCount, false);
                        }
                        _preOffsetLineCount = offsetLineCount;
                    }				
				}

				yield return null;
			}
		}

        /// <summary>
        /// Moves the row slot tied to one line. Downward, with one column and 8 cached rows,
        /// offsetOrderCount 1 gives line index 1, slot 0 and data index 8, so the row that showed
        /// item 0 now shows item 8 below the last row; offsetOrderCount 9 then moves slot 0 on to
        /// item 16.
        /// </summary>
        void LoadRecycleItem(int offsetOrderCount, bool isLowerData)
        {
            #region calculate move
            //패널에서 벗어난 데이터의 밑에 있는 데이터를 찾아야함
            //offsetOrderCount 밑에 있는 데이터가 도래할 _simpleInfoList 배열 내의 index 값을 구함
            int offsetLineIndex = (offsetOrderCount - _colCount) / _itemCachedCount + 1;
            int currentSimpleInfoIndex = (offsetOrderCount - _colCount) % _itemCachedCount;
            int _loadedDataIndex = currentSimpleInfoIndex + (_itemCachedCount * offsetLineIndex); //패널에서 벗어난 데이터 밑에 있는 데이터의 _dataList 배열 내의 index 값

            // Scrolling back up needs the line that came back into view, so its data index is
            // offsetOrderCount itself and its slot is that index modulo _itemCachedCount.
            if (!isLowerData)
            {
                currentSimpleInfoIndex = offsetOrderCount % _itemCachedCount;
                _loadedDataIndex = offsetOrderCount;
            }

            // A negative slot comes from a negative line count, because C# keeps the sign in both
            // / and %; such lines are skipped.
            if (currentSimpleInfoIndex < 0)
            {
                return;
            }

            // Past the end of the data nothing moves, so the rows at the bottom of a short list
            // stay where they are.
            if (_loadedDataIndex >= _dataList.Count)
            {
                return;
            }
            #endregion

            #region move data
            for (int i = 0; i < _colCount; i++)
            {
                SimpleInfoBase currentSimpleInfo = _simpleInfoList[currentSimpleInfoIndex + i];
                // In a grid the last line can be partly filled; columns beyond the data are hidden
                // rather than destroyed, and are shown again once they receive data.
                if ((_loadedDataIndex + i) >= _dataList.Count)
                {
                    currentSimpleInfo.gameObject.SetActive(false);
                }
                else
                {
                    currentSimpleInfo.gameObject.SetActive(true);
                    DataStructBase setData = _dataList[_loadedDataIndex + i];
                    currentSimpleInfo.SetSimpleInfo(setData);
                }

                // Position follows the data index, so a recycled row lands exactly where its new
                // item belongs.
                SetInfoPosition(currentSimpleInfo, _loadedDataIndex + i);
            }
            #endregion
        }

        /// <summary>
        /// Asks the server for the profile of the row selected last, SimpleInfoBase.current. With
        /// nothing selected it logs and stops; a user id below 1 is only logged, and the request is
        /// still sent.
        /// </summary>
        protected void RequestUserInfo()
        {
            if (null == SimpleInfoBase.current)
            {
                Debug.LogWarning("No select simpleInfo");
                return;
            }

            if (SimpleInfoBase.current.userId < 1)
            {
                Debug.LogWarning("Wrong user Id : " + SimpleInfoBase.current.userId);
            }

            Request msg = new Request();
            msg.user_id = SimpleInfoBase.current.userId;

            // The reply goes to ResponseGetUserInfo, which reads SimpleInfoBase.current again, so
            // whatever is selected when the reply arrives is the one used.
            SendGameServer(C2S_Command.GET_USER_INFO, msg, ResponseGetUserInfo);
        }
        
        /// <summary>
        /// Passed to every row in Refresh; it does nothing until SetSimpleInfoFunc has stored a
        /// callback.
        /// </summary>
        public void RunSimpleInfoFunc()
        {
            if (_simpleInfoFunc != null)
            {
                _simpleInfoFunc();
            }
        }

        /// <summary>
        /// Replaces any earlier callback; the league viewers store RequestUserInfo here on each
        /// ranking request.
        /// </summary>
        public void SetSimpleInfoFunc(EventDelegate.Callback func)
        {
            _simpleInfoFunc = func;
        }

        /// <summary>
        /// Builds the visited user's data and deck from the reply, opens the visit view and passes
        /// three flags. For guild member lists, the viewer counts as admin if _isAdmin is set or if
        /// the player's own guild rank is not None and is at or before Officer in GuildMemberLevel
        /// order. The target is judged by the same test on the selected row's data. Every other
        /// list type passes false for all three flags.
        /// </summary>
        public virtual void ResponseGetUserInfo(creatures.Response msg)
        {
            UserData user = new UserData(msg.user_info);
            user._userId = SimpleInfoBase.current.userId;

            FormationDeck deck = new FormationDeck(msg.user_info.creature_list);

            VisitUIView targetView = (VisitUIView)GetView(ViewNo.VisitUIView);
            targetView.OpenView();

            if (_listViewType == ListViewerBase.ResponsePacketType.GuildMemberSimpleInfo)
            {
                bool isGuildAdmin = _isAdmin;
                if (isGuildAdmin == false)
                {
                    if (GSingleton<StorageUser>.instance.guildData.memberType != GuildMemberLevel.None &&
                        GSingleton<StorageUser>.instance.guildData.memberType <= GuildMemberLevel.Officer)
                    {
                        isGuildAdmin = true;
                    }
                }

                bool isTarget_Admin = false;
                // Casts the selected row to GuildMemberSimpleInfo holding UserData, which matches
                // rows built for the GuildMemberSimpleInfo type.
                GuildMemberSimpleInfo info = (GuildMemberSimpleInfo)SimpleInfoBase.current;
                UserData ud = (UserData)info.infoData;
                if (ud._memberLevel != GuildMemberLevel.None && ud._memberLevel <= GuildMemberLevel.Officer)
                {
                    isTarget_Admin = true;
                }

                targetView.SetVisitView(user, deck, msg.user_info.guild_mark, true, isGuildAdmin, isTarget_Admin);
            }
            else
            {
                targetView.SetVisitView(user, deck, msg.user_info.guild_mark, false, false, false);
            }


        }
        #endregion

        /// <summary>
        /// True only when at least one row exists and the row parent has exactly as many children
        /// as the list holds, for example 9 rows and 9 children.
        /// </summary>
        public bool IsMakeCompleteSimpleInfo()
        {
            if (_simpleInfoList == null)
                return false;

            if (_simpleInfoList.Count == 0)
                return false;

            if (_simpleInfoParentTransform.childCount == 0)
                return false;

            if (_simpleInfoList.Count == _simpleInfoParentTransform.childCount)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

    }
}
