/*
 * Popup that lists the current world's star rewards in four slots. Each slot shows a reward
 * portrait that cannot be received, the number of stars needed and a star icon for the world's
 * difficulty. OpenPopup starts at the world's first star reward and follows the linked reward
 * chain, one link per slot.
 */
namespace Creatures
{
    public class StarRewardPopup : PopupBase
    {
        public StarRewardPopup() { }

        private enum ChildParts
        {
            /// <summary>
            /// These values index child lists by component type: StarCount picks the eleventh
            /// UILabel under a slot and StarImg picks the twelfth UISprite.
            /// </summary>
            StarCount = 10,
            StarImg,
        }

        public override void OnInitialize() { }

        public override void OpenPopup(bool isIndependent = false)
        {
            base.OpenPopup(isIndependent);

            int linkedStarRewardNo = TableWorld.GetGainStarRewardNo(GSingleton<StorageDungeon>.instance.currentWorldNo);
            // Slots are parts 0 to 3, and after each slot the reward number moves to the linked
            // reward, so slot i shows the reward i links after the first.
            for (int i = 0; i < 4; ++i)
            {
                var itemTrans = this.GetPart<UnityEngine.GameObject>(i);
                var parentItemPortraitUI = new ParentPortraitUI(itemTrans);
                parentItemPortraitUI.SetPortrait(TableStarReward.GetRewardType(linkedStarRewardNo), -1, TableStarReward.GetRewardAmount(linkedStarRewardNo), PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, base.gameObject.layer, true);
                UI.GetUIChildList<UILabel>(itemTrans)[(int)ChildParts.StarCount].text = TableStarReward.GetFunctionValue(linkedStarRewardNo).ToString();
                // A world type other than these three leaves the slot's star sprite unchanged.
                switch (TableWorld.GetType(GSingleton<StorageDungeon>.instance.currentWorldNo))
                {
                    case WorldType.NormalWorld:
                        {
                            UI.GetUIChildList<UISprite>(itemTrans)[(int)ChildParts.StarImg].spriteName = "icon_worldstar_nomal_small";
                        }
                        break;
                    case WorldType.HardWorld:
                        {
                            UI.GetUIChildList<UISprite>(itemTrans)[(int)ChildParts.StarImg].spriteName = "icon_worldstar_hard_small";
                        }
                        break;
                    case WorldType.HellWorld:
                        {
                            UI.GetUIChildList<UISprite>(itemTrans)[(int)ChildParts.StarImg].spriteName = "icon_worldstar_hell_small";
                        }
                        break;
                }
                linkedStarRewardNo = TableStarReward.GetLinkedRewardNo(linkedStarRewardNo);
            }
        }
    }
}
