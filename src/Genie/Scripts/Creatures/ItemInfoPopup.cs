/*
 * Shows a popup describing one item: OnInitialize caches the title, icon and contents widgets
 * under the Info part, and OpenItemInfoPopup opens the popup, fills them and places the panel at a
 * given height.
 */
using UnityEngine;

namespace Creatures
{
    public class ItemInfoPopup : PopupBase
    {
        private enum Parts
        {
            Info = 1,
        }

        private enum InfoParts
        {
            Title = 1,
            Icon = 2,
            Contents = 3,
        }

        private GameObject _infoObj;
        private UILabel _title;
        private UISprite _icon;
        private UILabel _contents;

        public override void OnInitialize()
        {
            _infoObj = GetPart<GameObject>(Parts.Info);
            // Widgets are picked by their index in each child list.
            _title = UI.GetUIChildList<UILabel>(_infoObj)[1];
            _icon = UI.GetUIChildList<UISprite>(_infoObj)[2];
            _contents = UI.GetUIChildList<UILabel>(_infoObj)[3];

            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                // The title text shrinks to fit a 300 by 18 rect placed 140 units up.
                _title.overflowMethod = UILabel.Overflow.ShrinkContent;
                _title.SetRect(0, 0, 300, 18);
                _title.transform.localPosition = new Vector3(0, 140, 0);
            }
        }

        public override void OpenPopup(bool isOvelapped)
        {
            base.OpenPopup(isOvelapped);
        }

        public void OpenItemInfoPopup(string title, string iconName, string contents, int posY)
        {
            // The fields set in OnInitialize must already exist here.
            OpenPopup(true);

            _title.text = title;
            _icon.spriteName = iconName;
            _contents.text = contents;
            // This sets the world position, so x and z become 0 and only posY varies.
            _infoObj.transform.position = new Vector3(0, posY);
        }
    }
}
