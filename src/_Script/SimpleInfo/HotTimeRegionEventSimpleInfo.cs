/*
 * Fills one hot-time event panel: the event hours, the target (a PvP event, an event over all
 * regions, or a single region with its difficulty, banner and element), the active bonus
 * percentages, and a move button that stays enabled only when the player can reach that content.
 * OnInitialize caches the numbered parts and the default icon, OnSetSimpleInfo reads a HotTimeData
 * and rewrites every part, and MoveRegion navigates using the stored _data and _worldIndex. For
 * Advent regions, navigation waits for a server reply that refills the advent lists in StorageUser
 * before the world map opens. OnInitialize must therefore run before any set, and a set before the
 * button is pressed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
    /** 지역이벤트 */
    public class HotTimeRegionEventSimpleInfo : SimpleInfoBase
    {
        /// <summary>
        /// The as-cast yields null when the shared _current holds any other SimpleInfoBase type.
        /// </summary>
        public static HotTimeRegionEventSimpleInfo current { get { return _current as HotTimeRegionEventSimpleInfo; } }

        /// <summary>
        /// Numeric keys handed to GetPart; Event1st to Event4th are 10 to 13, so Event1st + i
        /// addresses the i-th bonus slot.
        /// </summary>
        private enum Parts
        {
            EventTime = 1,
            RegionState,
            RegionIcon,
            RegionName,
            RegionElemental,
            Event1st = 10,
            Event2nd,
            Event3rd,
            Event4th,
            MoveButton = 20,
        }

        private UILabel _eventTime;
        private UILabel _regionState;
        private UISprite _regionIcon;
        private UILabel _regionName;
        private UISprite _regionElemental;
        private UIButton _moveButton;
        /// <summary>
        /// Bonus slot objects in slot order, filled once by OnInitialize.
        /// </summary>
        private List<GameObject> _bonusList = new List<GameObject>();

        private HotTimeData _data;
        /// <summary>
        /// Default atlas and sprite captured at init, so the PvP and all-region cases can restore
        /// the icon after a region case has swapped its atlas.
        /// </summary>
        private UIAtlas _baseRegionIconAtlas;
        private string _baseRegionIconName;

        /// <summary>
        /// Sprite shown for PvP events, looked up in the default atlas.
        /// </summary>
        private string _pvpItemName = "icon_event_pvp_01";

        /// <summary>
        /// Starts at -1 and is only written by the region branch, so it keeps its value across
        /// sets; MoveRegion and the advent reply read it.
        /// </summary>
        private int _worldIndex = -1;

        protected override void OnInitialize()
        {
            _eventTime = GetPart<UILabel>(Parts.EventTime);
            _regionState = GetPart<UILabel>(Parts.RegionState);
            _regionIcon = GetPart<UISprite>(Parts.RegionIcon);
            _regionName = GetPart<UILabel>(Parts.RegionName);
            _regionElemental = GetPart<UISprite>(Parts.RegionElemental);

            // Every slot starts hidden; OnSetSimpleInfo shows only the ones it fills.
            for (int i = 0; i < maxBounsCount; i++)
            {
                _bonusList.Add(GetPart<GameObject>(Parts.Event1st + i));
                _bonusList[i].SetActive(false);
            }

            _moveButton = GetPart<UIButton>(Parts.MoveButton);
            EventDelegate.Add(_moveButton.onClick, MoveRegion);

            // Read here, before any set can change the icon.
            _baseRegionIconAtlas = _regionIcon.atlas;
            _baseRegionIconName = _regionIcon.spriteName;
        }

        /// <summary>
        /// Four matches the four Event slot parts.
        /// </summary>
        const int maxBounsCount = 4;
        protected override void OnSetSimpleInfo(DataStructBase pure)
        {
            // The cast throws InvalidCastException if pure is not a HotTimeData.
            _data = (HotTimeData)pure;
            // Re-enabled on every set, and each later check can only disable it, so the button
            // ends enabled only if every check passes.
            _moveButton.isEnabled = true;

            // Hours are shown as whole hours, e.g. start 18 and end 20 give "18:00 ~ 20:00".
            _eventTime.text = Util.Text.StringFormat(_data._startTime.ToString(), ":00 ~ ", _data._endTime.ToString(), ":00");

            if (_data._hotTimeType == HotTimeData.HotTimeType.PvP)
            {
                _regionName.text = Localization.Get("Event_Pvp_Title");
                _regionState.text = string.Empty;
                _regionIcon.atlas = _baseRegionIconAtlas;
                _regionIcon.spriteName = _pvpItemName;
                _regionElemental.gameObject.SetActive(false);

                // Disabled while the rank needed to open PvP is above the user's rank.
                if (TableInitData.GetOpenPvpRank(1) > StorageUser.instance.rank)
                {
                    _moveButton.isEnabled = false;
                }
            }
            else if (_data._regionIndex == 0)
            {
                // Region index 0 means an event over all regions; there is no single destination,
                // so the button is always disabled.
                _regionName.text = Localization.Get("AllRegionEvent");
                _regionState.text = string.Empty;
                _regionIcon.atlas = _baseRegionIconAtlas;
                _regionIcon.spriteName = _baseRegionIconName;
                _regionElemental.gameObject.SetActive(false);

                _moveButton.isEnabled = false;
            }
            else
            {
                // Ruins and Advent clear searchFlag so the world search below is skipped and the
                // start world from the init table is kept.
                int startRegionIndex = -1;
                bool searchFlag = true;

                _regionName.text = TableRegion.GetRegionName(_data._regionIndex);

                if (TableRegion.GetType(_data._regionIndex) == RegionType.Normal)
                {
                    _regionState.text = Localization.Get("NormalMode");

                    _worldIndex = TableInitData.GetStartWorldNo(1);
                    // A normal region is reachable only if it is cleared or is the last normal
                    // region the user reached.
                    if (!StorageUser.instance.IsClearNormalRegion(_data._regionIndex) && StorageUser.instance.lastNormalRegionNo != _data._regionIndex)
                    {
                        _moveButton.isEnabled = false;
                    }
                }
                else if (TableRegion.GetType(_data._regionIndex) == RegionType.Hard)
                {
                    _regionState.text = Localization.Get("HardMode");

                    _worldIndex = TableInitData.GetStartHardModeWorldNo(1);
                    // Hard mode needs the normal dungeon cleared, then the same cleared-or-last
                    // rule for the region.
                    if (!StorageUser.instance.IsClearNormalDungeon())
                    {
                        _moveButton.isEnabled = false;
                    }

                    if (!StorageUser.instance.IsClearHardRegion(_data._regionIndex) && StorageUser.instance.lastHardRegionNo != _data._regionIndex)
                    {
                        _moveButton.isEnabled = false;
                    }
                }
                else if (TableRegion.GetType(_data._regionIndex) == RegionType.Hell)
                {
                    _regionState.text = Localization.Get("HellMode");

                    _worldIndex = TableInitData.GetStartHellModeWorldNo(1);
                    // Hell mode needs both the normal and the hard dungeon cleared before the
                    // region rule applies.
                    if (!StorageUser.instance.IsClearNormalDungeon())
                    {
                        _moveButton.isEnabled = false;
                    }
                    if (!StorageUser.instance.IsClearHardDungeon())
                    {
                        _moveButton.isEnabled = false;
                    }

                    if (!StorageUser.instance.IsClearHellRegion(_data._regionIndex) && StorageUser.instance.lastHellRegionNo != _data._regionIndex)
                    {
                        _moveButton.isEnabled = false;
                    }
                }
                else if (TableRegion.GetType(_data._regionIndex) == RegionType.Ruins)
                {
                    // Ruins is gated only by rank.
                    searchFlag = false;
                    _regionState.text = Localization.Get("Event");

                    _worldIndex = TableInitData.GetStartRuinsWorldNo(1);

                    if (TableInitData.GetOpenRuinsRank(1) > StorageUser.instance.rank)
                    {
                        _moveButton.isEnabled = false;
                    }
                }
                else if (TableRegion.GetType(_data._regionIndex) == RegionType.Advent)
                {
                    searchFlag = false;
                    _regionState.text = Localization.Get("Advent");
                    _worldIndex = TableInitData.GetStartAdventWorldNo(1);

                    if (TableInitData.GetOpenAdventRank(1) > StorageUser.instance.rank)
                    {
                        _moveButton.isEnabled = false;
                    }
                }

                // A region type matching none of the branches leaves _worldIndex at its earlier
                // value or -1; this only logs and carries on.
                if(_worldIndex == -1)
                {
                    UnityEngine.Debug.LogError(" >>> _worldIndex Error : -1");
                }

                // For each world, starts at its first region and follows region links for up to
                // GetRegionCount steps looking for the target; if not found, moves to the linked
                // world. E.g. a world starting at 101 with three regions and target 103 checks
                // 101, 102, 103 and stops there.
                while (searchFlag)
                {
                    startRegionIndex = TableWorld.GetStartRegionNo(_worldIndex);

                    for (int i = 0; i < TableWorld.GetRegionCount(_worldIndex); i++)
                    {
                        if (startRegionIndex == _data._regionIndex)
                        {
                            searchFlag = false;
                            break;
                        }
                        startRegionIndex = TableRegion.GetLinkedRegionNo(startRegionIndex);
                    }

                    // The inner break leaves only the for loop; breaking here skips the
                    // GetLinkedWorldNo step, which would otherwise move _worldIndex past the world
                    // that holds the region.
                    if(!searchFlag)
                    {
                        break;
                    }

                    _worldIndex = TableWorld.GetLinkedWorldNo(_worldIndex);
                }

                // A local copy picks the atlas, so _worldIndex keeps the world where the region
                // was found, which MoveRegion needs.
                int worldIndex = this._worldIndex;

                // The atlas comes from the world reached by following the toggle link twice for
                // Hard worlds and once for Hell worlds; other world types use their own.
                if (TableWorld.GetType(_worldIndex) == WorldType.HardWorld)
                {
                    worldIndex = TableWorld.GetLinkedToggleWorld(TableWorld.GetLinkedToggleWorld(_worldIndex));
                }
                else if (TableWorld.GetType(_worldIndex) == WorldType.HellWorld)
                {
                    worldIndex = TableWorld.GetLinkedToggleWorld(_worldIndex);
                }

                // Path is the world's prefab folder plus "/", atlas "WorldMapAtlas_<world>_01",
                // sprite the region banner; world 3 gives "WorldMapAtlas_3_01".
                Util.ATLAS.ChangeAtlasWithSprite(_regionIcon, TableWorld.GetWorldPrefabFolderName(worldIndex) + "/", "WorldMapAtlas_" + worldIndex + "_01", TableRegion.GetBannerImg(_data._regionIndex));

                // The element icon is shown only for single regions; the other branches hide it.
                _regionElemental.gameObject.SetActive(true);
                _regionElemental.spriteName = UIFindFileName.GetElementalIconFileName(TableRegion.GetElemental(_data._regionIndex));
            }

            // Applies to every event type: until the RevengeBigboss tutorial is completed, the
            // button is disabled.
            if (!StorageScenario.instance.IsCompletedTutorial(TutorialNo.RevengeBigboss))
            {
                _moveButton.isEnabled = false;
            }

            // Hides all slots again so a set with fewer bonuses than the last does not leave old
            // slots showing.
            for (int i = 0; i < maxBounsCount; i++)
            {
                _bonusList[i].SetActive(false);
            }

            // index is the next free slot; bonuses fill slots in a fixed order (AP, ladder, gold,
            // EXP, drop, crystal, CP, BP), skipping values of zero or less. E.g. AP 10 and gold 20
            // give slot 0 "-10%" and slot 1 "+20%".
            int index = 0;
            if (0 < _data._apBonus)
            {
                _bonusList[index].SetActive(true);
                // Each slot is read as having a name label at child 0 and a value label at child
                // 1.
                UI.GetUIChildList<UILabel>(_bonusList[index])[0].text = Localization.Get("EventAp");
                // AP is shown with a minus sign as a reduction; every other bonus uses a plus
                // sign.
                UI.GetUIChildList<UILabel>(_bonusList[index])[1].text = Util.Text.StringFormat("-", _data._apBonus.ToString(), "%");

                ++index;
            }
            if (0 < _data._ladderBonus)
            {
                _bonusList[index].SetActive(true);
                UI.GetUIChildList<UILabel>(_bonusList[index])[0].text = Localization.Get("Event_Pvp_LadderBonus");
                UI.GetUIChildList<UILabel>(_bonusList[index])[1].text = Util.Text.StringFormat("+", _data._ladderBonus.ToString(), "%");

                ++index;
            }
            if (0 < _data._goldBonus)
            {
                _bonusList[index].SetActive(true);
                UI.GetUIChildList<UILabel>(_bonusList[index])[0].text = Localization.Get("Shop_Gold");
                UI.GetUIChildList<UILabel>(_bonusList[index])[1].text = Util.Text.StringFormat("+", _data._goldBonus.ToString(), "%");

                ++index;
            }
            if (0 < _data._expBonus)
            {
                _bonusList[index].SetActive(true);
                UI.GetUIChildList<UILabel>(_bonusList[index])[0].text = Localization.Get("EXP");
                UI.GetUIChildList<UILabel>(_bonusList[index])[1].text = Util.Text.StringFormat("+", _data._expBonus.ToString(), "%");

                ++index;
            }
            if (0 < _data._dropBonus)
            {
                _bonusList[index].SetActive(true);
                UI.GetUIChildList<UILabel>(_bonusList[index])[0].text = Localization.Get("DropRate");
                UI.GetUIChildList<UILabel>(_bonusList[index])[1].text = Util.Text.StringFormat("+", _data._dropBonus.ToString(), "%");

                ++index;
            }
            // The crystal bonus alone also checks that a free slot remains, and is skipped once
            // all four are used.
            if (0 < _data._crystalBonus && index < maxBounsCount)
            {
                _bonusList[index].SetActive(true);
                UI.GetUIChildList<UILabel>(_bonusList[index])[0].text = Localization.Get("EventDC");
                UI.GetUIChildList<UILabel>(_bonusList[index])[1].text = Util.Text.StringFormat("+", _data._crystalBonus.ToString(), "%");

                ++index;
            }
            if (0 < _data._cpBonus)
            {
                _bonusList[index].SetActive(true);
                UI.GetUIChildList<UILabel>(_bonusList[index])[0].text = Localization.Get("Event_Pvp_CP");
                UI.GetUIChildList<UILabel>(_bonusList[index])[1].text = Util.Text.StringFormat("+", _data._cpBonus.ToString(), "%");

                ++index;
            }
            if (0 < _data._bpBonus)
            {
                _bonusList[index].SetActive(true);
                UI.GetUIChildList<UILabel>(_bonusList[index])[0].text = Localization.Get("Event_Pvp_BP");
                UI.GetUIChildList<UILabel>(_bonusList[index])[1].text = Util.Text.StringFormat("+", _data._bpBonus.ToString(), "%");

                ++index;
            }
        }

        /// <summary>
        /// All popups close first, and the PvP test comes before any region lookup, so a PvP event
        /// never consults the region table.
        /// </summary>
        private void MoveRegion()
        {
            PopupBase.CloseAllPopup();

            if (_data._hotTimeType == HotTimeData.HotTimeType.PvP)
            {
                var pvp = (PvPMainView)ContentsViewBase.GetView(ViewNo.PVP);
                pvp.OpenView();
            }
            else if (TableRegion.GetType(_data._regionIndex) == RegionType.Advent)
            {
                // Advent navigation continues in ResponseGetAdventDungeonList once the server
                // returns the current list.
                RequestAdventList();
            }
            else
            {
                var worldmap = (WorldMapView)ContentsViewBase.GetView(ViewNo.WorldMapView);
                worldmap.OpenView();
                // Uses the world resolved by the last OnSetSimpleInfo, not recomputed here.
                worldmap.SetWorldMap(_worldIndex, _data._regionIndex);
            }
        }

        void RequestAdventList()
        {
            creatures.Request req = new creatures.Request();
            req.event_dungeon_type = 3; // 이벤트던전 종류

            // The reply is delivered to ResponseGetAdventDungeonList.
            NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.GET_EVENT_DUNGEON_LIST, req, ResponseGetAdventDungeonList, true);
        }

        void ResponseGetAdventDungeonList(creatures.Response msg)
        {
            // With no dungeons, a caution popup opens, stored advent data is left untouched and
            // the map is not opened.
            if (msg.event_dungeon_list.Count <= 0)
            {
                // 던전이 없음
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NoRegion", false);
                return;
            }

            // Both collections are cleared so they hold only this reply's entries.
            StorageUser.instance.adventRegionList.Clear();
            StorageUser.instance.dicAdventProgressInfo.Clear();
            for (int i = 0; i < msg.event_dungeon_list.Count; i++)
            {
                RegionSimpleData rdata = new RegionSimpleData(
                    msg.event_dungeon_list[i].region_data_id,
                    msg.event_dungeon_list[i].end_time,
                    msg.event_dungeon_list[i].start_time,
                    msg.event_dungeon_list[i].remain_time
                    );
                StorageUser.instance.adventRegionList.Add(rdata);
                // Progress is stored by region_data_id, matching the region entry added just
                // above.
                DungeonProgressInfo data = new DungeonProgressInfo(msg.event_dungeon_list[i].region_data_id, msg.event_dungeon_list[i].progress_id, msg.event_dungeon_list[i].is_cleared);
                StorageUser.instance.dicAdventProgressInfo.Add(msg.event_dungeon_list[i].region_data_id, data);



            }

            // Opens the map the same way as MoveRegion's default branch, now with the advent data
            // stored.
            WorldMapView world = (WorldMapView)ContentsViewBase.GetView(ViewNo.WorldMapView);
            world.OpenView();
            world.SetWorldMap(_worldIndex, _data._regionIndex);
        }
    }
}
