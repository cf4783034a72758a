/*
 * Passes this GameObject to PopupBase.InitializePopupBase on Awake and calls
 * PopupBase.DestroyAllView when destroyed.
 */
using UnityEngine;

namespace Creatures
{
    public class PopupUIInitializer : MonoBehaviour
    {
        public void Awake()
        {
            PopupBase.InitializePopupBase(gameObject);
        }

        public void OnDestroy()
        {
            PopupBase.DestroyAllView();
        }
    }
}
