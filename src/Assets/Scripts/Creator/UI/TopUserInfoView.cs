using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
    /// <summary>
    /// 로비 위쪽의 재화 표시줄 (LayoutRoot 1). 각 부품은 값을 보이는 라벨이다.
    /// </summary>
    public class TopUserInfoView : MonoBehaviour
    {
        public enum Parts
        {
            Ap = 1,
            Bp = 2,
            Gold = 3,
            Gem = 4,
            Cp = 5,
        }

        Dictionary<int, UILabel> _labels;

        void Initialize()
        {
            if (null == _labels)
            {
                _labels = UI.GetUIChildList<UILabel>(gameObject);
            }
        }

        public void OnEnable()
        {
            RefreshData();
        }

        /// <summary>
        /// 주어진 재화를 다시 보인다. 없으면 모두.
        /// </summary>
        public void RefreshData(params ItemType[] types)
        {
            if (null == types || types.Length == 0)
            {
                types = new ItemType[] { ItemType.Ap, ItemType.Bp, ItemType.Gold, ItemType.Gem, ItemType.Cp };
            }

            for (int i = 0; i < types.Length; i++)
            {
                RefreshSingleData(types[i]);
            }
        }

        public void RefreshSingleData(ItemType type)
        {
            Initialize();

            StorageUser storageUser = GSingleton<StorageUser>.instance;
            switch (type)
            {
                case ItemType.Ap:
                    SetLabel(Parts.Ap, storageUser.actionPoint + "/" + TableUserRank.GetMaxAp(storageUser.rank));
                    break;
                case ItemType.Bp:
                    SetLabel(Parts.Bp, storageUser.battlePoint + "/" + TableUserRank.GetMaxBp(storageUser.rank));
                    break;
                case ItemType.Gold:
                    SetLabel(Parts.Gold, UI.AddThousandComma(storageUser.gold));
                    break;
                case ItemType.Gem:
                    SetLabel(Parts.Gem, UI.AddThousandComma(storageUser.gem));
                    break;
                case ItemType.Cp:
                    SetLabel(Parts.Cp, UI.AddThousandComma(storageUser.creaturePoint));
                    break;
            }
        }

        void SetLabel(Parts part, string text)
        {
            UILabel label;
            if (_labels.TryGetValue((int)part, out label))
            {
                label.text = text;
            }
        }
    }
}
