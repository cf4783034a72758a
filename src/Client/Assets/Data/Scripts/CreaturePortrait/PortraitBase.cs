using System;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
    /// <summary>
    /// 크리처 포트레이트의 기본 (IconPortrait, AnimationPortrait).
    /// 부품 1 은 초상화 그림, 7 은 선택 표시.
    /// </summary>
    public class PortraitBase : SlotBase
    {
        // state 와 비교하는 값: 이 상태 이상(덱에 있음, 요청 중 ...)이면 고를 수 없다
        public static class State
        {
            public const PortraitState System = PortraitState.Equipped;
            public const PortraitState LOCK = PortraitState.Equipped;
            public const PortraitState Deck = PortraitState.Equipped;
        }

        public static class SelectState
        {
            public const PortraitState BLOCK = PortraitState.Equipped;
        }

        enum BaseParts
        {
            SlotSprite = 1,
            SelectedEffect = 7,
        }

        protected static PortraitBase _current;

        protected UISprite _slotSprite;
        protected UISprite _selectedEffect;

        CreatureData _creatureData;
        PortraitState _state = PortraitState.Empty;
        Formation _portraitFormation = Formation.None;

        public static PortraitBase current { get { return _current; } }

        public CreatureData creatureData { get { return _creatureData; } }
        public int creatureId { get { return (null == _creatureData) ? -1 : _creatureData.creatureId; } }
        public int creatureTableIndex { get { return (null == _creatureData) ? -1 : _creatureData.tableIndex; } }
        public PortraitState state { get { return _state; } }
        public Formation portraitFormation { get { return _portraitFormation; } set { _portraitFormation = value; } }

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

        /// <summary>
        /// 크리처를 보인다. (null 이면 비운다)
        /// </summary>
        public PortraitBase SetPortrait(CreatureData data)
        {
            InitSlot();

            if (null == data)
            {
                ResetSlot();
            }
            _creatureData = data;
            return OnSetPortrait(data);
        }

        internal override void ClearSlot()
        {
            _creatureData = null;
            _state = PortraitState.Empty;
        }

        protected virtual PortraitBase OnSetPortrait(CreatureData data)
        {
            return this;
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
