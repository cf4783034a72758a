/*
 * Hides its icon box when clicked, then asks the main UI view to refresh the special box or the
 * menu box, depending on the configured box type.
 */
using UnityEngine;

namespace Creatures
{
    public class MainViewIconBox : MonoBehaviour
    {
        public GameObject _iconBox;
        public IOCNBOX_TYPE _iconBoxType = IOCNBOX_TYPE.MENUBOX;

        public enum IOCNBOX_TYPE
        {
            NONE = 0,
            SPECIAL,
            MENUBOX,
        }

        void OnClick()
        {
            _iconBox.SetActive(false);

            MainUIView view = (MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView);
            if (view != null)
            {
                // NONE matches no case, so no refresh happens; the box is also left hidden with no
                // refresh if the main view lookup returns null.
                switch (_iconBoxType)
                {
                    case IOCNBOX_TYPE.SPECIAL:
                        view.RefreshSpecialBox();
                        break;
                    case IOCNBOX_TYPE.MENUBOX:
                        view.RefreshMenuBox();
                        break;
                }
            }
        }
    }
}
