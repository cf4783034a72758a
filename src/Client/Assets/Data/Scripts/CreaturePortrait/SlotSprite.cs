using UnityEngine;

namespace Creatures
{
    /// <summary>
    /// 재화(골드, 보석 ...) 보상 한 칸: 아이콘과 수량. 프리팹 "UI/SlotSprite".
    /// </summary>
    public class SlotSprite : SlotBase
    {
        public enum Parts
        {
            Icon = 1,
            Value = 2,
        }

        UISprite _icon;
        UILabel _value;

        public override void InitSlot()
        {
            if (_isInitialize)
            {
                return;
            }
            base.InitSlot();

            _icon = UI.GetPart<UISprite>(_parts, (int)Parts.Icon);
            _value = UI.GetPart<UILabel>(_parts, (int)Parts.Value);
        }

        protected override void OnResetSlot()
        {
            _icon.spriteName = string.Empty;
            _value.text = string.Empty;
        }

        /// <summary>
        /// 재화 아이콘과 수량을 보인다.
        /// </summary>
        public void SetSpriteSlot(ItemType type, int value, string atlasName = null)
        {
            InitSlot();

            string spriteName = Util.GameContents.GetItemTypeSpriteName(type, value);
            if (string.IsNullOrEmpty(atlasName))
            {
                _icon.spriteName = spriteName;
            }
            else
            {
                Util.ATLAS.ChangeAtlasWithSprite(_icon, atlasName, spriteName);
            }

            SetValue(value);
        }

        internal void SetValue(int value)
        {
            InitSlot();
            _value.text = (value < 0) ? string.Empty : UI.AddThousandComma(value);
        }
    }
}
