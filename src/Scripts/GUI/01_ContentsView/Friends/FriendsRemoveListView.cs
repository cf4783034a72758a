/*
 * Lists the friends that can be removed, with a button that returns to the friend list. Unlike the
 * sibling friend views, it fetches its parts on every open. The order initParts, initOption,
 * initNetwork matters because initOption hides the scroll view that initParts has just fetched.
 * The fetch reply fills the rows, registers SendGetFriend as each row's end action so the list can
 * reload, and shows the scroll view again 0.15 seconds later.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
public class FriendsRemoveListView : ListViewerBase
{
    public enum ChildParts
	{
        FriendCount = 1,
        BtnFriendList,
        FriendRemoveListView = 999,
	}

	UILabel m_FriendCount;
    UIScrollView 	m_FriendRemoveListView;
	UIButton    m_FriendListBtn;

    List<FriendSimpleData> m_FriendListData = new List<FriendSimpleData>();
	
    public FriendsRemoveListView()
	{
	}

	public override void OnInitialize ()
	{
		base.OnInitialize ();
        SetSimpleInfoGap(93, 1);
    }

    public override void OpenView()
    {
        base.OpenView();
		Init();
    }

    public void Init()
    {
		initParts();
		initOption();
        initNetwork();
    }

    public void initOption()
    {
        _contentsFrame.OpenTabFrame((int)TAB_FRIENDS.MY_FRIEND, new string[]{"Tab_MyFriend","Tab_FindFriend","Tab_ResponseFriend","Tab_RequestFriend"});
        _contentsFrame.SetTabdelegate(new EventDelegate.Callback[]{	
											null,
											GetView(ViewNo.FriendsFindListView).OpenView,
											GetView(ViewNo.FriendsResponseListView).OpenView,
											GetView(ViewNo.FriendsRequestListView).OpenView,
											});

        // Hides the list from the moment the view opens until FriendListViewOpen runs after the
        // reply has rebuilt the rows.
        m_FriendRemoveListView.gameObject.SetActive(false);
    }

	public void initParts()
	{
		m_FriendCount	        = GetPart<UILabel>(ChildParts.FriendCount );
        m_FriendRemoveListView  = GetPart<UIScrollView>(ChildParts.FriendRemoveListView );
        m_FriendListBtn         = GetPart<UIButton>(ChildParts.BtnFriendList );

	    // Because initParts runs on every open, this handler is added again each time the view
	    // opens.
	    EventDelegate.Add(m_FriendListBtn.onClick, FriendListView); 
    }

    public void FriendListView()
	{
        FriendsListViewer contentsView = (FriendsListViewer)GetView(ViewNo.FriendsListView);
        contentsView.OpenView();
	}

    public void initNetwork()
    {
        SendGetFriend();
    }
	
    private void SendGetFriend()
	{
        Debug.Log("ReMove SendGetFriend");
		creatures.Request 	_request = new creatures.Request();
        _request.serial  = 1;
			
		NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.GET_FRIENDS,_request,ResponseGetFriend);
	}

    private void ResponseGetFriend(creatures.Response msg)
    {
        Debug.Log("ReMove ResponseGetFriend");

        m_FriendListData = GSingleton<StorageUser>.instance.SetFriendList(msg.friend_info_list);

        for (int i = 0; i < m_FriendListData.Count; ++i)
        {
            m_FriendListData[i].SetNetType(creatures.C2S_Command.CHEAT);
        }

        // Unlike the other friend views, this count uses the size of the fetched list and not the
        // stored friend count.
        if( m_FriendCount != null)
            m_FriendCount.text = "" + m_FriendListData.Count + "/" + "30";

        SetSimpleInfoFunc(RequestUserInfo);
        SetDataListWithRefresh<FriendSimpleData>(ResponsePacketType.FriendSimpleInfo, m_FriendListData);

        // Each row gets SendGetFriend as its end action, so any row that calls it reloads the
        // whole list.
        for (int i = 0; i < _simpleInfoList.Count; ++i)
        {
            ((FriendSimpleInfo)_simpleInfoList[i]).SetEndAction( SendGetFriend );
        }

        Invoke("FriendListViewOpen", 0.15f); 
    }

    private void FriendListViewOpen()
    {
        m_FriendRemoveListView.gameObject.SetActive(true);
    }
}

}
