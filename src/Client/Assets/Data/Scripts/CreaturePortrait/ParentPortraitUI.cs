using UnityEngine;

namespace Creatures
{
    /// <summary>
    /// 보상/아이템 한 칸의 자리(_parent) 에 크리처(UI/Portrait), 장비(UI/ItemPortrait), 재화(UI/SlotSprite) 를 만들어 보인다.
    /// 자리의 부품 2 는 받음 표시(체크).
    /// </summary>
    public class ParentPortraitUI
    {
        enum ParentParts
        {
            CheckIcon = 2,
        }

        public GameObject _parent;
        public SlotBase _slotBase;

        public ParentPortraitUI(GameObject parent)
        {
            _parent = parent;
        }

        /// <summary>
        /// type 이 크리처/장비면 index 는 테이블 번호, 그 외(재화, 뽑기권 ...)는 amount 가 수량.
        /// </summary>
        public SlotBase SetPortrait(ItemType type, int index, int amount, PORTRAIT_RECEIVE_TYPE receiveType, int layer, bool isOpenPopup = true)
        {
            RemovePortrait();

            switch (type)
            {
                case ItemType.Creature:
                    {
                        IconPortrait portrait = CreateSlot<IconPortrait>("Portrait.prefab");
                        portrait.SetPortraitFromTableIndex(index, isOpenPopup);
                        _slotBase = portrait;
                    }
                    break;
                case ItemType.CreatureItem:
                    {
                        ItemPortrait portrait = CreateSlot<ItemPortrait>("ItemPortrait.prefab");
                        portrait.SetPortraitFromTableIndex(index, isOpenPopup);
                        _slotBase = portrait;
                    }
                    break;
                default:
                    {
                        SlotSprite slot = CreateSlot<SlotSprite>("SlotSprite.prefab");
                        slot.SetSpriteSlot(type, amount);
                        _slotBase = slot;
                    }
                    break;
            }

            SetLayer(layer);
            ShowCheckIcon(receiveType == PORTRAIT_RECEIVE_TYPE.RECEIVED, receiveType == PORTRAIT_RECEIVE_TYPE.ENABLE_RECEIVE);
            return _slotBase;
        }

        /// <summary>
        /// 내가 가진 크리처(creatureId)/장비(itemId) 로 보인다.
        /// </summary>
        public SlotBase SetNoPortrait(ItemType type, int myNo, PORTRAIT_RECEIVE_TYPE receiveType, int layer)
        {
            RemovePortrait();

            if (type == ItemType.CreatureItem)
            {
                ItemPortrait portrait = CreateSlot<ItemPortrait>("ItemPortrait.prefab");
                portrait.SetPortraitFromItemData(GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(myNo), true, ItemPopupStyle.INFO, ITEMPOPUP_SIMPLEINFO_TYPE.INFO);
                _slotBase = portrait;
            }
            else
            {
                IconPortrait portrait = CreateSlot<IconPortrait>("Portrait.prefab");
                portrait.SetPortraitFromCreatureID(myNo, true);
                _slotBase = portrait;
            }

            SetLayer(layer);
            ShowCheckIcon(receiveType == PORTRAIT_RECEIVE_TYPE.RECEIVED, receiveType == PORTRAIT_RECEIVE_TYPE.ENABLE_RECEIVE);
            return _slotBase;
        }

        /// <summary>
        /// 재화 칸의 수량을 바꾼다. 0 보다 작으면 숨긴다.
        /// </summary>
        public void SetSlotPortraitValue(int value)
        {
            SlotSprite slot = _slotBase as SlotSprite;
            if (null != slot)
            {
                slot.SetValue(value);
            }
        }

        public void RemovePortrait()
        {
            if (null != _slotBase)
            {
                _slotBase.transform.parent = null;
                Object.Destroy(_slotBase.gameObject);
                _slotBase = null;
            }
        }

        /// <summary>
        /// 받음 표시. isReceived 면 체크가 보인다.
        /// </summary>
        public void ShowCheckIcon(bool isReceived, bool isEnableReceive)
        {
            GameObject checkIcon = UI.GetPart<GameObject>(UI.GetUIChildList<GameObject>(_parent), (int)ParentParts.CheckIcon);
            if (null != checkIcon)
            {
                checkIcon.SetActive(isReceived);
            }
        }

        T CreateSlot<T>(string prefabName) where T : SlotBase
        {
            GameObject go = ResourceLoader.CreatePrefab("UI/", prefabName, _parent.transform);
            T slot = go.GetComponent<T>();
            slot.InitSlot();
            return slot;
        }

        void SetLayer(int layer)
        {
            if (null != _slotBase)
            {
                Util.Layer.ChangeLayersRecursively(_slotBase.transform, layer);
            }
        }
    }
}
