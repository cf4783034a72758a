/*
 * Shows the player's friend list and lets them send a gift to every eligible friend at once, open
 * the removal view, or challenge a friend to a match. Opening the view fetches the list. The reply
 * tags each friend, decides whether the all-gift button can be used, rebuilds the rows and
 * connects each row's battle action to RequestFriendBattle. The all-gift reply edits the fetched
 * entries and the rows in place and does not refetch. A battle request first checks the inventory,
 * then asks the game server for a friendly match, and opens a waiting popup once that request is
 * answered.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
public class FriendsListViewer : ListViewerBase
{
    public enum ChildParts
	{
        FriendCount = 1,
		RemoveButton,
		AllGiftButton,
		FriendListView = 999,
	}
    
    public void SendTestNet()
	{
		creatures.Request 	_request = new creatures.Request();

        creatures.Request.SweepDungeon _sweep_dungeon_info = new creatures.Request.SweepDungeon();
        _sweep_dungeon_info.dungeon_id = 201000007;
        _sweep_dungeon_info.dungeon_type = 1;
        _sweep_dungeon_info.region_id = GSingleton<StorageDungeon>.instance.currentRegionNo;
        _sweep_dungeon_info.sweep_count = 1;
        _sweep_dungeon_info.world_id = 0;

        _request.sweep_dungeon_info = _sweep_dungeon_info;

        NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.SWEEP_DUNGEON, _request, ResponseTestNet);
	}

    private void ResponseTestNet(creatures.Response msg)
    {
    }

    /// <summary>
    /// Replaced by each friend fetch and edited in place by ResponseAllGift.
    /// </summary>
    List<FriendSimpleData>  _friendDataList = new List<FriendSimpleData>();

	UIButton _allGift;

	UILabel _friendCount;

	UIScrollView _friendListView;

    UIButton _removeFriend;

    public FriendsListViewer()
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
        // Stops any remaining scroll motion before the base class closes the view.
        _friendListView.currentMomentum = Vector3.zero;
		base.CloseView();
    }

    public void Init()
    {      
        initOption();
        initNetwork();
    }

    public void initOption()
    {
        // Highlights the my-friends tab. The null callback sits in that tab's own slot, and the
        // other slots open the sibling views.
        _contentsFrame.OpenTabFrame((int)TAB_FRIENDS.MY_FRIEND, new string[] { "Tab_MyFriend", "Tab_FindFriend", "Tab_ResponseFriend", "Tab_RequestFriend" });
        _contentsFrame.SetTabdelegate(new EventDelegate.Callback[]{
            null,
            GetView(ViewNo.FriendsFindListView).OpenView,
            GetView(ViewNo.FriendsResponseListView).OpenView,
            GetView(ViewNo.FriendsRequestListView).OpenView,            
        });

        if( GSingleton<NewMarkInfo>.instance.IsShowNewMark( NM_CATEGORY.FRIEND_REQUEST ) )
        {
            _contentsFrame.ShowNewIcon( (int)TAB_FRIENDS.RESPONSE_FRIEND );
        }
		else
        {
			_contentsFrame.AllHideNewIcon();
		}
    }

	public void initParts()
	{
        _friendCount      = GetPart<UILabel>(ChildParts.FriendCount );
        _friendListView   = GetPart<UIScrollView>(ChildParts.FriendListView );
		_allGift          = GetPart<UIButton>(ChildParts.AllGiftButton );

		// Button handlers are attached only here, because initParts runs from OnInitialize and not
		// on every open.
		EventDelegate.Add(_allGift.onClick, SendAllGift);

        _removeFriend     = GetPart<UIButton>(ChildParts.RemoveButton);

        EventDelegate.Add(_removeFriend.onClick, RemoveView);	
	}

    public void initNetwork()
    {
        SendGetFriend();
    }

	private void SendGetFriend()
	{
        Debug.Log("SendGetFriend");
		creatures.Request 	_request = new creatures.Request();
        _request.serial  = 1;
			
		NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.GET_FRIENDS,_request,ResponseGetFriend);
	}

    private void ResponseGetFriend(creatures.Response msg)
    {
        Debug.Log("ResponseGetFriend");
        _friendDataList = GSingleton<StorageUser>.instance.SetFriendList(msg.friend_info_list);

        bool friend_gift_enable = false;
        // A friend counts as giftable when presentTime is at or above the table's reset time, or
        // is zero or less. For example, with a reset time of 100, friends at 0 or 150 qualify and
        // a friend at 50 does not. One qualifying friend is enough to enable the button.
        for (int i = 0; i < _friendDataList.Count; i++)
        {
            _friendDataList[i].SetNetType(creatures.C2S_Command.GET_FRIENDS);

            if (_friendDataList[i].presentTime >= TableInitData.GetFriendPresentResetTime(1) || _friendDataList[i].presentTime <= 0)
            {
                friend_gift_enable = true;
            }
        }

        // The stored friend count is set from the list size inside this null check, so it changes
        // only when the count label part exists. The gift button test and ResponseAllGift both
        // read that count.
        if (_friendCount != null)
        {
            GSingleton<StorageUser>.instance.friend_count = _friendDataList.Count;
            _friendCount.text = "" + GSingleton<StorageUser>.instance.friend_count + "/" + "30";
        }

        SetSimpleInfoFunc(RequestUserInfo);
        SetDataListWithRefresh<FriendSimpleData>(ResponsePacketType.FriendSimpleInfo, _friendDataList);

        // Battle callbacks are attached after SetDataListWithRefresh, so they go to the rows that
        // exist after the refresh. The cast throws if a row is not a FriendSimpleInfo.
        for (int i = 0; i < _simpleInfoList.Count; ++i)
        {
            ((FriendSimpleInfo)_simpleInfoList[i]).SetBattle(RequestFriendBattle);
        }

        // The button needs at least one giftable friend and a stored count above zero. Otherwise
        // it gets the disabled sprite and stops reacting to clicks.
        if (friend_gift_enable && GSingleton<StorageUser>.instance.friend_count > 0)
        {
            _allGift.normalSprite = "btn_base_06";
            _allGift.enabled = true;
        }
        else
        {
            _allGift.normalSprite = "btn_base_disable";
            _allGift.enabled = false;
        }

        // The method is named as a string, so renaming FriendListViewOpen silently stops the list
        // from appearing.
        Invoke("FriendListViewOpen", 0.15f);

    }

    private void FriendListViewOpen()
    {
        _friendListView.gameObject.SetActive(true);
    }

	private void SendAllGift()
	{
        Debug.Log("SendAllGift");
		creatures.Request 	_request = new creatures.Request();
        _request.serial = 1;
			
		NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.ALL_PRESENT_FRIEND,_request,ResponseAllGift);
	}

	private void ResponseAllGift(creatures.Response msg)
	{
        Debug.Log("ResponseAllGift");

        // With no stored friends the reply is dropped, and no popup opens.
        if (GSingleton<StorageUser>.instance.friend_count <= 0)
        {
            return;
        }

        // Uses the same eligibility test as ResponseGetFriend and sets each matching friend's
        // presentTime to 1. After that, the local entry no longer passes the zero-or-less branch
        // until the list is fetched again.
        for (int i = 0; i < _friendDataList.Count; i++)
        {
            if (_friendDataList[i].presentTime >= TableInitData.GetFriendPresentResetTime(1) || _friendDataList[i].presentTime <= 0)
            {
                _friendDataList[i].presentTime = 1;
            }
        }

        // The single-gift control is disabled on every row, not only on the rows that were
        // eligible.
        for (int i = 0; i < _simpleInfoList.Count; ++i)
        {
            ((FriendSimpleInfo)_simpleInfoList[i]).SingleGift_Disable();
        }

        GlobalSystemPopup.OpenPopup(true);
        GlobalSystemPopup.SetPopup("Title_SendPresent", "Cont_SendPresent", false);
    }

    private void RemoveView()
	{
        FriendsRemoveListView contentsView = (FriendsRemoveListView)GetView(ViewNo.FriendsRemoveListView);
        contentsView.OpenView();
	}

    public void RequestFriendBattle(int _id)
    {
        // When the inventory is over its limit, the popup's confirm button leads to
        // EnterCreatureInven and no match request is sent.
        if( GSingleton<StorageUser>.instance.IsInvenOver() )
        {
            GlobalSystemPopup.OpenPopup(true);
            GlobalSystemPopup.SetPopup("Title_OverInven", "Cont_OverInven", true);
            GlobalSystemPopup.SetConfirmationFunc(EnterCreatureInven);

            return;
        }

        SendRequestMatchCheck(_id);
    }

    //친구 대전 신청시 리스폰스 받은후 대기창 생성
    private void SearchBattle()
    {
        SearchPopup Matchpopup = PopupBase.GetPopup(PopupUINo.SearchPopup).GetComponent<SearchPopup>();
        Matchpopup.OpenPopupWithFriendMatchCheck();
        Matchpopup.SetSearchPopup("Title_WiatFriendBattle", "Cont_WiatFriendBattle01");
    }

    //친구대전 매치신청
    private void SendRequestMatchCheck(int _id)
    {
        creatures.Request _request = new creatures.Request();

        _request.user_id = _id;
        // Requests a friendly, non-tutorial match against the given user id. The reply handler
        // ignores the reply's contents and only opens the waiting popup.
        _request.friendly_match = true;
        _request.tutorial_match = false;

        SendGameServer(creatures.C2S_Command.REQUEST_MATCH, _request, ResponseRequestMatchCheck, false);
    }

    private void ResponseRequestMatchCheck(creatures.Response msg)
    {
        SearchBattle();
    }
}

}
