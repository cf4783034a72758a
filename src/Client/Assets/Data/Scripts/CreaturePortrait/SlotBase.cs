using System;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
    /// <summary>
    /// 포트레이트/아이콘 한 칸의 기본.
    /// 번호 붙은 자식(_parts)을 모으고, 누르면 (current 를 정하고) 정해진 함수를 부른다.
    /// </summary>
    public class SlotBase : MonoBehaviour
    {
        protected Dictionary<int, GameObject> _parts;
        protected bool _isInitialize = false;

        UIButton _slotButton;
        bool _isAnimation = false;

        public UIButton slotButton
        {
            get
            {
                InitSlot();
                return _slotButton;
            }
        }

        public bool isAnimation
        {
            get { return _isAnimation; }
            set { _isAnimation = value; }
        }

        /// <summary>
        /// 부품을 모은다. (한 번만)
        /// </summary>
        public virtual void InitSlot()
        {
            if (_isInitialize)
            {
                return;
            }
            _isInitialize = true;

            _parts = UI.GetUIChildList<GameObject>(gameObject);

            _slotButton = GetComponent<UIButton>();
            if (null == _slotButton)
            {
                _slotButton = gameObject.AddComponent<UIButton>();
            }
        }

        /// <summary>
        /// 빈 칸으로 되돌린다.
        /// </summary>
        public void ResetSlot()
        {
            InitSlot();
            ClearSlot();
            OnResetSlot();
        }

        // 칸이 들고 있는 데이터를 지운다
        internal virtual void ClearSlot()
        {
        }

        protected virtual void OnResetSlot()
        {
        }

        /// <summary>
        /// 눌렀을 때 부를 것. null 이면 지운다.
        /// </summary>
        public void SetSlotCallFunc(EventDelegate func)
        {
            InitSlot();

            _slotButton.onClick.Clear();
            if (null == func)
            {
                return;
            }

            EventDelegate.Add(_slotButton.onClick, OnClickSlot);
            EventDelegate.Add(_slotButton.onClick, func);
        }

        // 누른 칸을 current 로 정하고 눌린 연출
        protected virtual void OnClickSlot()
        {
            UIDirectionHandler.PortraitTouchDirection(this);
        }

        // 눌린 연출(iTween)이 끝나면 불린다
        void ResetIsAnimation()
        {
            _isAnimation = false;
        }

        public void SetScale(float x, float y)
        {
            transform.localScale = new Vector3(x, y, 1f);
        }

        public void SetPosition(float x, float y)
        {
            transform.localPosition = new Vector3(x, y, transform.localPosition.z);
        }
    }
}
