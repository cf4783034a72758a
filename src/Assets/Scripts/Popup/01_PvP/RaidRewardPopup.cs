/*
 * Shows the raid reward results. Each time it opens, it fills the experience and gold labels from
 * GameHandler.data and blanks the message and GP labels. The done button is wired to NextScene
 * once, during initialization.
 */
using UnityEngine;
using creatures;

namespace Creatures
{
    public class RaidRewardPopup : PopupBase
    {
        public enum Parts
        {
            /// <summary>
            /// Numbering starts at 1, so the later parts take the values 2 through 5.
            /// </summary>
            MessageLabel = 1,
            ExpValue,
            GoldValue,
            GPValue,
            DoneButton,
        }

        public override void OnInitialize()
        {
            var callback = new EventDelegate.Callback(NextScene);
            EventDelegate.Add(GetPart<UIButton>(Parts.DoneButton).onClick, callback);
        }

        public override void OpenPopup(bool isIndependent)
        {
            base.OpenPopup(isIndependent);

            // These labels are cleared on every open so that no text from an earlier showing stays
            // on screen.
            GetPart<UILabel>(Parts.MessageLabel).text = string.Empty;
            GetPart<UILabel>(Parts.ExpValue).text = GameHandler.data.acquireExp.ToString();
            GetPart<UILabel>(Parts.GoldValue).text = GameHandler.data.acquireGold.ToString();
            GetPart<UILabel>(Parts.GPValue).text = string.Empty;
        }

        void NextScene()
        {
        }
    }
}
