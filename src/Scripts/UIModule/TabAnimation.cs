/*
 * Switches between the object's first two children: Start caches them and, unless marked root,
 * hides the second; each OnClick then shows one and hides the other.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
    public class TabAnimation : MonoBehaviour
    {
        /// <summary>
        /// True while the second child is shown; it starts false, so the first click shows the
        /// second child.
        /// </summary>
        bool _isOnButton;

        public bool _isRoot;


        List<GameObject> _buttonObject = new List<GameObject>();

        // Use this for initialization
        void Start()
        {
            // Needs at least two children, or GetChild throws.
            for (int i = 0; i < 2; i++)
            {
                _buttonObject.Add(transform.GetChild(i).gameObject);
            }
            if (!_isRoot)
            {
                _buttonObject[1].SetActive(false);
            }
        }

        void OnClick()
        {
            if (_isOnButton)
            {
                Debug.Log("Close");
                _buttonObject[0].SetActive(true);
                _buttonObject[1].SetActive(false);
                _isOnButton = false;
            }
            else
            {
                Debug.Log("Open");
                _buttonObject[0].SetActive(false);
                _buttonObject[1].SetActive(true);
                _isOnButton = true;
            }
        }
    }
}
