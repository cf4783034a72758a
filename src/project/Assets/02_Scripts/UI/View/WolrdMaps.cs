/*
 * Builds and animates a zoomable world map whose regions and dungeons are child objects identified
 * by numbers in their names. SetWorldMap visits each region node, matches it with the player's
 * stored region and dungeon data, and sets its labels, stars, lock greyscale, badges and click
 * handlers. Clicking a region runs RegionZoomIn, which records the current region, pans and scales
 * the map to twice its size and routes the back key to RegionZoomOut, which undoes all of it.
 * MoveRegion pans between regions while zoomed and finishes through CompleteMove and a delayed
 * PrevRegionSetting; _isMove blocks zoom-out until then. Dungeon clicks open either a lock popup
 * or the supporter selection view, and region clear rewards go from a popup to a server request to
 * a full SetWorldMap rebuild.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using creatures;

namespace Creatures
{
    public class WorldMaps : MonoBehaviour
    {
        /// <summary>
        /// Direct children of this object. The Parts values are used as the keys, so this
        /// dictionary must hold keys 0, 1 and 99 or Awake and SetWorldMap throw
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<int, GameObject> _dicParts;
        /// <summary>
        /// Each enum value is the key of a child in a GetUIChildList dictionary. The container
        /// groups are set to 99 so they are looked up with that key rather than by their place in
        /// the list.
        /// </summary>
        private enum Parts { WorldBackground, WorldForeground, RegionGroup = 99 }
        private enum RegionParts { RegionBackground, RegionInfoGroup, DungeonGroup = 99 }
        private enum RegionInfoParts { RegionIcon, RegionName, RegionState, RegionStar, RegionEvent, RegionReward, RegionLastEffect, RegionTime }
        /// <summary>
        /// Star01 to Star03 must stay consecutive values (1, 2, 3), because SetWorldMap loops over
        /// them as a plain integer range when it colours stars.
        /// </summary>
        private enum DungeonParts { DropCreatureIcon, Star01, Star02, Star03, BossPortrait, RankLimit, LockIcon, LastEffect, AdventDifficulty, DropItemIcon, AdventClear }

        private GameObject _worldMapBackground;
        private GameObject _worldMapForeground;
        /// <summary>
        /// Region node objects, rebuilt by every SetWorldMap call. The zoom, move and button-lookup
        /// methods all index into it, so SetWorldMap must run before any of them.
        /// </summary>
        private Dictionary<int, GameObject> _regionGroup;

        /// <summary>
        /// Region numbers in the order SetWorldMap accepted them. RegionZoomIn and MoveRegion use a
        /// position in this list as the position of the matching node in _regionGroup.
        /// </summary>
        private List<int> _regionIndexList = new List<int>();
        /// <summary>
        /// Cleared at the start of each unlocked region's dungeon pass, so after SetWorldMap it
        /// holds only the dungeons of the last region that was processed.
        /// </summary>
        private List<int> _dungeonIndexList = new List<int>();

        /// <summary>
        /// Set by RegionZoomIn and cleared by RegionZoomOut. Each method returns early when the
        /// flag already has the value it would set, so repeated clicks or back presses are ignored.
        /// </summary>
        private bool _isZoomIn;
        /// <summary>
        /// Set when the map hands over to the supporter selection view. OnEnable reads it once to
        /// put the zoom-out back handler back in place.
        /// </summary>
        private bool _isDungeonSelect = false;
        /// <summary>
        /// Set by SetRegionZoomIn. CompleteScale reads it so the supporter view opens only after
        /// the zoom animation has finished, and then clears it.
        /// </summary>
        private bool _isOpenSupportView = false;
        /// <summary>
        /// Unzoomed scale, captured in Awake. Zoom-in divides world positions by it and zoom-out
        /// scales back to it. It stays zero until Awake runs, so zooming before then divides by
        /// zero.
        /// </summary>
        private Vector3 _baseWorldMapScale = Vector3.zero;

        /// <summary>
        /// Position in _regionGroup of the zoomed region, or -1 when the map is not zoomed.
        /// RegionZoomOut reads it to tell which node it should leave as tweened.
        /// </summary>
        private int _selectIndex = -1;

        /// <summary>
        /// Region number whose clear reward is being claimed. It is carried from the popup to the
        /// request and then to the response handler, which sets it back to -1.
        /// </summary>
        private int _rewardRegionIndex = -1;

        /// <summary>
        /// True from MoveRegion until PrevRegionSetting runs, so RegionZoomOut cannot start while a
        /// pan is still under way.
        /// </summary>
        private bool _isMove = false;

        /// <summary>
        /// Child parts of the region being left during a move. PrevRegionSetting hides them once
        /// the pan has finished.
        /// </summary>
        private Dictionary<int, GameObject> _moveRegionChild = new Dictionary<int, GameObject>();
        /// <summary>
        /// Icon sprite name of the move target, captured in MoveRegion and passed to the info panel
        /// later, in PrevRegionSetting.
        /// </summary>
        private string _regionIconName = string.Empty;
        /// <summary>
        /// Position of the region being left in _regionIndexList, and therefore in _regionGroup. If
        /// the region is not found it keeps its previous value.
        /// </summary>
        private int _nowIndex = -1;

        public bool isZoomIn
        {
            // Read-only, so outside code can check zoom state without changing it.
            get { return _isZoomIn; }
        }

        public void Awake()
        {
            // Caches the background and foreground here. Region nodes are only read later, in
            // SetWorldMap.
            _dicParts = UI.GetUIChildList<GameObject>(gameObject);
            _worldMapBackground = _dicParts[(int)Parts.WorldBackground];
            _worldMapForeground = _dicParts[(int)Parts.WorldForeground];

            // Captured before any tween changes the scale, so later zoom maths and zoom-out use
            // the unzoomed size.
            _baseWorldMapScale = transform.localScale;
        }

        /// <summary>
        /// Runs when the map object is shown again after the dungeon or supporter flow. It puts
        /// back the RegionZoomOut back-key handler that was cleared when the flow started.
        /// </summary>
        public void OnEnable()
        {
            if (true == _isDungeonSelect)
            {
                // Cleared right away, so later enables that do not follow a dungeon selection
                // leave back-key handling alone.
                _isDungeonSelect = false;

                ContentsViewBase._backController.isNotBackKey = true;
                if (null != ContentsViewBase._backController)
                {
                    ContentsViewBase._backController.SetBackDelegate(RegionZoomOut);
                }
            }
        }

        /// <summary>
        /// Rebuilds every region and dungeon node from stored player data. The map opens unzoomed,
        /// with no back delegate. Click handlers are appended to each button's onClick list on
        /// every call.
        /// </summary>
        public void SetWorldMap()
        {
            ContentsViewBase._backController.isNotBackKey = false;
            if (null != ContentsViewBase._backController)
            {
                ContentsViewBase._backController.SetBackDelegate(null);
            }

            _worldMapForeground.SetActive(true);

            // Region nodes are read again on each call, so the lookups below always use the
            // current children.
            _regionGroup = UI.GetUIChildList<GameObject>(_dicParts[(int)Parts.RegionGroup]);

            string[] tempSplit;
            int regionIndex = 0;

            _regionIndexList.Clear();

            RegionSimpleData regionData = null;

            Dictionary<int, GameObject> regionChild = null;
            Dictionary<int, GameObject> regionInfoChild = null;
            Dictionary<int, GameObject> dungeonChild = null;
            Dictionary<int, GameObject> dungeonList = null;

            DungeonSimpleData dungeonData = null;

            List<RegionSimpleData> regionList = new List<RegionSimpleData>();
            Dictionary<int, DungeonSimpleData> targetDungeonList = new Dictionary<int, DungeonSimpleData>();

            RegionType regionType = RegionType.Normal;

            int worldIndex;
            // Picks the world whose prefab folder holds the greyscale atlases. A hell world
            // follows its toggle link once, a hard world follows it twice, and any other type uses
            // the current world number as it is.
            if (TableWorld.GetType(GSingleton<StorageDungeon>.instance.currentWorldNo) == WorldType.HellWorld)
                worldIndex = TableWorld.GetLinkedToggleWorld(GSingleton<StorageDungeon>.instance.currentWorldNo);
            else if (TableWorld.GetType(GSingleton<StorageDungeon>.instance.currentWorldNo) == WorldType.HardWorld)
                worldIndex = TableWorld.GetLinkedToggleWorld(TableWorld.GetLinkedToggleWorld(GSingleton<StorageDungeon>.instance.currentWorldNo));
            else
                worldIndex = GSingleton<StorageDungeon>.instance.currentWorldNo;

            // Each pass configures one region node. Advent nodes with no stored data are skipped
            // with continue, while a missing non-advent region ends the whole loop with break.
            for (int index = 0; index < _regionGroup.Count; index++)
            {
                regionChild = UI.GetUIChildList<GameObject>(_regionGroup[index]);
                regionInfoChild = UI.GetUIChildList<GameObject>(regionChild[(int)RegionParts.RegionInfoGroup]);

                // Node names are split on '_'. Token 2 is the region number and, for advent nodes,
                // token 3 is an elemental name; for example, tokens "A", "B", "12", "Fire" give
                // region 12 with element Fire. Fewer tokens, or a non-numeric token 2, throw.
                tempSplit = _regionGroup[index].name.Split('_');
                regionIndex = int.Parse(tempSplit[2]);

                regionType = TableRegion.GetType(regionIndex);

                // Chooses the player's stored list for this region type. A type not listed here,
                // such as Tutorial, keeps the list chosen in the previous pass, or the empty list
                // on the first pass.
                if (regionType == RegionType.Normal)
                    regionList = GSingleton<StorageUser>.instance.normalRegionList;
                else if (regionType == RegionType.Hard)
                    regionList = GSingleton<StorageUser>.instance.hardRegionList;
                else if (regionType == RegionType.Hell)
                    regionList = GSingleton<StorageUser>.instance.hellRegionList;
                else if (regionType == RegionType.Ruins)
                    regionList = GSingleton<StorageUser>.instance.ruinsRegionList;
                else if (regionType == RegionType.Advent)
                    regionList = GSingleton<StorageUser>.instance.adventRegionList;

                // Advent nodes are matched by element rather than by number. The first stored
                // advent region whose elemental name equals token 3, ignoring case, supplies both
                // the data and the region number that is used from here on.
                if (regionType == RegionType.Advent)
                {
                    //원소속성에 해당하는 영역인지 확인
                    regionData = null;
                    for (int i = 0; i < regionList.Count; i++)
                    {
                        if (string.Equals(tempSplit[3], TableRegion.GetElemental(regionList[i].regionNo).ToString(), StringComparison.OrdinalIgnoreCase))
                        {
                            regionData = regionList[i];
                            regionIndex = regionData.regionNo;
                            break;
                        }
                    }
                    // No advent region of this element is stored. The node is greyed, its labels
                    // are hidden, it gets no click handler and it is left out of _regionIndexList.
                    if (regionData == null)
                    {
                        // The first sprite of the node and the first sprite of its info group are
                        // both greyed, using the resolved world's atlas folder.
                        Util.ATLAS.ChangeAtlasGrayscale(UI.GetUIChildList<UISprite>(_regionGroup[index])[0], TableWorld.GetWorldPrefabFolderName(worldIndex) + "/", true);

                        GameObject dummyRegion = UI.GetUIChildList<GameObject>(_regionGroup[index])[(int)RegionParts.RegionInfoGroup];

                        Util.ATLAS.ChangeAtlasGrayscale(UI.GetUIChildList<UISprite>(dummyRegion)[0], TableWorld.GetWorldPrefabFolderName(worldIndex) + "/", true);
                        UI.GetUIChildList<GameObject>(dummyRegion)[(int)RegionInfoParts.RegionName].SetActive(false);
                        UI.GetUIChildList<GameObject>(dummyRegion)[(int)RegionInfoParts.RegionState].SetActive(false);
                        UI.GetUIChildList<GameObject>(dummyRegion)[(int)RegionInfoParts.RegionStar].SetActive(false);
                        UI.GetUIChildList<GameObject>(dummyRegion)[(int)RegionInfoParts.RegionEvent].SetActive(false);
                        UI.GetUIChildList<GameObject>(dummyRegion)[(int)RegionInfoParts.RegionReward].SetActive(false);
                        UI.GetUIChildList<GameObject>(dummyRegion)[(int)RegionInfoParts.RegionTime].SetActive(false);
                        UISprite regionStatus = UI.GetUIChildList<UISprite>(dummyRegion)[(int)RegionInfoParts.RegionState];

                        // Sets the clear sprite on the state icon, which was hidden just above.
                        Util.ATLAS.ChangeImageTextAtlas(regionStatus, "ui_dungeon_image_font_01", "icon_clear");
                        continue;
                    }
                }
                else
                {
                    // When the node is the tutorial start region, a new data entry for it is
                    // appended to the stored list, so the search below finds it.
                    if (TableInitData.GetStartTutorialRegionNo(1) == regionIndex)
                    {
                        regionList.Add(new RegionSimpleData(regionIndex));
                    }

                    //일반, 어려움, 지옥 지역일 경우
                    //지역 Lock 무조건 처리해줘야 함
                    regionData = null;
                    // Linear search by region number. The first match wins.
                    for (int indexA = 0; indexA < regionList.Count; indexA++)
                    {
                        if (regionIndex == regionList[indexA].regionNo)
                        {
                            regionData = regionList[indexA];
                            break;
                        }
                    }
                    // Leaving the loop here means this node and every later node stay
                    // unconfigured, so the order of the nodes decides which regions appear.
                    if (null == regionData)
                    {
                        break;
                    }
                }

                // Its position in this list is what RegionZoomIn and MoveRegion later use as a
                // _regionGroup position.
                _regionIndexList.Add(regionIndex);

                // Short fades that show the info group and hide the dungeon group, so the map
                // starts out unzoomed.
                TweenAlpha.Begin(regionChild[(int)RegionParts.RegionInfoGroup], 0.1f, 1f);
                TweenAlpha.Begin(regionChild[(int)RegionParts.DungeonGroup], 0.1f, 0f);

                {
                    // The region name comes from the table by the resolved region number, so
                    // advent nodes show the name of the stored region, not of the number in the
                    // node name.
                    regionInfoChild[(int)RegionInfoParts.RegionName].GetComponent<UILabel>().text = TableRegion.GetRegionName(regionIndex);
                    regionInfoChild[(int)RegionInfoParts.RegionName].SetActive(true);

                    // NGUI finds RegionZoomIn by its name, so renaming that method breaks the
                    // binding without a compile error. Parameter 0 is the node position and
                    // parameter 1 is the advent list position, or -1.
                    EventDelegate eventDelegate = new EventDelegate(this, "RegionZoomIn");
                    eventDelegate.parameters[0].value = index;

                    if (regionType == RegionType.Advent)
                    {
                        // Finds the position of this region number in _regionIndexList, and the
                        // last match wins. For example, if the list is [5, 9] and the region is 9,
                        // parameter 1 becomes 1.
                        for (int j = 0; j < _regionIndexList.Count; j++)
                        {
                            if (regionIndex == _regionIndexList[j])
                            {
                                eventDelegate.parameters[1].value = j;
                            }
                        }
                    }

                    else
                        eventDelegate.parameters[1].value = -1;

                    // Appended, not replaced, so each SetWorldMap call adds to the button's
                    // existing onClick list.
                    EventDelegate.Add(_regionGroup[index].GetComponent<UIButton>().onClick, eventDelegate);

                    if (regionType == RegionType.Advent)
                    {
                        GameObject region = UI.GetUIChildList<GameObject>(_regionGroup[index])[(int)RegionParts.RegionInfoGroup];
                        //시작날짜, 마감날짜 넣어주기

                        System.DateTime bastTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);

                        // startTime and endTime are read as seconds since the Unix epoch in UTC
                        // and then turned into local time. For example, 86400 is one day after the
                        // epoch.
                        DateTime startTime = bastTime.AddSeconds(regionData.startTime).ToLocalTime();
                        DateTime endTime = bastTime.AddSeconds(regionData.endTime).ToLocalTime();

                        // The label is year.month.day ~ year.month.day, with month and day not
                        // zero-padded.
                        UI.GetUIChildList<UILabel>(region)[(int)RegionInfoParts.RegionTime].text =
                            Util.Text.StringFormat(new string[] {
                            startTime.Year.ToString(),
                            ".",
                            startTime.Month.ToString(),
                            ".",
                            startTime.Day.ToString(),
                            " ~ ",
                            endTime.Year.ToString(),
                            ".",
                            endTime.Month.ToString(),
                            ".",
                            endTime.Day.ToString() });
                    }

                    // The clear, new or lock state is shown only for story-type regions. Every
                    // other type hides the state icon.
                    if (regionType == RegionType.Normal || regionType == RegionType.Hard || regionType == RegionType.Hell || regionType == RegionType.Tutorial)
                    {
                        Util.ATLAS.ChangeImageTextAtlas(regionInfoChild[(int)RegionInfoParts.RegionState].GetComponent<UISprite>(), "ui_dungeon_image_font_01", "icon_clear");
                        regionInfoChild[(int)RegionInfoParts.RegionState].SetActive(true);
                        // Cleared shows the clear icon. New and None show the new icon, start the
                        // icon's scale tween and show the last effect. Lock hides the state, greys
                        // the icon and background, and sends clicks to LockIsRegion.
                        if (regionData.state == RegionState.Cleared)
                        {
                            regionInfoChild[(int)RegionInfoParts.RegionState].GetComponent<UISprite>().spriteName = "icon_clear";
                        }
                        else if (regionData.state == RegionState.New || regionData.state == RegionState.None)
                        {
                            regionInfoChild[(int)RegionInfoParts.RegionState].GetComponent<UISprite>().spriteName = "icon_new";
                            regionInfoChild[(int)RegionInfoParts.RegionIcon].GetComponent<TweenScale>().enabled = true;
                            regionInfoChild[(int)RegionInfoParts.RegionLastEffect].SetActive(true);
                        }
                        else if (regionData.state == RegionState.Lock)
                        {
                            regionInfoChild[(int)RegionInfoParts.RegionState].SetActive(false);
                            Util.ATLAS.ChangeAtlasGrayscale(regionInfoChild[(int)RegionInfoParts.RegionIcon].GetComponent<UISprite>(), TableWorld.GetWorldPrefabFolderName(worldIndex) + "/", true);
                            Util.ATLAS.ChangeAtlasGrayscale(regionChild[(int)RegionParts.RegionBackground].GetComponent<UISprite>(), TableWorld.GetWorldPrefabFolderName(worldIndex) + "/", true);
                            // Clearing onClick removes the RegionZoomIn delegate added above, so a
                            // locked region cannot be zoomed into.
                            _regionGroup[index].GetComponent<UIButton>().onClick.Clear();
                            EventDelegate.Add(_regionGroup[index].GetComponent<UIButton>().onClick, LockIsRegion);
                        }
                    }
                    else
                    {
                        regionInfoChild[(int)RegionInfoParts.RegionState].SetActive(false);
                    }


                    if (regionType == RegionType.Normal || regionType == RegionType.Hard || regionType == RegionType.Hell || regionType == RegionType.Tutorial)
                    {
                        // Follows the linked dungeon chain from the region's start dungeon, taking
                        // GetDungeonCount steps and adding the stored stars of each dungeon. For
                        // example, 4 dungeons with 3, 2, 0 and no entry show "5/12", because each
                        // dungeon counts for 3.
                        int temp = TableRegion.GetStartDungeonNo(regionIndex);
                        int totalStarCount = 0;
                        for (int indexA = 0; indexA < TableRegion.GetDungeonCount(regionIndex); indexA++)
                        {
                            if (GSingleton<StorageUser>.instance.starCountList.ContainsKey(temp))
                            {
                                totalStarCount += GSingleton<StorageUser>.instance.starCountList[temp];
                            }
                            temp = TableDungeon.GetLinkedDungeonNo(temp);
                        }

                        regionInfoChild[(int)RegionInfoParts.RegionStar].GetComponent<UILabel>().text = Util.Text.StringFormat(new string[] { totalStarCount.ToString(), "/", (TableRegion.GetDungeonCount(regionIndex) * 3).ToString() });
                    }
                    else
                    {
                        regionInfoChild[(int)RegionInfoParts.RegionStar].SetActive(false);
                    }

                    // Hidden by default and shown only for an active event region. Its first child
                    // label, if it has one, gets the localized "EVENT" text.
                    regionInfoChild[(int)RegionInfoParts.RegionEvent].SetActive(false);
                    if (GSingleton<StorageDungeon>.instance.IsActiveEventRegion(regionIndex))
                    {
                        regionInfoChild[(int)RegionInfoParts.RegionEvent].SetActive(true);

                        if (regionInfoChild[(int)RegionInfoParts.RegionEvent].transform.childCount > 0)
                        {
							Transform eventLabel = regionInfoChild[(int)RegionInfoParts.RegionEvent].transform.GetChild(0);
							if ( eventLabel )		
							{
								UILabel label = eventLabel.GetComponent<UILabel>();
								if (label != null) 
									label.text = Localization.Get( "EVENT" );
							}
						}
                    }

                    // Hidden unless a clear reward is still unclaimed. The label reads "x" plus
                    // the gem count, and a click calls RewardClearRegionPopup by name with the
                    // region number.
                    regionInfoChild[(int)RegionInfoParts.RegionReward].SetActive(false);
                    if (GSingleton<StorageUser>.instance.IsNotRewardGetClearRegion(regionIndex))
                    {
                        regionInfoChild[(int)RegionInfoParts.RegionReward].SetActive(true);
                        UI.GetUIChildList<UILabel>(regionInfoChild[(int)RegionInfoParts.RegionReward].gameObject)[0].text = Util.Text.StringFormat(new string[] { "x", TableRegion.GetClearRewardGem(regionIndex).ToString() });
                        EventDelegate rewardEventDelegate = new EventDelegate(this, "RewardClearRegionPopup");
                        rewardEventDelegate.parameters[0].value = regionIndex;

                        EventDelegate.Add(regionInfoChild[(int)RegionInfoParts.RegionReward].GetComponent<UIButton>().onClick, rewardEventDelegate);
                    }

                    // Dungeon nodes are set up only for unlocked regions, so the dungeons of a
                    // locked region keep whatever state the prefab gives them.
                    if (regionData.state != RegionState.Lock)
                    {
                        dungeonList = UI.GetUIChildList<GameObject>(regionChild[(int)RegionParts.DungeonGroup]);

                        _dungeonIndexList.Clear();
                        int dungeonIndex = -1;
                        // Each pass configures one dungeon node. A dungeon that is not found in
                        // the target dictionary ends the pass for this region.
                        for (int i = 0; i < dungeonList.Count; i++)
                        {
                            // Advent regions show only as many nodes as their dungeonCount. For
                            // example, with a count of 3 and 5 nodes, nodes 3 and 4 are hidden and
                            // skipped.
                            if (regionType == RegionType.Advent)
                            {
                                if ((i + 1) > regionData.regionData.dungeonCount)
                                {
                                    dungeonList[i].gameObject.SetActive(false);
                                    continue;
                                }
                                else
                                    dungeonList[i].gameObject.SetActive(true);
                            }
                            // The dungeon number is token 2 of the node name. For advent regions
                            // it is replaced below.
                            tempSplit = dungeonList[i].name.Split('_');
                            dungeonIndex = int.Parse(tempSplit[2]);

                            // Story types use the stored dungeon dictionaries directly. Ruins and
                            // advent build their own dictionary from the table chain.
                            if (regionType == RegionType.Normal)
                            {
                                targetDungeonList = GSingleton<StorageUser>.instance.normalDungeonList;
                            }
                            else if (regionType == RegionType.Hard)
                            {
                                targetDungeonList = GSingleton<StorageUser>.instance.hardDungeonList;
                            }
                            else if (regionType == RegionType.Hell)
                            {
                                targetDungeonList = GSingleton<StorageUser>.instance.hellDungeonList;
                            }
                            else if (regionType == RegionType.Ruins || regionType == RegionType.Advent)
                            {
                                // Rebuilt for every node: the chain is walked from startDungeonNo
                                // for at most dungeonCount steps and stops at a negative link.
                                // Dictionary.Add throws if the chain repeats a dungeon.
                                targetDungeonList.Clear();
                                int nextDungeonId = regionData.regionData.startDungeonNo;
                                for (int j = 0; j < regionData.regionData.dungeonCount; j++)
                                {
                                    if (0 > nextDungeonId)
                                    {
                                        break;
                                    }

                                    dungeonData = new DungeonSimpleData(nextDungeonId);
                                    // Ruins: a rank below the open rank gives Lock; otherwise the
                                    // dungeon is Normal if it can be entered and NotEnter if not.
                                    // Advent has only two cases: Normal if it can be entered, Lock
                                    // if not.
                                    if (regionType == RegionType.Ruins)
                                    {
                                        if (TableDungeon.GetDungeonOpenRank(nextDungeonId) > GSingleton<StorageUser>.instance.rank)
                                        {
                                            dungeonData.state = DungeonState.Lock;
                                        }
                                        else
                                        {
                                            if (GSingleton<StorageUser>.instance.IsPossibleEnterRuinDungeon(regionIndex, nextDungeonId))
                                            {
                                                dungeonData.state = DungeonState.Normal;
                                            }
                                            else
                                            {
                                                dungeonData.state = DungeonState.NotEnter;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (GSingleton<StorageUser>.instance.IsPossibleEnterAdventDungeon(regionIndex, nextDungeonId))
                                        {
                                            dungeonData.state = DungeonState.Normal;
                                        }
                                        else
                                        {
                                            dungeonData.state = DungeonState.Lock;
                                        }
                                    }
                                    dungeonData.dungeonOpenRank = TableDungeon.GetDungeonOpenRank(nextDungeonId);
                                    targetDungeonList.Add(dungeonData.dungeonNo, dungeonData);
                                    nextDungeonId = TableDungeon.GetLinkedDungeonNo(nextDungeonId);
                                }

                                // Advent nodes take the i-th dungeon in the dictionary's
                                // enumeration order, whatever number their name holds. For
                                // example, with a chain of 201, 202, 203, node 1 gets 202.
                                if (regionType == RegionType.Advent)
                                {
                                    System.Collections.IDictionaryEnumerator enumerator = (System.Collections.IDictionaryEnumerator)targetDungeonList.GetEnumerator();
                                    int temp = 0;
                                    while (enumerator.MoveNext())
                                    {
                                        if (i == temp)
                                        {
                                            dungeonIndex = (int)enumerator.Key;
                                        }
                                        temp++;
                                    }
                                }
                            }
                            // If the chosen dungeon is missing from the target dictionary, this
                            // node and every later node of the region stay unconfigured.
                            _dungeonIndexList.Add(dungeonIndex);
                            if (targetDungeonList.ContainsKey(dungeonIndex))
                            {
                                dungeonData = targetDungeonList[dungeonIndex];
                            }
                            else
                            {
                                break;
                            }

                            // Both drop icons start hidden. SetRegionZoomIn shows one of them when
                            // a creature filter is given.
                            dungeonChild = UI.GetUIChildList<GameObject>(dungeonList[i]);
                            dungeonChild[(int)DungeonParts.DropCreatureIcon].SetActive(false);
                            dungeonChild[(int)DungeonParts.DropItemIcon].SetActive(false);
                            if (regionType == RegionType.Advent)
                            {
                                dungeonChild[(int)DungeonParts.AdventClear].SetActive(false);
                            }

                            // Locked dungeons are greyed and send clicks to LockIsDungeon. Ruins
                            // also show the lock icon, rank limit and difficulty.
                            if (dungeonData.state == DungeonState.Lock)
                            {
                                Util.ATLAS.ChangeAtlasGrayscale(dungeonList[i].GetComponent<UISprite>(), TableWorld.GetWorldPrefabFolderName(worldIndex) + "/", true);
                                EventDelegate.Add(dungeonList[i].GetComponent<UIButton>().onClick, LockIsDungeon);

                                if (regionType == RegionType.Ruins)
                                {
                                    dungeonChild[(int)DungeonParts.LockIcon].SetActive(true);

                                    GameObject difficulty = dungeonChild[(int)DungeonParts.AdventDifficulty];
                                    dungeonChild[(int)DungeonParts.RankLimit].SetActive(true);
                                    dungeonChild[(int)DungeonParts.AdventDifficulty].SetActive(true);
                                }
                            }
                            else if (dungeonData.state == DungeonState.NotEnter)
                            {
                                // Dungeons that cannot be entered are greyed and get no click
                                // handler, so clicking them does nothing.
                                Util.ATLAS.ChangeAtlasGrayscale(dungeonList[i].GetComponent<UISprite>(), TableWorld.GetWorldPrefabFolderName(worldIndex) + "/", true);

                                if (regionType == RegionType.Ruins)
                                {
                                    dungeonChild[(int)DungeonParts.LockIcon].SetActive(false);

                                    GameObject difficulty = dungeonChild[(int)DungeonParts.AdventDifficulty];
                                    dungeonChild[(int)DungeonParts.RankLimit].SetActive(false);
                                    dungeonChild[(int)DungeonParts.AdventDifficulty].SetActive(false);
                                }
                            }
                            else
                            {
                                // Enterable dungeons get normal colours and call EnterDungeon,
                                // found by name, with the dungeon number.
                                Util.ATLAS.ChangeAtlasGrayscale(dungeonList[i].GetComponent<UISprite>(), TableWorld.GetWorldPrefabFolderName(worldIndex) + "/", false);

                                EventDelegate tempEventDelegate = new EventDelegate(this, "EnterDungeon");
                                tempEventDelegate.parameters[0].value = dungeonIndex;
                                EventDelegate.Add(dungeonList[i].GetComponent<UIButton>().onClick, tempEventDelegate);

                                if (regionType == RegionType.Ruins)
                                {
                                    dungeonChild[(int)DungeonParts.LockIcon].SetActive(false);

                                    dungeonChild[(int)DungeonParts.RankLimit].SetActive(false);
                                    dungeonChild[(int)DungeonParts.AdventDifficulty].SetActive(false);
                                }
                            }

                            // Advent nodes hide the lock icon, show the difficulty text from the
                            // dungeon data and show the clear mark when the player has cleared the
                            // dungeon.
                            if (regionType == RegionType.Advent)
                            {
                                dungeonChild[(int)DungeonParts.LockIcon].SetActive(false);

                                dungeonChild[(int)DungeonParts.AdventDifficulty].GetComponent<UILabel>().text = dungeonData.dungeonData.dungeonDifficulty;

                                if (GSingleton<StorageUser>.instance.IsClearAdventDungeon(regionIndex, dungeonIndex))
                                {
                                    dungeonChild[(int)DungeonParts.AdventClear].SetActive(true);
                                }
                                else if (GSingleton<StorageUser>.instance.IsClearAdventDungeon(regionIndex, dungeonIndex))
                                {
                                    dungeonChild[(int)DungeonParts.AdventClear].SetActive(false);
                                }
                            }

                            // Ruins show their open rank in the rank limit label. The boss
                            // portrait is hidden here, but the portrait step below shows it again
                            // unless the board name contains "none".
                            if (regionType == RegionType.Ruins)
                            {
                                GameObject limitRank = dungeonChild[(int)DungeonParts.RankLimit];
                                limitRank.GetComponent<UILabel>().text = dungeonData.dungeonOpenRank.ToString();
                                dungeonChild[(int)DungeonParts.BossPortrait].SetActive(false);
                            }

                            // A dungeon with no stored entry counts as 0 stars.
                            int starCount = 0;
                            if (GSingleton<StorageUser>.instance.starCountList.ContainsKey(dungeonIndex))
                            {
                                starCount = GSingleton<StorageUser>.instance.starCountList[dungeonIndex];
                            }

                            // All three stars are greyed first, then the first starCount of them
                            // get their colour back.
                            for (int indexA = (int)DungeonParts.Star01; indexA <= (int)DungeonParts.Star03; indexA++)
                            {
                                Util.ATLAS.ChangeAtlasGrayscale(dungeonChild[indexA].GetComponent<UISprite>(), TableWorld.GetWorldPrefabFolderName(worldIndex) + "/", true);
                            }

                            // A star is coloured when its value is at most Star01 + starCount − 1.
                            // For example, 2 stars colour Star01 (1) and Star02 (2) and leave
                            // Star03 (3) grey. With 0 stars the limit is below Star01, so all stay
                            // grey.
                            for (int indexA = (int)DungeonParts.Star01; indexA <= (int)DungeonParts.Star03; indexA++)
                            {
                                if (indexA <= (int)DungeonParts.Star01 + (starCount - 1))
                                {
                                    Util.ATLAS.ChangeAtlasGrayscale(dungeonChild[indexA].GetComponent<UISprite>(), TableWorld.GetWorldPrefabFolderName(worldIndex) + "/", false);
                                }
                                else
                                {
                                    Util.ATLAS.ChangeAtlasGrayscale(dungeonChild[indexA].GetComponent<UISprite>(), TableWorld.GetWorldPrefabFolderName(worldIndex) + "/", true);
                                }
                            }

                            //보스 이미지 없는 경우 추가 처리
                            if (dungeonData.dungeonData.dungeonBossPotraitBoardName.Contains("none"))
                            {
                                // A board name containing "none" means there is no portrait, so
                                // the portrait object is hidden.
                                dungeonChild[(int)DungeonParts.BossPortrait].SetActive(false);
                            }
                            else
                            {
                                // Only the first last area is checked. Its first creature is used
                                // as the portrait only when the area is a BigBoss area, but the
                                // portrait object is shown in both cases.
                                int lastAreaNo = dungeonData.dungeonData.lastAreaNoList[0];
                                if (TableArea.GetType(lastAreaNo) == AreaType.BigBoss)
                                {
                                    UI.GetUIChildList<UISprite>(dungeonChild[(int)DungeonParts.BossPortrait].gameObject)[0].spriteName = dungeonData.dungeonData.dungeonBossPotraitBoardName;
                                    List<int> creatureNoList = TableArea.GetCreatureNoList(lastAreaNo);

                                    if (dungeonData.state == DungeonState.Lock)
                                    {
                                        // Locked dungeons load the portrait from the atlas whose
                                        // name ends in "_Grayscale" and grey the frame sprite,
                                        // which is child 0.
                                        Util.ATLAS.ChangeAtlasWithSprite(dungeonChild[(int)DungeonParts.BossPortrait].GetComponent<UISprite>(), TableCreature.GetIngamePotraitAtlasName(creatureNoList[0]) + "_Grayscale", TableCreature.GetInGamePortraitName(creatureNoList[0]));
                                        Util.ATLAS.ChangeAtlasGrayscale(dungeonChild[(int)DungeonParts.BossPortrait].transform.GetChild(0).GetComponent<UISprite>(), TableWorld.GetWorldPrefabFolderName(worldIndex) + "/", true);
                                    }
                                    else
                                    {
                                        Util.ATLAS.ChangeAtlasWithSprite(dungeonChild[(int)DungeonParts.BossPortrait].GetComponent<UISprite>(), TableCreature.GetIngamePotraitAtlasName(creatureNoList[0]), TableCreature.GetInGamePortraitName(creatureNoList[0]));
                                    }
                                }
                                dungeonChild[(int)DungeonParts.BossPortrait].SetActive(true);
                            }
                            // In story regions, an unlocked dungeon with no stars yet gets the
                            // last effect and a scale tween to draw attention to it.
                            if (regionType == RegionType.Normal || regionType == RegionType.Hard || regionType == RegionType.Hell)
                            {
                                if (0 == starCount && dungeonData.state != DungeonState.Lock)
                                {
                                    dungeonChild[(int)DungeonParts.LastEffect].SetActive(true);
                                    dungeonList[i].GetComponent<TweenScale>().enabled = true;
                                }
                            }
                        }

                        if (regionType == RegionType.Advent)
                        {
                            // The grid is enabled only after the dungeon nodes have been shown or
                            // hidden.
                            regionChild[(int)RegionParts.DungeonGroup].GetComponent<UIGrid>().enabled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Click handler that replaces RegionZoomIn on locked regions. It opens the global popup
        /// with the restricted-region title and content keys.
        /// </summary>
        private void LockIsRegion()
        {
            GlobalSystemPopup.OpenPopup(true);
            GlobalSystemPopup.SetPopup(
                "Title_RestrictedRegion",
                "Cont_RestrictedRegion",
                false);
        }

        /// <summary>
        /// Entry point for zooming to a region by its number from outside this class. It can also
        /// flag the supporter view to open after the zoom, and when creatureId is not -1 it marks
        /// the dungeons that drop that creature or item.
        /// </summary>
        public void SetRegionZoomIn(int regionIndex, int creatureId, bool isOpenSupportView)
        {
            _isOpenSupportView = isOpenSupportView;
            int targetIndex = 0;
            //진화는 따로 처리해줘야함
            if (TableRegion.GetType(regionIndex) == RegionType.Advent)
            {
                // The advent list position comes from _regionIndexList and defaults to 0 when the
                // region is missing. The node position is the matching ElementalType value minus
                // one, so advent nodes must be ordered like that enum, starting at Fire.
                string ElementalString = TableRegion.GetElemental(regionIndex).ToString();
                int dataIndex = 0;
                for (int i = 0; i < _regionIndexList.Count; i++)
                {
                    if (regionIndex == _regionIndexList[i])
                    {
                        dataIndex = i;
                        break;
                    }
                }

                for (int i = (int)ElementalType.Fire; i < (int)ElementalType.Count; i++)
                {
                    if (string.Equals(((ElementalType)i).ToString(), ElementalString, StringComparison.OrdinalIgnoreCase))
                    {
                        RegionZoomIn(i - 1, dataIndex);
                        targetIndex = i - 1;
                    }
                }
            }
            else
            {
                // Non-advent regions zoom to the position of their number in _regionIndexList. Any
                // later matches are ignored by RegionZoomIn because _isZoomIn is already set.
                for (int i = 0; i < _regionIndexList.Count; i++)
                {
                    if (regionIndex == _regionIndexList[i])
                    {
                        RegionZoomIn(i);
                        targetIndex = i;
                    }
                }
            }
            string[] tempSplit = null;
            int tempIndex = -1;
            Dictionary<int, GameObject> tempChild = null;
            Dictionary<int, GameObject> dungeonList = null;
            Dictionary<int, GameObject> dungeonChild = null;

            // Finds the node by element token or by number. The region must have a node, or
            // tempChild stays null and the dungeon group lookup below throws.
            if (TableRegion.GetType(regionIndex) == RegionType.Advent)
            {
                string ElementalString = TableRegion.GetElemental(regionIndex).ToString();
                for (int i = 0; i < _regionGroup.Count; i++)
                {
                    tempSplit = _regionGroup[i].name.Split('_');
                    if (string.Equals(tempSplit[3], ElementalString, StringComparison.OrdinalIgnoreCase))
                    {
                        tempChild = UI.GetUIChildList<GameObject>(_regionGroup[i]);
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < _regionGroup.Count; i++)
                {
                    tempSplit = _regionGroup[i].name.Split('_');
                    tempIndex = int.Parse(tempSplit[2]);
                    if (tempIndex == regionIndex)
                    {
                        tempChild = UI.GetUIChildList<GameObject>(_regionGroup[i]);
                        break;
                    }
                }
            }

            dungeonList = UI.GetUIChildList<GameObject>(tempChild[(int)RegionParts.DungeonGroup]);

            // For each dungeon node, the drop list and the drop-type list are read as parallel
            // lists. Type 0 shows the creature portrait and type 1 shows the item illustration.
            // Only the first matching entry of each dungeon is used.
            if (creatureId != -1)
            {
                for (int i = 0; i < dungeonList.Count; i++)
                {
                    tempSplit = dungeonList[i].name.Split('_');
                    tempIndex = int.Parse(tempSplit[2]);
                    List<int> dropCreatureIdList = TableDungeonInfoReference.GetDungeonDropList(tempIndex);

                    List<int> dungeonDropTypeList = TableDungeonInfoReference.GetDungeonDropTypeList(tempIndex);

                    for (int j = 0; j < dropCreatureIdList.Count; j++)
                    {
                        if (dropCreatureIdList[j] == creatureId)
                        {
                            if (dungeonDropTypeList[j] == 0)
                            {
                                dungeonChild = UI.GetUIChildList<GameObject>(dungeonList[i]);
                                Util.ATLAS.ChangeAtlasWithSprite(dungeonChild[(int)DungeonParts.DropCreatureIcon].GetComponent<UISprite>(), TableCreature.GetIngamePotraitAtlasName(creatureId), TableCreature.GetInGamePortraitName(creatureId));
                                dungeonChild[(int)DungeonParts.DropCreatureIcon].SetActive(true);
                            }
                            else if (dungeonDropTypeList[j] == 1)
                            {
                                dungeonChild = UI.GetUIChildList<GameObject>(dungeonList[i]);
                                Util.ATLAS.ChangeAtlasWithSprite(dungeonChild[(int)DungeonParts.DropItemIcon].GetComponent<UISprite>(), TableCreatureItem.GetItemIllustAtlasName(creatureId), TableCreatureItem.GetItemIllustName(creatureId));
                                dungeonChild[(int)DungeonParts.DropItemIcon].SetActive(true);
                            }

                            break;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// index is the region node position. adventIndex is the region's position in
        /// _regionIndexList for advent regions and -1 otherwise, and it decides which number
        /// becomes the current region.
        /// </summary>
        private void RegionZoomIn(int index, int adventIndex = -1)
        {
            // Ignores a second zoom while one is already active, so a double click cannot start
            // overlapping tweens.
            if (true == _isZoomIn)
            {
                return;
            }

            _isZoomIn = true;
            // The current region is set only when SetWorldMap accepted at least one region, which
            // keeps an empty list from throwing.
            if (_regionIndexList.Count > 0)
            {
                if (adventIndex == -1)
                {
                    GSingleton<StorageDungeon>.instance.currentRegionNo = _regionIndexList[index];
                }
                else
                {
                    GSingleton<StorageDungeon>.instance.currentRegionNo = _regionIndexList[adventIndex];
                }
            }

            // From now on the back key calls RegionZoomOut instead of leaving the map.
            ContentsViewBase._backController.isNotBackKey = true;
            if (null != ContentsViewBase._backController)
            {
                ContentsViewBase._backController.SetBackDelegate(RegionZoomOut);
            }

            // Saved so RegionZoomOut can restore this node and the rest later.
            _selectIndex = index;

            Dictionary<int, GameObject> regionParts = UI.GetUIChildList<GameObject>(_regionGroup[index]);

            // The target is the region's world position, negated, divided by the base scale and
            // doubled for the 2x zoom. For example, a base scale of 1 and a region at (0.3, −0.1)
            // give (−0.6, 0.2).
            float baseScaleInverseX = 1f / _baseWorldMapScale.x;
            float baseScaleInverseY = 1f / _baseWorldMapScale.y;

            float x = _regionGroup[index].transform.position.x * -1f * baseScaleInverseX * 2f;
            float y = _regionGroup[index].transform.position.y * -1f * baseScaleInverseY * 2;

            // Fades the foreground and info out and the dungeons in, over the same 0.45 s as the
            // move and scale, so they all finish together.
            TweenAlpha.Begin(_worldMapForeground, 0.45f, 0f);

            TweenAlpha.Begin(regionParts[(int)RegionParts.RegionInfoGroup], 0.45f, 0);
            TweenAlpha.Begin(regionParts[(int)RegionParts.DungeonGroup], 0.45f, 1);

            iTween.MoveTo(
                gameObject,
                iTween.Hash("position", new Vector3(x, y, 0f),
                            "time", 0.45f,
                            "easeType", iTween.EaseType.easeOutQuad));

            // Scales to 2x. When it finishes, iTween sends CompleteScale by name to this object,
            // so that method must keep its name.
            iTween.ScaleTo(
                gameObject,
                iTween.Hash("scale", new Vector3(2f, 2f, 1f),
                            "time", 0.45f,
                            "easeType", iTween.EaseType.easeOutQuad,
                            "OnComplete", "CompleteScale",
                            "OnCompleteTarget", gameObject));

            // Read before the loop below reuses regionParts, so this still points to the selected
            // region's info group.
            Dictionary<int, GameObject> tempRegionGroup = UI.GetUIChildList<GameObject>(regionParts[(int)RegionParts.RegionInfoGroup]);

            // Every other region is hidden and made unclickable while zoomed. RegionZoomOut turns
            // them back on.
            for (int i = 0; i < _regionGroup.Count; i++)
            {
                if (i != index)
                {
                    regionParts = UI.GetUIChildList<GameObject>(_regionGroup[i]);
                    regionParts[(int)RegionParts.RegionInfoGroup].SetActive(false);
                    regionParts[(int)RegionParts.DungeonGroup].SetActive(false);
                    _regionGroup[i].GetComponent<UIButton>().enabled = false;
                    _regionGroup[i].GetComponent<BoxCollider>().enabled = false;
                }
            }

            // Fills the info panel with the region number and icon sprite, and shows the event
            // panel when this region or region 0 has an active event.
            if (_regionIndexList.Count > 0)
            {
                if (adventIndex == -1)
                {
                    ((WorldMapView)ContentsViewBase.GetView(ViewNo.WorldMapView)).EnableRegionInfo(_regionIndexList[index], tempRegionGroup[(int)RegionInfoParts.RegionIcon].GetComponent<UISprite>().spriteName);
                    if (GSingleton<StorageDungeon>.instance.IsActiveEventRegion(_regionIndexList[index]) || GSingleton<StorageDungeon>.instance.IsActiveEventRegion(0))
                    {
                        ((WorldMapView)ContentsViewBase.GetView(ViewNo.WorldMapView)).EnableRegionEvent(_regionIndexList[index]);
                    }
                }
                else
                {
                    ((WorldMapView)ContentsViewBase.GetView(ViewNo.WorldMapView)).EnableRegionInfo(_regionIndexList[adventIndex], tempRegionGroup[(int)RegionInfoParts.RegionIcon].GetComponent<UISprite>().spriteName);
                    if (GSingleton<StorageDungeon>.instance.IsActiveEventRegion(_regionIndexList[adventIndex]) || GSingleton<StorageDungeon>.instance.IsActiveEventRegion(0))
                    {
                        ((WorldMapView)ContentsViewBase.GetView(ViewNo.WorldMapView)).EnableRegionEvent(_regionIndexList[adventIndex]);
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the zoom-in scale tween ends. It unlocks the world map buttons and, if
        /// SetRegionZoomIn asked for it, opens the supporter selection view.
        /// </summary>
        private void CompleteScale()
        {
            GSingleton<StorageUser>.instance.isWorldMapButtonLock = false;

            if (true == _isOpenSupportView)
            {
                _isOpenSupportView = false;

                // Set so that OnEnable puts the zoom-out back handler back when the map becomes
                // visible again.
                _isDungeonSelect = true;

                ContentsViewBase._backController.isNotBackKey = false;
                if (null != ContentsViewBase._backController)
                {
                    ContentsViewBase._backController.SetBackDelegate(null);
                }

                SupporterSelectListViewer supporterSelectListViewer = (SupporterSelectListViewer)ContentsViewBase.GetView(ViewNo.SupporterSelectListViewer);
                supporterSelectListViewer.OpenView();
            }
        }

        /// <summary>
        /// Back-key handler while zoomed. It undoes RegionZoomIn, re-enables the regions and clears
        /// the current region.
        /// </summary>
        private void RegionZoomOut()
        {
            if (false == _isZoomIn)
            {
                return;
            }

            // Refused during a MoveRegion pan, because PrevRegionSetting still has to hide the
            // region that was left.
            if (true == _isMove)
            {
                return;
            }

            _isZoomIn = false;

            ContentsViewBase._backController.isNotBackKey = false;
            if (null != ContentsViewBase._backController)
            {
                ContentsViewBase._backController.SetBackDelegate(null);
            }

            // _selectIndex must still be valid here. It is reset to -1 only at the end of this
            // method.
            Dictionary<int, GameObject> regionParts = UI.GetUIChildList<GameObject>(_regionGroup[_selectIndex]);

            TweenAlpha.Begin(_worldMapForeground, 0.45f, 1);
            TweenAlpha.Begin(regionParts[(int)RegionParts.RegionInfoGroup], 0.45f, 1);
            TweenAlpha.Begin(regionParts[(int)RegionParts.DungeonGroup], 0.45f, 0);

            // Moves back to the origin and the base scale over 0.45 s, with no completion
            // callback.
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0f, 0f, 0f),
                                                  "time", 0.45f,
                                                  "easeType", iTween.EaseType.easeInQuad));

            iTween.ScaleTo(
                gameObject,
                iTween.Hash("scale", _baseWorldMapScale,
                "time", 0.45f,
                "easeType", iTween.EaseType.easeInQuad,
                "OnCompleteTarget", gameObject));

            string[] tempSplit;
            int RegionIndex = 0;
            RegionSimpleData tempRegionData = null;

            //진화는 따로 처리해줘야함
            if (TableRegion.GetType(GSingleton<StorageDungeon>.instance.currentRegionNo) == RegionType.Advent)
            {
                // When the current region is advent, every node is checked again: a node with no
                // stored advent data is reset to a greyed node with hidden labels, and the other
                // nodes get their groups, buttons and colliders back.
                for (int i = 0; i < _regionGroup.Count; i++)
                {
                    regionParts = UI.GetUIChildList<GameObject>(_regionGroup[i]);
                    tempSplit = _regionGroup[i].name.Split('_');
                    RegionIndex = int.Parse(tempSplit[2]);

                    tempRegionData = null;
                    for (int j = 0; j < GSingleton<StorageUser>.instance.adventRegionList.Count; j++)
                    {
                        if (string.Equals(tempSplit[3], TableRegion.GetElemental(GSingleton<StorageUser>.instance.adventRegionList[j].regionNo).ToString(), StringComparison.OrdinalIgnoreCase))
                        {
                            tempRegionData = GSingleton<StorageUser>.instance.adventRegionList[j];
                            RegionIndex = tempRegionData.regionNo;
                            break;
                        }
                    }

                    if (tempRegionData == null)
                    {
                        GameObject dummyRegion = UI.GetUIChildList<GameObject>(_regionGroup[i])[(int)RegionParts.RegionInfoGroup];
                        dummyRegion.SetActive(true);

                        Util.ATLAS.ChangeAtlasGrayscale(UI.GetUIChildList<UISprite>(dummyRegion)[0], TableWorld.GetWorldPrefabFolderName(GSingleton<StorageDungeon>.instance.currentWorldNo) + "/", true);
                        UI.GetUIChildList<GameObject>(dummyRegion)[(int)RegionInfoParts.RegionName].SetActive(false);
                        UI.GetUIChildList<GameObject>(dummyRegion)[(int)RegionInfoParts.RegionState].SetActive(false);
                        UI.GetUIChildList<GameObject>(dummyRegion)[(int)RegionInfoParts.RegionStar].SetActive(false);
                        UI.GetUIChildList<GameObject>(dummyRegion)[(int)RegionInfoParts.RegionEvent].SetActive(false);
                        UI.GetUIChildList<GameObject>(dummyRegion)[(int)RegionInfoParts.RegionReward].SetActive(false);
                        UI.GetUIChildList<GameObject>(dummyRegion)[(int)RegionInfoParts.RegionTime].SetActive(false);
                    }
                    else
                    {
                        regionParts[(int)RegionParts.RegionInfoGroup].SetActive(true);
                        regionParts[(int)RegionParts.DungeonGroup].SetActive(true);
                        _regionGroup[i].GetComponent<UIButton>().enabled = true;
                        _regionGroup[i].GetComponent<BoxCollider>().enabled = true;
                    }
                }
            }
            else
            {
                // For other region types, every node except the selected one gets its groups,
                // button and collider back. The selected node keeps the state its fades give it.
                RegionType regionType = RegionType.Normal;
                List<RegionSimpleData> regionList = new List<RegionSimpleData>();

                for (int index = 0; index < _regionGroup.Count; index++)
                {
                    if (index != _selectIndex)
                    {
                        regionParts = UI.GetUIChildList<GameObject>(_regionGroup[index]);

                        tempSplit = _regionGroup[index].name.Split('_');
                        RegionIndex = int.Parse(tempSplit[2]);

                        regionType = TableRegion.GetType(RegionIndex);

                        if (regionType == RegionType.Normal || regionType == RegionType.Hard || regionType == RegionType.Hell)
                        {
                            if (regionType == RegionType.Normal)
                                regionList = GSingleton<StorageUser>.instance.normalRegionList;
                            else if (regionType == RegionType.Hard)
                                regionList = GSingleton<StorageUser>.instance.hardRegionList;
                            else if (regionType == RegionType.Hell)
                                regionList = GSingleton<StorageUser>.instance.hellRegionList;
                            
                            for (int indexA = 0; indexA < regionList.Count; indexA++)
                            {
                                if (RegionIndex == regionList[indexA].regionNo)
                                {
                                    tempRegionData = regionList[indexA];
                                    break;
                                }
                            }

                        }

                        regionParts[(int)RegionParts.RegionInfoGroup].SetActive(true);
                        regionParts[(int)RegionParts.DungeonGroup].SetActive(true);
                        _regionGroup[index].GetComponent<UIButton>().enabled = true;
                        _regionGroup[index].GetComponent<BoxCollider>().enabled = true;
                    }
                }
            }

            // Cleared after the restore, because the advent check above reads currentRegionNo.
            GSingleton<StorageDungeon>.instance.currentRegionNo = -1;
            _selectIndex = -1;

            ((WorldMapView)ContentsViewBase.GetView(ViewNo.WorldMapView)).DisableRegionInfoAndEvent();
            ((WorldMapView)ContentsViewBase.GetView(ViewNo.WorldMapView)).SetWorldArrow(GSingleton<StorageDungeon>.instance.currentWorldNo);

            // The main UI view is reopened only while the RevengeBigboss tutorial is not finished.
            if (!GSingleton<StorageScenario>.instance.IsCompletedTutorial(TutorialNo.RevengeBigboss))
            {
                ((MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView)).OpenView();
            }
        }

        /// <summary>
        /// Pans from one zoomed region to another, both given as region numbers. The target node's
        /// dungeons fade in and the region being left stays clickable until PrevRegionSetting hides
        /// it.
        /// </summary>
        public void MoveRegion(int nowRegionIndex, int moveRegionIndex)
        {
            _isMove = true;

            // Last match wins. If nowRegionIndex is missing, _nowIndex keeps its old value, and a
            // missing moveRegionIndex makes node 0 the target.
            for (int i = 0; i < _regionIndexList.Count; i++)
            {
                if (nowRegionIndex == _regionIndexList[i])
                {
                    _nowIndex = i;
                }
            }

            int tempTargetIndex = 0;
            for (int i = 0; i < _regionIndexList.Count; i++)
            {
                if (moveRegionIndex == _regionIndexList[i])
                {
                    tempTargetIndex = i;
                }
            }

            Dictionary<int, GameObject> regionParts = null;
            // The target shows its dungeon group with a fade and hides its info group at once. The
            // region being left only fades its dungeons out, and all other regions are also made
            // unclickable.
            for (int i = 0; i < _regionGroup.Count; i++)
            {
                if (i == tempTargetIndex)
                {
                    regionParts = UI.GetUIChildList<GameObject>(_regionGroup[i]);
                    // The icon name is captured now because PrevRegionSetting passes it to the
                    // info panel after the pan.
                    _regionIconName = UI.GetUIChildList<UISprite>(regionParts[(int)RegionParts.RegionInfoGroup])[0].GetComponent<UISprite>().spriteName;
                    //Dungeon 먼저 보이게 해주기
                    regionParts[(int)RegionParts.RegionInfoGroup].SetActive(true);
                    regionParts[(int)RegionParts.DungeonGroup].SetActive(true);
                    _regionGroup[i].GetComponent<UIButton>().enabled = true;
                    _regionGroup[i].GetComponent<BoxCollider>().enabled = true;

                    TweenAlpha.Begin(regionParts[(int)RegionParts.RegionInfoGroup], 0, 0);
                    TweenAlpha.Begin(regionParts[(int)RegionParts.DungeonGroup], 0.45f, 1);
                }
                else
                {
                    regionParts = UI.GetUIChildList<GameObject>(_regionGroup[i]);

                    //삭제할 노드 가만히 냅둬야함
                    if (i == _nowIndex)
                    {
                        _moveRegionChild = UI.GetUIChildList<GameObject>(_regionGroup[i]);
                        TweenAlpha.Begin(regionParts[(int)RegionParts.DungeonGroup], 0.45f, 0f);
                    }
                    else
                    {
                        TweenAlpha.Begin(regionParts[(int)RegionParts.DungeonGroup], 0.45f, 0f);
                        _regionGroup[i].GetComponent<UIButton>().enabled = false;
                        _regionGroup[i].GetComponent<BoxCollider>().enabled = false;
                    }
                }
            }

            float baseScaleInverseX = 1f / _baseWorldMapScale.x;
            float baseScaleInverseY = 1f / _baseWorldMapScale.y;

            // The target is the node's local position, negated and doubled for the 2x zoom. For
            // example, (150, −40) gives (−300, 80).
            float x = _regionGroup[tempTargetIndex].transform.localPosition.x * -1f * 2f;
            float y = _regionGroup[tempTargetIndex].transform.localPosition.y * -1f * 2f;

            // iTween calls CompleteMove by name on this object when the pan ends.
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(x, y, 0f),
                                                  "time", 0.45f,
                                                  "easeType", iTween.EaseType.easeOutQuad,
                                                  "OnComplete", "CompleteMove",
                                                  "OnCompleteTarget", gameObject));


            // Current region and selection are updated at once, before the animation ends, so
            // RegionZoomOut later restores from the new region.
            GSingleton<StorageDungeon>.instance.currentRegionNo = moveRegionIndex;
            _selectIndex = tempTargetIndex;
        }

        /// <summary>
        /// Runs 0.1 s after the pan ends. It shows the info panel for the new region and then hides
        /// and disables the region that was left.
        /// </summary>
        private void PrevRegionSetting()
        {
            ((WorldMapView)ContentsViewBase.GetView(ViewNo.WorldMapView)).DisableRegionInfoAndEvent();
            ((WorldMapView)ContentsViewBase.GetView(ViewNo.WorldMapView)).EnableRegionInfo(GSingleton<StorageDungeon>.instance.currentRegionNo, _regionIconName);
            // The event panel is shown when the new region or region 0 has an active event.
            if (GSingleton<StorageDungeon>.instance.IsActiveEventRegion(GSingleton<StorageDungeon>.instance.currentRegionNo) || GSingleton<StorageDungeon>.instance.IsActiveEventRegion(0))
            {
                ((WorldMapView)ContentsViewBase.GetView(ViewNo.WorldMapView)).EnableRegionEvent(GSingleton<StorageDungeon>.instance.currentRegionNo);
            }
            _moveRegionChild[(int)RegionParts.RegionInfoGroup].SetActive(false);
            _moveRegionChild[(int)RegionParts.DungeonGroup].SetActive(false);

            _regionGroup[_nowIndex].GetComponent<UIButton>().enabled = false;
            _regionGroup[_nowIndex].GetComponent<BoxCollider>().enabled = false;

            // Puts the left region's info alpha back to 1 while it is inactive, so it is visible
            // when RegionZoomOut reactivates it.
            TweenAlpha.Begin(_moveRegionChild[(int)RegionParts.RegionInfoGroup], 0.1f, 1);

            // Clearing this lets RegionZoomOut work again.
            _isMove = false;
        }

        private void CompleteMove()
        {
            ((WorldMapView)ContentsViewBase.GetView(ViewNo.WorldMapView)).SetRegionArrow(GSingleton<StorageDungeon>.instance.currentRegionNo);
            // Invoke finds PrevRegionSetting by name, so renaming it silently stops the cleanup
            // and leaves _isMove set.
            Invoke("PrevRegionSetting", 0.1f);
        }

        /// <summary>
        /// Click handler for locked dungeons. The back delegate is cleared while the popup is open,
        /// and BackkeySetting puts RegionZoomOut back when the popup closes.
        /// </summary>
        private void LockIsDungeon()
        {
            ContentsViewBase._backController.isNotBackKey = false;
            if (null != ContentsViewBase._backController)
            {
                ContentsViewBase._backController.SetBackDelegate(null);
            }

            GlobalSystemPopup.OpenPopup(true);
            GlobalSystemPopup.SetPopup(
                "Title_Caution",
                "kDungeonOver",
                false);
            GlobalSystemPopup.SetCloseAfterFunc(BackkeySetting);
        }

        /// <summary>
        /// Sets the back key to zoom out again. It is used as the popup close callback.
        /// </summary>
        public void BackkeySetting()
        {
            ContentsViewBase._backController.isNotBackKey = true;
            if (null != ContentsViewBase._backController)
            {
                ContentsViewBase._backController.SetBackDelegate(RegionZoomOut);
            }
        }


        //던전 입장
        public void EnterDungeon(int dungeonIndex)
        {
            // NGUI calls this by name from enterable dungeon buttons. The flag makes OnEnable put
            // back-key handling back on return.
            _isDungeonSelect = true;

            ContentsViewBase._backController.isNotBackKey = false;
            if (null != ContentsViewBase._backController)
            {
                ContentsViewBase._backController.SetBackDelegate(null);
            }

            // The chosen dungeon is stored before the supporter view opens, so that view can read
            // it.
            GSingleton<StorageDungeon>.instance.currentDungeonNo = dungeonIndex;

            SupporterSelectListViewer supporterSelectListViewer = (SupporterSelectListViewer)ContentsViewBase.GetView(ViewNo.SupporterSelectListViewer);
            supporterSelectListViewer.OpenView();
        }

        /// <summary>
        /// Saves the region number for the confirmation step and shows the gem count in the
        /// localized content. GetRewardClearRegion runs only if the player confirms.
        /// </summary>
        private void RewardClearRegionPopup(int regionIndex)
        {
            _rewardRegionIndex = regionIndex;

            GlobalSystemPopup.OpenPopup(true);
            GlobalSystemPopup.SetPopup(
                "Title_RegionReward",
                Util.Localize.GetLocalizeText("Cont_RegionReward", TableRegion.GetClearRewardGem(_rewardRegionIndex)),
                true);

            GlobalSystemPopup.SetConfirmationFunc(GetRewardClearRegion);
        }

        /// <summary>
        /// Sends the reward claim for the saved region. ResponseRewardClearRegion handles the
        /// reply.
        /// </summary>
        private void GetRewardClearRegion()
        {
            Request request = new Request();
            request.region_id = _rewardRegionIndex;

            NetSingleton<GameNetHandler_Clone>.instance.Send(
                C2S_Command.RECEIVE_REGION_REWARD
                , request
                , ResponseRewardClearRegion
                , true
                , NorreNor.EncryptionMode.kNone);
        }

        /// <summary>
        /// Applies the server's gem total, refreshes the top bar, removes the pending reward and
        /// rebuilds the map.
        /// </summary>
        private void ResponseRewardClearRegion(creatures.Response msg)
        {
            GlobalSystemPopup.OpenPopup(true);
            GlobalSystemPopup.SetPopup(
                "Title_GetReward",
                "Cont_GetReward",
                false);

            GSingleton<StorageUser>.instance.gem = msg.server_gem;
            ContentsViewBase._topUserInfo.RefreshData(new ItemType[0]);

            // Removed before SetWorldMap, so the rebuild no longer shows the reward badge for this
            // region.
            GSingleton<StorageUser>.instance.RemoveRewardClearRegion(_rewardRegionIndex);

            //던전 데이터 갱신해서 다시 넣어주기..
            SetWorldMap();

            _rewardRegionIndex = -1;
        }

        /// <summary>
        /// Linear search over the node names, comparing the number in token 2. For advent nodes
        /// this is the name's number, not the stored region number. Returns null when no node
        /// matches.
        /// </summary>
        public UIButton GetRegionButton(int regionIndex)
        {
            string[] splitString;

            for (int i = 0; i < _regionGroup.Count; i++)
            {
                splitString = _regionGroup[i].name.Split('_');
                if (int.Parse(splitString[2]) == regionIndex)
                    return _regionGroup[i].GetComponent<UIButton>();
            }

            return null;
        }

        public UIButton GetDungeonButton(int regionIndex, int dungeonIndex)
        {
            string[] splitString;
            string[] dungeonSplitString;

            Dictionary<int, GameObject> regionChild = null;
            Dictionary<int, GameObject> dungeonList = null;

            for (int i = 0; i < _regionGroup.Count; i++)
            {
                regionChild = UI.GetUIChildList<GameObject>(_regionGroup[i]);
                splitString = _regionGroup[i].name.Split('_');
                if (int.Parse(splitString[2]) == regionIndex)
                {
                    // Key 99 is RegionParts.DungeonGroup. The dungeon node is matched by the
                    // number in its own name and null is returned when nothing matches.
                    dungeonList = UI.GetUIChildList<GameObject>(regionChild[99]);
                    for (int j = 0; j < dungeonList.Count; j++)
                    {
                        dungeonSplitString = dungeonList[j].name.Split('_');
                        if (int.Parse(dungeonSplitString[2]) == dungeonIndex)
                        {
                            return dungeonList[j].GetComponent<UIButton>();
                        }
                    }
                }
            }

            return null;
        }
    }

}
