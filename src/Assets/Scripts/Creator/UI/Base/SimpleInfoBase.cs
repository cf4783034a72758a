using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures
{
    /// <summary>
    /// 목록의 한 줄(SimpleInfo)의 기본.
    /// 처음 쓰일 때 번호 붙은 자식(composition)을 모으고 OnInitialize 를 부른다.
    /// 줄을 누르면 current 가 되고 목록이 준 함수를 부른다.
    /// </summary>
    public class SimpleInfoBase : MonoBehaviour
    {
        protected static SimpleInfoBase _current;

        protected Dictionary<int, GameObject> composition;
        protected UIButton _infoFuncButton;
        protected int _userId;

        DataStructBase _infoData;
        bool _isInitialize = false;

        public static SimpleInfoBase current { get { return _current; } }
        public DataStructBase infoData { get { return _infoData; } }
        public int userId { get { return _userId; } }

        void Awake()
        {
            Initialize();
        }

        void Initialize()
        {
            if (_isInitialize)
            {
                return;
            }
            _isInitialize = true;

            composition = UI.GetUIChildList<GameObject>(gameObject);

            _infoFuncButton = GetComponent<UIButton>();
            if (null == _infoFuncButton)
            {
                _infoFuncButton = gameObject.AddComponent<UIButton>();
            }

            OnInitialize();
        }

        protected virtual void OnInitialize()
        {
        }

        protected virtual void OnSetSimpleInfo(DataStructBase data)
        {
        }

        public void SetSimpleInfo(DataStructBase data)
        {
            Initialize();

            _infoData = data;
            OnSetSimpleInfo(data);
        }

        /// <summary>
        /// 지금 데이터로 다시 그린다.
        /// </summary>
        public void RefreshSimpleInfo()
        {
            SetSimpleInfo(_infoData);
        }

        public virtual void SetSimpleInfoFuncUnit(EventDelegate.Callback func)
        {
            Initialize();

            _infoFuncButton.onClick.Clear();
            EventDelegate.Add(_infoFuncButton.onClick, SetCurrent);
            if (null != func)
            {
                EventDelegate.Add(_infoFuncButton.onClick, func);
            }
        }

        public virtual void SetSimpleInfoFuncUnit(EventDelegate del)
        {
            Initialize();

            _infoFuncButton.onClick.Clear();
            EventDelegate.Add(_infoFuncButton.onClick, SetCurrent);
            if (null != del)
            {
                EventDelegate.Add(_infoFuncButton.onClick, del);
            }
        }

        public virtual void SetCurrent()
        {
            _current = this;
        }

        protected T GetPart<T>(Enum part)
        {
            return GetPart<T>(Convert.ToInt32(part));
        }

        protected T GetPart<T>(int part)
        {
            if (null == composition)
            {
                composition = UI.GetUIChildList<GameObject>(gameObject);
            }
            return UI.GetPart<T>(composition, part);
        }
    }
}
