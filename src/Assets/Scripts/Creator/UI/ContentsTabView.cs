using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
    /// <summary>
    /// 로비 아래쪽의 메뉴 (LayoutRoot 2) 의 New 표시.
    /// 버튼의 번호는 여는 뷰의 ViewNo 이고 (MenuListView 가 연결), 버튼 아래 99 는 New 표시.
    /// </summary>
    public class ContentsTabView : MonoBehaviour
    {
        public enum Parts
        {
            HomeButton = (int)ViewNo.MainUIView,
            InvenButton = (int)ViewNo.Creature,
            GuildButton = (int)ViewNo.GuildMain,
            FriendsButton = (int)ViewNo.FriendsListView,
            ShopButton = (int)ViewNo.ShopItemView,
        }

        enum ButtonParts
        {
            NewIcon = 99,
        }

        Dictionary<int, GameObject> _parts;
        bool _isInitialize = false;

        public void Initialize()
        {
            if (_isInitialize)
            {
                return;
            }
            _isInitialize = true;

            // 버튼과 뷰의 연결은 같은 오브젝트의 MenuListView 가 한다
            _parts = UI.GetUIChildList<GameObject>(gameObject);

            MenuIconRefresh();
        }

        public GameObject GetUIGameObject(int index)
        {
            Initialize();
            return UI.GetPart<GameObject>(_parts, index);
        }

        /// <summary>
        /// 메뉴 버튼의 New 표시를 새로 정한다.
        /// </summary>
        public void MenuIconRefresh()
        {
            Initialize();

            StorageUser storageUser = GSingleton<StorageUser>.instance;
            NewMarkInfo newMarkInfo = GSingleton<NewMarkInfo>.instance;

            ShowNewIcon(Parts.InvenButton, storageUser.newCreatureList.Count > 0
                || storageUser.newWeaponList.Count > 0
                || storageUser.newProtectionList.Count > 0
                || storageUser.newAccesaryList.Count > 0
                || storageUser.newRuneList.Count > 0);
            ShowNewIcon(Parts.GuildButton, newMarkInfo.IsShowNewMark(NM_CATEGORY.GUILD_QUEST_REWARD));
            ShowNewIcon(Parts.FriendsButton, newMarkInfo.IsShowNewMark(NM_CATEGORY.FRIEND_REQUEST));
            ShowNewIcon(Parts.ShopButton, newMarkInfo.IsShowNewMark(NM_CATEGORY.MAINSHOP_BANNER));
        }

        void ShowNewIcon(Parts button, bool isShow)
        {
            GameObject buttonObj = UI.GetPart<GameObject>(_parts, (int)button);
            if (null == buttonObj)
            {
                return;
            }

            GameObject newIcon = UI.GetPart<GameObject>(UI.GetUIChildList<GameObject>(buttonObj), (int)ButtonParts.NewIcon);
            if (null != newIcon)
            {
                newIcon.SetActive(isShow);
            }
        }
    }
}
