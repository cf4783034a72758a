/*
 * Shows incoming friend requests under the response tab, with a button that refuses all of them.
 * Opening the view fetches the list. The reply tags each entry, rebuilds the rows, lets each row
 * refetch through its end action, and shows the scroll view after 0.15 seconds. When the fetched
 * list is empty, the reply also turns off the friend-request new mark and hides the frame's icons.
 * Among these friend views, this is the one that clears that mark.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures
{
public class FriendsResponseView : ListViewerBase
{
    public enum ChildParts
	{
        FriendCount = 1,
		AllCancle,
		FriendResponseListView = 999,
	}

	UILabel _friendCount;
    UIScrollView     _friendResponseListView;

	UIButton        _btnAllRefuse;

    List<FriendSimpleData> _friendDataList = new List<FriendSimpleData>();

	public FriendsResponseView()
	{
	}

	public override void OnInitialize ()
	{
		base.OnInitialize ();
        SetSimpleInfoGap(93, 1);
        initParts();
    }

    public override void OpenView()
    {
        base.OpenView();
        Init();
    }

    public override void CloseView()
    {
        // Drops any scroll momentum before handing the close to the base class.
        _friendResponseListView.currentMomentum = Vector3.zero;
		base.CloseView();
    }

    public void Init()
    {
        initOption();
        initNetwork();
    }

	public void initParts()
	{
        _friendCount                = GetPart<UILabel>(ChildParts.FriendCount );
        _friendResponseListView     = GetPart<UIScrollView>(ChildParts.FriendResponseListView );
	    _btnAllRefuse	            = GetPart<UIButton>(ChildParts.AllCancle );
		EventDelegate.Add(_btnAllRefuse.onClick, SendAllRefuse);

        // For one service nation setting, the refuse button's 01_Label child is shrunk to fit a
        // centered 70 by 16 rectangle. A missing child makes GetComponent throw here.
        if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
        {
            UILabel btnLabel = _btnAllRefuse.transform.FindChild("01_Label").GetComponent<UILabel>();
            btnLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
            btnLabel.SetRect(0f, 0f, 70f, 16f);
            btnLabel.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
	}

    public void initOption()
    {
        _contentsFrame.OpenTabFrame((int)TAB_FRIENDS.RESPONSE_FRIEND, new string[] { "Tab_MyFriend", "Tab_FindFriend", "Tab_ResponseFriend", "Tab_RequestFriend" });
        // The null third slot is this view's own tab in the shared tab order.
        _contentsFrame.SetTabdelegate(new EventDelegate.Callback[]{
            GetView(ViewNo.FriendsListView).OpenView,
            GetView(ViewNo.FriendsFindListView).OpenView,
            null,
            GetView(ViewNo.FriendsRequestListView).OpenView,            
        });

        // initOption runs before the list arrives, so this icon reflects the mark as it was before
        // this fetch.
        if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.FRIEND_REQUEST))
        {
            _contentsFrame.ShowNewIcon((int)TAB_FRIENDS.RESPONSE_FRIEND);
        }
        else
        {
            _contentsFrame.AllHideNewIcon();
        }
    }

    public void initNetwork()
    {
        SendGetFriendResponseList();
    }

    private void FriendResponseListViewOpen()
    {
        _friendResponseListView.gameObject.SetActive(true);
    }

 	private void SendGetFriendResponseList()
	{
        Debug.Log("SendGetFriendResponseList");
		creatures.Request 	_request = new creatures.Request();
        _request.serial  = 1;
			
		NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.GET_RESPONSE_FRIEND_LIST,_request,ResponseGetFriendResponseList);
	}

    private void ResponseGetFriendResponseList(creatures.Response msg)
	{
        Debug.Log("ResponseGetFriendResponseList");
        _friendDataList = GSingleton<StorageUser>.instance.SetFriendList(msg.friend_info_list);

        // The label uses the stored friend count over the literal 30, not the number of incoming
        // requests.
        if( _friendCount != null)
            _friendCount.text = "" + GSingleton<StorageUser>.instance.friend_count + "/" + "30";

        for (int i = 0; i < _friendDataList.Count; ++i)
        {
            _friendDataList[i].SetNetType(creatures.C2S_Command.GET_RESPONSE_FRIEND_LIST);
        }

        SetSimpleInfoFunc(RequestUserInfo);
        SetDataListWithRefresh<FriendSimpleData>(ResponsePacketType.FriendSimpleInfo,_friendDataList);

        // Registering SendGetFriendResponseList as each row's end action means any row that calls
        // it reloads this list, and can clear the mark below.
        for (int i = 0; i < _simpleInfoList.Count; ++i)
        {
            ((FriendSimpleInfo)_simpleInfoList[i]).SetEndAction(SendGetFriendResponseList);
        }

        // An empty list turns the mark off in NewMarkInfo and hides the icons, so the sibling
        // views skip the icon the next time their initOption runs.
        if (_friendDataList.Count <= 0)
        {
            // 알림메뉴 삭제
            GSingleton<NewMarkInfo>.instance.SetActiveEvent(NM_CATEGORY.FRIEND_REQUEST, false);
            _contentsFrame.AllHideNewIcon();
        }

        Invoke("FriendResponseListViewOpen", 0.15f); 
    }

    private void SendAllRefuse()
	{
        Debug.Log("SendAllCancle");
		creatures.Request 	_request = new creatures.Request();
        _request.serial  = 1;
			
		// The refuse-all reply handler refetches the list, and that refetch clears the new mark if
		// nothing is left.
		NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.ALL_DELETE_RESPONSE_LIST,_request,ResponseAllCancle);
	}

	private void ResponseAllCancle(creatures.Response msg)
	{
        Debug.Log("ResponseAllCancle");
        SendGetFriendResponseList();
	}
}

}
