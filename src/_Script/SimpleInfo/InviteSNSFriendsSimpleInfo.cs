/*
 * Shows one SNS friend row with a name label, a thumbnail downloaded from a path, and a check mark
 * that a button toggles. OnInitialize looks up the parts and wires the click handler, then
 * OnSetSimpleInfo fills the label, clears the texture and starts a coroutine that downloads the
 * thumbnail.
 */
using System.Collections;
using UnityEngine;

using static Util;

namespace Creatures
{
    public class InviteSNSFriendsSimpleInfoData : DataStructBase
    {
        public bool _isCheckInvite = false;

        public string _friendName = string.Empty;
        public string _thumbNailPath = string.Empty;

        public InviteSNSFriendsSimpleInfoData()
        {
        }
    }

    public class InviteSNSFriendsSimpleInfo : SimpleInfoBase
    {
        public enum Parts
        {            
            Photo = 1,
            UserName,
            CheckMark
        }
        
        private UITexture _uiTexThumbnail = null;
        private UILabel _labelUserName = null;
        private UISprite _sprCheckMark = null;
        private UIButton _buttonCheckInvite = null;

        private bool _isCheck = false;

        protected override void OnInitialize()
        {
            _uiTexThumbnail = GetPart<UITexture>(Parts.Photo);
            _labelUserName = GetPart<UILabel>(Parts.UserName);
            _sprCheckMark = GetPart<UISprite>(Parts.CheckMark);
            // The button and the sprite both come from the CheckMark part, so clicking the mark
            // itself toggles it.
            _buttonCheckInvite = GetPart<UIButton>(Parts.CheckMark);

            EventDelegate.Add(_buttonCheckInvite.onClick, OnCheckInvite);

            _sprCheckMark.enabled = _isCheck;
        }

        protected override void OnSetSimpleInfo(DataStructBase data)
        {
            InviteSNSFriendsSimpleInfoData inviteSNSFriendsData = (InviteSNSFriendsSimpleInfoData)data;
            _labelUserName.text = inviteSNSFriendsData._friendName;
            // Clearing first keeps the previous texture from showing while the new download runs.
            _uiTexThumbnail.mainTexture = null;
            
            StartCoroutine(GetThumbnail(inviteSNSFriendsData));
        }

        IEnumerator GetThumbnail(InviteSNSFriendsSimpleInfoData data)
        {
            WWW www = new WWW(data._thumbNailPath);
            yield return www;

            // Assigns only if infoData is still this same object, so a download finishing after
            // infoData changed is dropped.
            if (data == infoData)
                _uiTexThumbnail.mainTexture = www.texture;
        }

        void OnCheckInvite()
        {
            _isCheck = !_isCheck;
            _sprCheckMark.enabled = _isCheck;
        }
    }
}
