/*
 * Shows one guild raid record and its members' results, paging back through older records by
 * history index. A caller supplies the starting raid data and index through the three-argument
 * RequestRecordList, which stores it as _originRaidData. Each request to the game server is
 * answered in ResponseGetRaidRecord. That handler builds a RaidData, passes it to SetRaidInfo to
 * update the header, gauge and paging buttons, then fills the list with one entry per member.
 * Index 0 is the newest record, and larger indexes go further back, up to historySize - 1.
 */
using UnityEngine;
using System.Collections.Generic;
using creatures;

namespace Creatures
{
    public class GuildRaidHistoryListViewer : ListViewerBase
    {

        /// <summary>
        /// Values are the part indexes handed to GetPart to find each child widget.
        /// </summary>
        private enum ChildParts
        {
            CreatureName = 3,
            GaugeValue = 6,
            GaugeProgress = 7,
            RaidButton = 8,

            PrevPage = 11,
            NextPage = 12,
        }

        private enum BuyButtonParts
        {
            Cost = 1,
        }

        private enum GambleButtonParts
        {
            Cost = 1,
        }

        /// <summary>
        /// Raid data given by the caller; every later record borrows its historySize, and index 0
        /// also borrows its endTime, so it must be set before any response arrives.
        /// </summary>
        private RaidData _originRaidData;
        private RaidData _currentRaidData;

        private UILabel _creatureName;
        private UILabel _hpGaugeValue;
        private UISprite _hpGaugeProgress;
        private UIButton _turnRaidButton;

        private UIButton _prevButton;
        private UIButton _nextButton;

        private Dictionary<string, GameObject> _bgList = new Dictionary<string, GameObject>();

        /// <summary>
        /// Index of the record on display; 0 is the newest and historySize - 1 the oldest.
        /// </summary>
        private int _currentHistoryNumber;

        public GuildRaidHistoryListViewer() { }

        public override void OpenView()
        {
            base.OpenView();

            // Each opening starts back at the newest record.
            _currentHistoryNumber = 0;

            ContentsViewBase._contentsFrame.OpenTabFrame(1, "Tab_Guild", "Tab_Raid", "Tab_MEMBER", "Tab_Request");
            ContentsViewBase._contentsFrame.SetTabdelegate(
                 new EventDelegate.Callback(ContentsViewBase.GetView(ViewNo.GuildMain).OpenView),
                 new EventDelegate.Callback(ContentsViewBase.GetView(ViewNo.GuildRaidView).OpenView),
                 new EventDelegate.Callback(ContentsViewBase.GetView(ViewNo.GuildMemberListViewer).OpenView),
                 new EventDelegate.Callback(ContentsViewBase.GetView(ViewNo.GuildRequestUpgradeView).OpenView));
        }

        public override void OnInitialize()
        {
            base.OnInitialize();

            // Sets the gap between list entries for the member results list.
            SetSimpleInfoGap(93, 1);

            _creatureName = GetPart<UILabel>(ChildParts.CreatureName);
            _hpGaugeValue = GetPart<UILabel>(ChildParts.GaugeValue);
            _hpGaugeProgress = GetPart<UISprite>(ChildParts.GaugeProgress);

            _turnRaidButton = GetPart<UIButton>(ChildParts.RaidButton);
            // The raid button reopens the guild raid view.
            EventDelegate.Add(_turnRaidButton.onClick, new EventDelegate.Callback(ContentsViewBase.GetView(ViewNo.GuildRaidView).OpenView));

            _prevButton = GetPart<UIButton>(ChildParts.PrevPage);
            EventDelegate.Add(_prevButton.onClick, new EventDelegate.Callback(OpenPrevPage));

            _nextButton = GetPart<UIButton>(ChildParts.NextPage);
            EventDelegate.Add(_nextButton.onClick, new EventDelegate.Callback(OpenNextPage));
        }


        private void SetRaidInfo(RaidData data)
        {
            _currentRaidData = data;
            // The record built from the response takes its history size from the origin data, so
            // both paging buttons are bounded by that size.
            _currentRaidData.historySize = _originRaidData.historySize;

            string overkillGradeColor = Util.GameContents.GetCreatureGradeColorName(data.creatureTableID);
            _creatureName.text = string.Format("[f5d526]LV.{0} {1}", data.creatureLevel, overkillGradeColor);

            int fullHP = TableCreature.GetCreatureHP(data.creatureTableID, data.creatureLevel);
            _hpGaugeValue.text = Util.Text.StringFormat(new string[] { data.bossCurrentHP.ToString(), " / ", fullHP.ToString() });

            // Fraction of HP left for the gauge fill, e.g. 250 of 1000 HP gives 0.25.
            _hpGaugeProgress.fillAmount = (float)data.bossCurrentHP / (float)fullHP;


            string atlasName = TableCreature.GetIllustAtlasName(data.creatureTableID);
            string illustName = TableCreature.GetIllustName(data.creatureTableID);


            // Only the newest record takes its end time from the origin data.
            if( _currentHistoryNumber == 0)
            {
                _currentRaidData.endTime = _originRaidData.endTime;
            }

            // Prev moves to an older record, so it is enabled only below the last index; with
            // historySize 3 it is on at index 0 or 1 and off at 2.
            if( _currentHistoryNumber < _currentRaidData.historySize - 1)
            {
                _prevButton.isEnabled = true;
            } else
            {
                _prevButton.isEnabled = false;
            }

            // Next moves to a newer record, so it is disabled at index 0.
            if( _currentHistoryNumber > 0)
            {
                _nextButton.isEnabled = true;
            } else
            {
                _nextButton.isEnabled = false;
            }

        }

        /// <summary>
        /// Entry point for opening a record: stores the origin data that SetRaidInfo relies on,
        /// then sends the request.
        /// </summary>
        public void RequestRecordList(long raidId, RaidData originRaidData , int historyIndex)
        {
            _originRaidData = originRaidData;
            RequestRecordList(raidId, historyIndex);
        }


        /// <summary>
        /// Asks the game server for the record at historyIndex; the reply goes to
        /// ResponseGetRaidRecord.
        /// </summary>
        public void RequestRecordList(long raidId, int historyIndex)
        {
            creatures.Request req = new creatures.Request();

            req.raid_id = raidId;

            req.raid_history_index = historyIndex;

            SendGameServer(C2S_Command.GET_RAID_RECORD, req, new ResponseDelegate(ResponseGetRaidRecord));
        }

        public override void Refresh()
        {
            base.Refresh();
        }

        private void OpenNextPage()
        {   
            // Steps one record newer and never goes below index 0.
            if (_currentHistoryNumber - 1 >= 0)
            {
                _currentHistoryNumber--;
                RequestRecordList(_currentRaidData.id, _currentHistoryNumber);
            }

        }

        private void OpenPrevPage()
        {
            // Steps one record older and never goes past historySize - 1.
            if (_currentHistoryNumber + 1 <= _currentRaidData.historySize - 1)
            {
                _currentHistoryNumber++;
                RequestRecordList(_currentRaidData.id, _currentHistoryNumber);
            }
        }

        private void ResponseGetRaidRecord(creatures.Response msg)
        {
            List<GuildRaidHistoryData> raidHistoryDataList = new List<GuildRaidHistoryData>();

            RaidData raidData = new RaidData(msg.raid_record);

            SetRaidInfo(raidData);

            foreach (var memberInfo in msg.raid_record.members)
            {
                GuildRaidHistoryData data = new GuildRaidHistoryData(memberInfo);
                raidHistoryDataList.Add(data);
            }

            // Replaces the list contents with one entry per member of this record and redraws it.
            SetDataListWithRefresh(ResponsePacketType.GuildRaidHistorySimpleInfo, raidHistoryDataList);      
        }
    }
}
