/*
 * Shows friend recommendations and nickname search results in one list, inside the friends tab
 * frame it shares with the other friend views. Opening the view sends a recommendation request,
 * and the search button sends the typed nickname instead. Both replies take the same steps: store
 * the returned list, tag each entry, switch to the matching no-data texts when the list is empty,
 * rebuild the rows and show the scroll view 0.15 seconds later. A server counter is copied out of
 * every reply and sent back with the next recommendation request.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures
{
public class FriendsFindView : ListViewerBase
{
    private UILabel _friendCount;
    private UIScrollView _friendFindListView;

    /// <summary>
    /// Starts at 0 and is overwritten by every recommendation or search reply, then sent with the
    /// next recommendation request. As an instance field, it keeps its value between openings of
    /// the view.
    /// </summary>
    private int _recommend_friend_request_count;

    private List<FriendSimpleData> _friendListData = new List<FriendSimpleData>();

    public enum ChildParts
	{
        FriendCount = 1,
		BtnSearch,
        TxtSearch,
		FriendFindListView = 999,
	}

    public enum ServParts
	{
		label01	= 1,
		label02,
	}

	UIButton _btnSearch;
    UILabel _txtSearch;

    UILocalize _nodataTxt01;
    UILocalize _nodataTxt02;

	public FriendsFindView()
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
        // Clears any leftover scroll momentum before the base close, so the list is not still
        // moving when the view is shown again.
        _friendFindListView.currentMomentum = Vector3.zero;
		base.CloseView();
    }

    public void Init()
    {
        initOption();
        initNetwork();

        // These labels are looked up once, after the request has been sent. Both reply handlers
        // write to them when the list comes back empty, so they depend on this lookup having run.
        // ServParts values 1 and 2 are used directly as indexes into the child list of _noData.
        if(null == _nodataTxt01 || null == _nodataTxt02)
        {
            _nodataTxt01 = UI.GetUIChildList<UILocalize>(_noData)[(int)ServParts.label01];
            _nodataTxt02 = UI.GetUIChildList<UILocalize>(_noData)[(int)ServParts.label02];
        }
    }
	
  	public void initParts()
	{
        _friendCount = GetPart<UILabel>(ChildParts.FriendCount);
        _friendFindListView = GetPart<UIScrollView>(ChildParts.FriendFindListView);

        _btnSearch = GetPart<UIButton>(ChildParts.BtnSearch);
        EventDelegate.Add(_btnSearch.onClick, SendSearch);

        _txtSearch = GetPart<UILabel>(ChildParts.TxtSearch);
    }

    public void initOption()
    {
        // The tab names and the callback array below use the same index order. The null slot is
        // this view's own tab.
        _contentsFrame.OpenTabFrame((int)TAB_FRIENDS.FIND_FRIEND, new string[] { "Tab_MyFriend", "Tab_FindFriend", "Tab_ResponseFriend", "Tab_RequestFriend" });
        _contentsFrame.SetTabdelegate(new EventDelegate.Callback[]{
            GetView(ViewNo.FriendsListView).OpenView,
            null,
            GetView(ViewNo.FriendsResponseListView).OpenView,
            GetView(ViewNo.FriendsRequestListView).OpenView,            
        });

        // Only the response tab can get a new icon; otherwise every tab's icon is hidden.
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
        SendGetFriendRecommendationList();
    }

    private void FriendRecommendationListViewOpen()
    {
        _friendFindListView.gameObject.SetActive(true);
    }

 	private void SendGetFriendRecommendationList()
	{
        Debug.Log("SendGetFriendRecommendationList");
		creatures.Request 	_request = new creatures.Request();

        _request.recommend_friend_request_count = _recommend_friend_request_count;

		NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.GET_RECOMMEND_FRIENDS,_request,ResponseGetFriendRecommendationList);
	}

    private void ResponseGetFriendRecommendationList(creatures.Response msg)
	{
        _friendListData = GSingleton<StorageUser>.instance.SetFriendList(msg.friend_info_list);

        // The label shows the stored friend count, not the number of recommendations returned,
        // over the literal 30. Nothing here updates that count.
        if( _friendCount != null)
            _friendCount.text = "" + GSingleton<StorageUser>.instance.friend_count + "/" + "30";

        _recommend_friend_request_count = msg.recommend_friend_request_count;

        // Each entry is tagged with the recommendation command, and ResponseSearch applies the
        // same tag to search results.
        for (int i = 0; i < _friendListData.Count; i++)
        {
            _friendListData[i].SetNetType(creatures.C2S_Command.GET_RECOMMEND_FRIENDS);
        }

        // An empty reply switches both no-data labels to the recommendation texts and re-localizes
        // them so the new keys show at once.
        if (_friendListData.Count <= 0)
        {
            _nodataTxt01.key = "NoList_SearchingFriendsMain";
            _nodataTxt02.key = "NoList_SearchingFriendsDescription";
            _nodataTxt01.OnLocalize();
            _nodataTxt02.OnLocalize();
        }            

        SetSimpleInfoFunc(RequestUserInfo);
        SetDataListWithRefresh<FriendSimpleData>(ResponsePacketType.FriendSimpleInfo,_friendListData);
        
        // Invoke calls the method by its name string after 0.15 seconds, so renaming
        // FriendRecommendationListViewOpen breaks this call without any compile error.
        Invoke("FriendRecommendationListViewOpen", 0.15f); 
    }

    private void SendSearch()
    {
        Debug.Log("SendSearch" + _txtSearch.text);

		creatures.Request 	_request = new creatures.Request();

        // The label text is sent as it is, including an empty string, and the reply goes to
        // ResponseSearch.
        _request.search_friend_nickname = _txtSearch.text;

        NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.SEARCH_FRIEND, _request, ResponseSearch);
	}

    private void ResponseSearch(creatures.Response msg)
	{
        Debug.Log("ResponseSearch" + _txtSearch.text);

        _friendListData = null;
        _friendListData = GSingleton<StorageUser>.instance.SetFriendList(msg.friend_info_list);
        // A search reply also overwrites the counter that is sent with the next recommendation
        // request.
        _recommend_friend_request_count = msg.recommend_friend_request_count;

        for (int i = 0; i < _friendListData.Count; i++)
        {
            _friendListData[i].SetNetType(creatures.C2S_Command.GET_RECOMMEND_FRIENDS);
        }

        // An empty search result uses the search-history texts instead of the recommendation
        // texts.
        if (_friendListData.Count <= 0)
        {
            _nodataTxt01.key = "NotExistSearchHistory";
            _nodataTxt01.OnLocalize();

            _nodataTxt02.key = "NotExistSearchHistoryInfo";
            _nodataTxt02.OnLocalize();
        }

        SetSimpleInfoFunc(RequestUserInfo);
        SetDataListWithRefresh<FriendSimpleData>(ResponsePacketType.FriendSimpleInfo,_friendListData);

        Invoke("FriendRecommendationListViewOpen", 0.15f); 
    }
}

}
