/*
 * Lists the guild's members. OpenView asks the server for the member list, sets RequestUserInfo as
 * the item click handler and marks the player as admin only when they are the guild master. The
 * response turns each member into UserData, updates the stored member count, fills the list and
 * opens the guild tab frame with the member tab selected. The raid tab fetches raid data before
 * opening the raid view, as the main guild view does.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using creatures;

namespace Creatures
{
	public class GuildMemberListViewer : ListViewerBase
    {
        public override void OnInitialize()
        {
            base.OnInitialize();
            SetSimpleInfoGap(93, 1);
        }

        public override void OpenView()
        {
            base.OpenView();
            
            Request request = new Request();
            request.serial = 1;
            SendGameServer(C2S_Command.GET_GUILD_MEMBERS, request, ResponseGetGuildMembers);
            SetSimpleInfoFunc(RequestUserInfo);
            _isAdmin = storageUser.guildData.memberType == GuildMemberLevel.Master ? true : false;
        }

        private void ResponseGetGuildMembers(Response msg)
        {
            List<UserData> userList = new List<UserData>();
            for (int idx = 0; idx < msg.member_list.Count; idx++)
            {
                UserData userData = new UserData(msg.member_list[idx]);
                userList.Add(userData);
            }
            // Keeps the stored member count in step with the server list, so the main guild view
            // shows the same number.
            storageUser.guildData.memberCount = msg.member_list.Count;
            SetDataListWithRefresh(ResponsePacketType.GuildMemberSimpleInfo, userList);

            // The tab frame is set up after the data arrives, with tab 3 selected and its delegate
            // null because this view is the one showing.
            _contentsFrame.OpenTabFrame(3 ,"Tab_Guild", "Tab_GuildAbility", "Tab_Raid", "Tab_MEMBER", "Tab_Request");
            _contentsFrame.SetTabdelegate(GetView(ViewNo.GuildMain).OpenView
                , GetView(ViewNo.GuildAbilityView).OpenView
                , GetRaidViewData
                , null
                , GetView(ViewNo.GuildRequestUpgradeView).OpenView);
            if (nmInfo.IsShowNewMark(NM_CATEGORY.RAID_BATTLE_OPEN)) _contentsFrame.ShowNewIcon(2);
        }

        private void GetRaidViewData()
        {
            Request request = new Request();
            request.serial = 1;
            SendGameServer(C2S_Command.GET_RAIDS, request, ResponseGetRaid);
        }

        private void ResponseGetRaid(Response msg)
        {
            GetView<RaidView>(ViewNo.GuildRaidView).ResponseGetRaid(msg);
            GetView<RaidView>(ViewNo.GuildRaidView).OpenView();
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        /// <summary>
        /// Removes the current list item's data from _dataList, destroys that item and refreshes
        /// the list.
        /// </summary>
        private void ResponseAcceptGuildMember(Response msg)
        {
            _dataList.Remove(GuildMemberSimpleInfo.current.infoData);
            UnityEngine.Object.Destroy(GuildMemberSimpleInfo.current);
            Refresh();
        }

        /// <summary>
        /// Opens the visit view for a member, passing 0 as the guild mark and true as the first
        /// flag.
        /// </summary>
        private void VisitGuildMember(UserData user, FormationDeck deck)
        {
            VisitUIView visitUIView = GetView(ViewNo.VisitUIView).GetComponent<VisitUIView>();
            visitUIView.OpenView();
            visitUIView.SetVisitView(user, deck, 0, true, false, false);
        }
    }
}
