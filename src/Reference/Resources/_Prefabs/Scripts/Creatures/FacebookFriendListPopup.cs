/*
 * Invite-friend list popup. Initialization binds its labels, the reward icon and the send button,
 * and sets the reward text once from TableInitCost.GetInviteFriendReward(1). Each opening hides
 * the no-data marker and empties the selected-friend list.
 */
namespace Creatures
{
    using System.Collections.Generic;
    using UnityEngine;

    public class FacebookFriendListPopup : ListPopupBase
    {
        /// <summary>
        /// Enum order gives the values 0 to 4 passed to GetPart.
        /// </summary>
        private enum Parts
        {
            InviteValue,
            RewardIcon,
            RewardValue,
            SendButton,
            NoData,
        }

        private UILabel _inviteValue;
        private UISprite _rewardIcon;
        private UILabel _rewardValue;
        private UIButton _sendButton;

        public GameObject _noData;
        /// <summary>
        /// Cleared on every open, so selections do not carry over between openings.
        /// </summary>
        public List<string> _selectFriendList = new List<string>();

        public override void OnInitialize()
        {
            base.OnInitialize();

            SetSimpleInfoGap(62, 2);

            _inviteValue = GetPart<UILabel>(Parts.InviteValue);
            _rewardIcon = GetPart<UISprite>(Parts.RewardIcon);
            _rewardValue = GetPart<UILabel>(Parts.RewardValue);
            // The reward amount is read once here, not on each open.
            _rewardValue.text = Util.Text.StringFormat("x",TableInitCost.GetInviteFriendReward(1).ToString());

            _sendButton = GetPart<UIButton>(Parts.SendButton);
            EventDelegate.Add(_sendButton.onClick, SendInviteFriend);

            // Replaces whatever was assigned to this public field in the inspector with the NoData
            // part.
            _noData = GetPart<GameObject>(Parts.NoData);
        }

        public override void OpenPopup(bool isIndependent = true)
        {
            base.OpenPopup(isIndependent);

            // Runs after the base open, so the reset applies to a visible popup.
            GetInviteSNSUser();
        }

        public override void ClosePopup()
        {
            base.ClosePopup();
            //표시 오류 방지..
            scrollView.currentMomentum = Vector3.zero;
        }

        private void GetInviteSNSUser()
        {
            _noData.SetActive(false);
            _selectFriendList.Clear();
        }

        public void OnFriendsCallBack(string msg)
        {            
        }

        public void SelectFriend(string facebookID)
        {
        }

        private void SendInviteFriend()
        {
            
        }
    }
}
