/*
 * Shows the dungeon's friend creature portrait, hiding the object when none is stored, and lets
 * callers attach one click handler.
 */
using UnityEngine;

namespace Creatures
{
    public class InGameFriendPortrait : MonoBehaviour 
    {
        public enum Parts
        {
            Flag = 1,

            PortraitImage = 2,
        };

        private UISprite _portraitImage;

        protected void Awake()
        {
            // InitPortrait runs only when a friend exists, since it reads tableIndex from
            // friendCreature.
            if ( GSingleton< StorageDungeon >.instance.friendCreature != null ) {
                this.gameObject.SetActive( true );
                InitPortrait();
            } else {
                this.gameObject.SetActive( false );
            }
        }

        public void InitPortrait()
        {
            var parts = UI.GetUIChildList<GameObject>(this.gameObject);

            // The enum value is used as the list index, so the sprite must sit at index 2 of the
            // list that GetUIChildList returns.
            _portraitImage = parts[(int)Parts.PortraitImage].GetComponent<UISprite>();

            int tableIndex = GSingleton< StorageDungeon >.instance.friendCreature.tableIndex;
            string atlasName = TableCreature.GetIngamePotraitAtlasName(tableIndex);
            string spriteName = TableCreature.GetInGamePortraitName(tableIndex);

            // ポートレート画像
            Util.ATLAS.ChangeAtlasWithSprite(_portraitImage, atlasName, spriteName);
        }

        public void SetEventDelegate( EventDelegate.Callback func )
        {
            // Clearing first replaces any earlier handler instead of stacking them.
            this.GetComponent<UIButton>().onClick.Clear();
            EventDelegate.Add( this.GetComponent<UIButton>().onClick, func );
        }
    }
}
