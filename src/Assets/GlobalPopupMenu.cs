/*
 * Keeps one shared popup-menu button, created lazily from the PopupMenu prefab under the
 * singleton's transform. Opening moves it to the given position and replaces its click handlers
 * with the caller's delegate followed by ClosePopupMenu, so a click runs the action and then hides
 * the menu.
 */
using UnityEngine;

namespace Creatures
{
    public class GlobalPopupMenu : MonoSingleton<GlobalPopupMenu>
    {
        public static UIButton popupMenu = null;

        public void Awake()
        {
            InitMenuPopup();
        }

        private void InitMenuPopup()
        {
            if (null != popupMenu) return;
            popupMenu = ResourceLoader.CreatePrefab("UI/", "PopupMenu.prefab", transform).GetComponent<UIButton>();
        }

        public static void OpenPopupMenu(EventDelegate del, Vector3 pos)
        {
            MonoSingleton<GlobalPopupMenu>.instance.InitMenuPopup();

            popupMenu.gameObject.SetActive(true);
            popupMenu.transform.position = pos;
            popupMenu.onClick.Clear();
            EventDelegate.Add(popupMenu.onClick, del);
            EventDelegate.Add(popupMenu.onClick, ClosePopupMenu);
        }

        public static void ClosePopupMenu()
        {
            popupMenu.onClick.Clear();
            popupMenu.gameObject.SetActive(false);
        }
    }
}
