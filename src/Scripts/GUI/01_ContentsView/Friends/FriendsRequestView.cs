/*
 * Shows the friend requests the player has sent, under the request tab of the shared friends
 * frame, with a button that cancels all of them. Opening the view fetches the list. The reply tags
 * each entry, rebuilds the rows, lets each row refetch the list through its end action, and shows
 * the scroll view after 0.15 seconds. Cancelling all sends one delete command and refetches when
 * it is answered, so the list on screen is rebuilt from the server's reply and not from local
 * edits.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
public class FriendsRequestView : ListViewerBase
{
    public enum ChildParts
	{
        FriendCount = 1,
		AllCancle,
		FriendRequestListView = 999,
	}

    private UILabel    _friendCount;

    List<FriendSimpleData> _friendDataList = new List<FriendSimpleData>();

	UIScrollView 	_friendRequestListView;
    
	UIButton m_BtnAllCalcle;

	public FriendsRequestView()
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
        // Resets scroll momentum before the base close runs.
        _friendRequestListView.currentMomentum = Vector3.zero;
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
        _friendRequestListView      = GetPart<UIScrollView>(ChildParts.FriendRequestListView );
        m_BtnAllCalcle = GetPart<UIButton>(ChildParts.AllCancle);
        EventDelegate.Add(m_BtnAllCalcle.onClick, SendAllCancle);

        // For one service nation setting, the button's child label 01_Label is set to shrink its
        // text into a 70 by 16 rectangle centered on the button. FindChild returns null if that
        // child is missing, and the next line would then throw.
        if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
        {
            UILabel btnLabel = m_BtnAllCalcle.transform.FindChild("01_Label").GetComponent<UILabel>();
            btnLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
            btnLabel.SetRect(0f, 0f, 70f, 16f);
            btnLabel.transform.localPosition = new Vector3(0f,0f,0f);
        }
	}

    public void initOption()
    {
        _contentsFrame.OpenTabFrame((int)TAB_FRIENDS.REQUEST_FRIEND, new string[] { "Tab_MyFriend", "Tab_FindFriend", "Tab_ResponseFriend", "Tab_RequestFriend" });
        // The slot order follows the tab names. The fourth slot is null because it is this view's
        // own tab.
        _contentsFrame.SetTabdelegate(new EventDelegate.Callback[]{
            GetView(ViewNo.FriendsListView).OpenView,
            GetView(ViewNo.FriendsFindListView).OpenView,
            GetView(ViewNo.FriendsResponseListView).OpenView,
            null,            
        });

        // The new icon goes on the response tab, not on this one, so a pending incoming request is
        // still marked while this view is open.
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
        SendGetFriendRequestList();
    }

    private void FriendRequestListViewOpen()
    {
        _friendRequestListView.gameObject.SetActive(true);
    }

 	private void SendGetFriendRequestList()
	{
        Debug.Log("SendGetFriendRequestList");
		creatures.Request 	_request = new creatures.Request();
        _request.serial  = 1;
			
		NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.GET_REQUEST_FRIEND_LIST,_request,ResponseGetFriendRequestList);
	}

    private void ResponseGetFriendRequestList(creatures.Response msg)
	{
        _friendDataList = GSingleton<StorageUser>.instance.SetFriendList(msg.friend_info_list);

        // Shows the stored friend count over the literal 30, not the number of sent requests.
        if( _friendCount != null)
            _friendCount.text = "" + GSingleton<StorageUser>.instance.friend_count + "/" + "30";

        for (int i = 0; i < _friendDataList.Count; ++i)
        {
            _friendDataList[i].SetNetType(creatures.C2S_Command.GET_REQUEST_FRIEND_LIST);
        }

        SetSimpleInfoFunc(RequestUserInfo);
		SetDataListWithRefresh<FriendSimpleData>(ResponsePacketType.FriendSimpleInfo,_friendDataList);

        // End actions are set after the refresh so they apply to the current rows. Any row that
        // calls its end action causes a full refetch.
        for (int i = 0; i < _simpleInfoList.Count; ++i)
        {
            ((FriendSimpleInfo)_simpleInfoList[i]).SetEndAction(SendGetFriendRequestList);
        }

        Invoke("FriendRequestListViewOpen", 0.15f); 
    }

    private void SendAllCancle()
	{
        Debug.Log("SendAllCancle");
		creatures.Request 	_request = new creatures.Request();
        _request.serial  = 1;
			
		// RequestAllCancle is the reply handler despite its name. It only refetches, so cancelled
		// entries disappear when the new list arrives.
		NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.ALL_DELETE_REQUEST_LIST,_request,RequestAllCancle);
	}

	private void RequestAllCancle(creatures.Response msg)
	{
        Debug.Log("RequestAllCancle");
        SendGetFriendRequestList();
	}
}

}
