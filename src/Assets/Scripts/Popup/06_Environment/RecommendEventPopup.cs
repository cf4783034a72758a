/*
 * Runs the recommendation event popup. The player enters a nickname to recommend and sees their
 * recommended count, the basic gem and gold reward, and five reward tiers. Initialization caches
 * the labels and finds each tier's children by name. OpenPopup fills everything from
 * TableRecommendReward, using row 510000001 for the basic reward and the rows after it for the
 * tiers, and marks the tiers already reached. Sending issues RECOMMEND_USER; confirming the result
 * popup locks the input and sets StorageUser.isDoRecommend, which OpenPopup and ClosePopup both
 * read.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Creatures
{
    public class RecommendEventPopup : PopupBase
    {
        public enum Parts
        {
            /// <summary>
            /// Numbering starts at 1, so RewardItem_01 through RewardItem_05 hold consecutive
            /// values that the setup loop steps through.
            /// </summary>
            TitleLabel = 1,
            Input,
            SendButton,
            TotalRecommendedCount,
            BasicRewardGemValue,
            BasicRewardGoldValue,
            RewardItem_01,
            RewardItem_02,
            RewardItem_03,
            RewardItem_04,
            RewardItem_05,
        }

        public enum RewardItemParts
        {
            FriendCount = 1,
            GoldValue,
            CompleteLabel
        }

        UILabel _inputLabel;
        UILocalize _inputLocalize;
        UIInput _inputUI;
        UIButton _sendButton;

        /// <summary>
        /// Header
        /// </summary>
        UILabel _totalRecommendedCount;
        UILabel _basicRewardGemValue;
        UILabel _basicRewardGoldValue;

        /// <summary>
        /// Reward List
        /// </summary>
        List<UISprite> _rewardBg = new List<UISprite>();
        List<UILabel> _rewardRequireValueList = new List<UILabel>();
        List<UILabel> _rewardGemValueList = new List<UILabel>();
        List<GameObject> _rewardCompleteLabels = new List<GameObject>();

        #region Initialize
        public override void OnInitialize()
        {
            _inputLabel = GetPart<UILabel>(Parts.Input);
            _inputUI = GetPart<UIInput>(Parts.Input);
            _inputLocalize = GetPart<UILocalize>(Parts.Input);
            _sendButton = GetPart<UIButton>(Parts.SendButton);
            EventDelegate.Add(_sendButton.onClick, RequestRecommend);

            _totalRecommendedCount = GetPart<UILabel>(Parts.TotalRecommendedCount);
            _basicRewardGemValue = GetPart<UILabel>(Parts.BasicRewardGemValue);
            _basicRewardGoldValue = GetPart<UILabel>(Parts.BasicRewardGoldValue);

            UISprite uiSprite = null;
            // Steps over the five consecutive reward parts, one tier each.
            for (Parts i = Parts.RewardItem_01; i <= Parts.RewardItem_05; i++)
            {
                UISprite rewardItem = GetPart<UISprite>(i);
                // Children are looked up by exact name, so renaming them in the prefab makes these
                // lookups fail.
                UILabel recommendedCount = rewardItem.transform.FindChild("01_Label_RecommendedCount").GetComponent<UILabel>();
                UILabel rewardGemValue = rewardItem.transform.FindChild("02_Label_GemValue").GetComponent<UILabel>();
                GameObject completeLabelTransfrom = rewardItem.transform.FindChild("03_Label_Complete").gameObject;

                // The complete marker's first UISprite child gets the check image from the dungeon
                // font atlas.
                uiSprite = UI.GetUIChildList<UISprite>(completeLabelTransfrom)[0];
                Util.ATLAS.ChangeImageTextAtlas(uiSprite, "ui_dungeon_image_font_01", "img_item_check");
				
                // All four lists are appended in the same order, so index k in each refers to tier
                // k+1.
                _rewardBg.Add(rewardItem);
                _rewardRequireValueList.Add(recommendedCount);
                _rewardCompleteLabels.Add(completeLabelTransfrom);
                _rewardGemValueList.Add(rewardGemValue);
            }
        }
        #endregion

        #region Request
        private void RequestRecommend()
        {
            // An empty nickname sends nothing.
            if (string.IsNullOrEmpty(_inputUI.value))
            {
                return;
            }

            creatures.Request request = new creatures.Request();
            request.serial = 1;
            request.recommend_nickname = _inputUI.value;

            NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.RECOMMEND_USER, request, ResponseRecommend, true, NorreNor.EncryptionMode.kNone);
        }
        #endregion

        #region Response
        private void ResponseRecommend(creatures.Response msg)
        {
            // The result popup is shown for any response. The input is locked only when the player
            // confirms it.
            GlobalSystemPopup.OpenPopup();
            GlobalSystemPopup.SetPopup("Title_RecommendResult", "Cont_RecommendResult");
            GlobalSystemPopup.SetConfirmationFunc(ResultRecommend);
        }

        private void ResultRecommend()
        {
            _sendButton.enabled = false;
            _sendButton.state = UIButtonColor.State.Disabled;
            // Clearing onClick stops RequestRecommend from running again, even if the button is
            // re-enabled later.
            _sendButton.onClick.Clear();
            _inputLocalize.key = "Cont_RecommendEventAlready";
            _inputLabel.text  = Localization.Get("Cont_RecommendEventAlready");
            _inputUI.value = Localization.Get("Cont_RecommendEventAlready");
            _inputUI.enabled = false;

            // OpenPopup reads this flag to show the locked state, and ClosePopup reads it to skip
            // the notice.
            StorageUser.instance.isDoRecommend = true;
        }
        #endregion

        #region PopupDrieciton
        public override void OpenPopup(bool isIndependent)
        {
            base.OpenPopup(isIndependent);

            // The input is cleared on every open; if a recommendation was already made, the label
            // is replaced further down.
            _inputUI.value = string.Empty;

            // Table row for the basic reward. The tier rows follow at 510000002 and onward.
            int recommendIndex = 510000001;

            //헤더 초기화
            _totalRecommendedCount.text = string.Format(Localization.Get("RecommendCount"), StorageUser.instance.recommendedCount);

            StringBuilder gemCount = new StringBuilder();
            StringBuilder goldCount = new StringBuilder();
            gemCount.Append("x");
            goldCount.Append("x");
            
            //추천 기본보상(젬, 골드) 초기화
            List<int> rewardAmountList = TableRecommendReward.GetRewardAmountList(recommendIndex);

            int rewardAmount = 0;
            ItemType rewardItemType = ItemType.None;
            // Each reward entry of the basic row is checked in order. Gem and gold entries fill
            // their labels and other types are ignored, so a missing type leaves its label
            // unchanged.
            for (int i = 0; i < rewardAmountList.Count; i++ )
            {
                rewardItemType = TableRecommendReward.GetRewardTypeByOrder(recommendIndex, i);
                rewardAmount = TableRecommendReward.GetRewardAmountByOrder(recommendIndex, i);

                if(rewardItemType == ItemType.Gem)
                {
                    _basicRewardGemValue.text = string.Format("x{0}", rewardAmount.ToString());
                }
                else if (rewardItemType == ItemType.Gold)
                {
                    _basicRewardGoldValue.text = string.Format("x{0}", rewardAmount.ToString());
                }
            }

            //리스트 초기화
            if (StorageUser.instance.isDoRecommend)
            {
                _inputLabel.text = Localization.Get("Cont_RecommendEventAlready");
                _inputLocalize.key = "Cont_RecommendEventAlready";
                _sendButton.enabled = false;
                _sendButton.state = UIButtonColor.State.Disabled;
                _inputUI.enabled = false;
            }

            int firstIndex = recommendIndex;
            int indexMaxCount = TableRecommendReward.GetTableCount();
            // Starts at 1 because the first table row is the basic reward. Tier i reads row
            // firstIndex + i and fills slot i-1; with six rows, rows 510000002 to 510000006 fill
            // slots 0 to 4. Only five slots exist, so the table may hold at most six rows.
            for (int i = 1; i < indexMaxCount; i++)
            {
                // The function value of a tier row is the recommended count needed to reach that
                // tier.
                int recommendedCount = TableRecommendReward.GetFunctionValue(firstIndex + i);
                _rewardRequireValueList[i-1].text = string.Format(Localization.Get("RecommendCount"), recommendedCount);

                //젬 보상
                rewardAmountList = TableRecommendReward.GetRewardAmountList(recommendIndex);
                for (int j = 0; j < rewardAmountList.Count; j++)
                {
                    // Only gem rewards are shown in a tier; the last gem entry found sets the
                    // label.
                    if (TableRecommendReward.GetRewardTypeByOrder(firstIndex + i, j) == ItemType.Gem)
                    {
                        int value = TableRecommendReward.GetRewardAmountByOrder(firstIndex + i, j);
                        _rewardGemValueList[i-1].text = string.Format("x{0}" , value.ToString());
                    }
                }

                 // A tier counts as reached once the player's recommended count is at least its
                 // requirement; it then gets the completed background and check mark.
                 if (StorageUser.instance.recommendedCount >= recommendedCount)
                {
                    _rewardBg[i-1].spriteName = "img_recommende_bg_02";
                    _rewardCompleteLabels[i-1].SetActive(true);
                }
            }
        }
        #endregion

        #region PopupDrieciton
        public override void ClosePopup()
        {
            // The base close runs first. Then, if no recommendation was made, a notice is shown
            // and the popup direction runs after it closes; otherwise the direction runs
            // immediately.
            base.ClosePopup();

            if (!StorageUser.instance.isDoRecommend)
            {
                GlobalSystemPopup.OpenPopup();
                GlobalSystemPopup.SetPopup("Title_RecommendEvent", "Cont_RecommendEventNotice");
                GlobalSystemPopup.SetCloseAfterFunc(UIPopupDirectionHandler.instance.RunDirection);
            }
            else
            {
                UIPopupDirectionHandler.instance.RunDirection();
            }
        }
        #endregion
    }
}
