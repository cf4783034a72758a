using System;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
    /// <summary>
    /// 장비 포트레이트의 기본.
    /// 부품 1 은 초상화 그림, 7 은 선택 표시.
    /// </summary>
    public class ItemPortraitBase : SlotBase
    {
        // state 와 비교하는 값
        public static class State
        {
            public const PortraitState NONE = PortraitState.Unknown;         // 모름 (SimpleInfo 가 그리지 않는 칸)
            public const PortraitState System = PortraitState.Equipped;      // 이 이상이면 고를 수 없다
        }

        public static class ItemPortraitState
        {
            public const PortraitState Equipped = PortraitState.Equipped;
        }

        public static class CardStatus
        {
            public const PortraitState UnSelectable = PortraitState.Equipped;
        }

        enum BaseParts
        {
            SlotSprite = 1,
            SelectedEffect = 7,
        }

        protected static ItemPortraitBase _current;

        protected UISprite _slotSprite;
        protected UISprite _selectedEffect;

        ItemData _itemData;
        PortraitState _state = PortraitState.Empty;

        public static ItemPortraitBase current { get { return _current; } }

        public ItemData itemData { get { return _itemData; } }
        public int itemId { get { return (null == _itemData) ? -1 : _itemData.itemId; } }
        public int itemTableIndex { get { return (null == _itemData) ? -1 : _itemData.tableIndex; } }
        public PortraitState state { get { return _state; } }

        public override void InitSlot()
        {
            if (_isInitialize)
            {
                return;
            }
            base.InitSlot();

            _slotSprite = UI.GetPart<UISprite>(_parts, (int)BaseParts.SlotSprite);
            _selectedEffect = UI.GetPart<UISprite>(_parts, (int)BaseParts.SelectedEffect);
        }

        internal override void ClearSlot()
        {
            _itemData = null;
            _state = PortraitState.Empty;
        }

        /// <summary>
        /// 장비를 보인다. (null 이면 비운다)
        /// </summary>
        public void SetItemPortrait(ItemData data)
        {
            InitSlot();

            if (null == data)
            {
                ResetSlot();
                return;
            }

            _itemData = data;
            OnSetItemPortrait(data);
            ChangeState(PortraitState.Normal);
        }

        protected virtual void OnSetItemPortrait(ItemData data)
        {
        }

        public void ChangeState(PortraitState newState)
        {
            InitSlot();

            _state = newState;
            OnChangeState(newState);
        }

        protected virtual void OnChangeState(PortraitState newState)
        {
        }

        public void SelectSlot(bool isSelect)
        {
            InitSlot();

            if (null != _selectedEffect)
            {
                _selectedEffect.gameObject.SetActive(isSelect);
            }
        }

        protected override void OnClickSlot()
        {
            _current = this;
            base.OnClickSlot();
        }
    }
}
