/*
 * On Start, gives each child button a click callback that opens the content view whose number
 * matches that child's key in the child list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
    public class MenuListView : MonoBehaviour
    {
        public MenuListView()
        {
        }

        public void Start()
        {
            Initialize();
        }

        //初期化
        public void Initialize()
        {
            //メニューリストを情報を作る
            Dictionary<int, GameObject> menuList = UI.GetUIChildList<GameObject>(this.gameObject);
            foreach (var item in menuList)
            {
                // The integer key from the child list is cast straight to a view number, so each
                // child's key must match a registered view.
                ContentsViewBase view = ContentsViewBase.GetView((ViewNo)item.Key);
                EventDelegate.Add(item.Value.GetComponent<UIButton>().onClick, new EventDelegate.Callback(view.OpenView));
                Debug.LogWarning(view.name);
            }
        }

    }
}
