/*
 * Fills one achievement row from an AchievementsData. OnInitialize caches the labels, sprites and
 * buttons from the prefab's parts once, and OnSetSimpleInfo then rewrites them for each record
 * using the achievement table entry for its tier. A value of -1 marks a completed achievement. Any
 * other value is progress toward the table target, and it sets the bar width and whether the
 * reward button is enabled. The reward button's handler comes from outside through
 * SetRewardButtonFunc, and the info button jumps to the linked content when the record has one.
 */
using UnityEngine;
using Creatures;

namespace Creatures
{
    public class AchievementsSimpleInfo : SimpleInfoBase
    {
        public static AchievementsSimpleInfo current { get { return (AchievementsSimpleInfo)_current; } }

        /// <summary>
        /// Values are part indices passed to GetPart; Info is fixed at 10 while the others run from
        /// 0 to 6.
        /// </summary>
        private enum Parts
        {
            Background,

            Title,
            Contetns,

            RewardButton,
            Prograss,
            CompleteLabel,
            AchivementStar,
            Info = 10,
        };

        UILabel _title;
        UILabel _contents;
        UIButton _rewardButton;
        UILabel _rewardLabel;
        UILabel _rewardCount;
        UISprite _rewardIcon;
        GameObject _progress;
        UISprite _progressBar;
        UILabel _progressCount;

        UILabel _completeLabel;
        GameObject _achivement;
        UISprite _achivementStarBG;
        UISprite _achivementStar;

        IconPortrait _portrait;
        UIButton _portraitButton;
        UISprite _portraitBlind;

        UIButton _infoButton;

        ContentsType _infoType;

        /// <summary>
        /// Full bar width, read once at initialisation; partial progress is drawn as a fraction of
        /// it.
        /// </summary>
        int _progressSizeX;

        protected override void OnInitialize()
        {
            _title = GetPart<UILabel>(Parts.Title);
            _contents = GetPart<UILabel>(Parts.Contetns);

            _rewardButton = GetPart<UIButton>(Parts.RewardButton);
            // Children are taken by position in the lists GetUIChildList returns, so the reward
            // button's child order must match these indices.
            _rewardLabel = UI.GetUIChildList<UILabel>(_rewardButton.gameObject)[0];
            _rewardCount = UI.GetUIChildList<UILabel>(_rewardButton.gameObject)[1];
            _rewardIcon = UI.GetUIChildList<UISprite>(_rewardButton.gameObject)[2];

            _progress = GetPart<GameObject>(Parts.Prograss);
            _progressBar = UI.GetUIChildList<UISprite>(_progress)[1];
            _progressCount = UI.GetUIChildList<UILabel>(_progress)[2];
            _progressSizeX = _progressBar.width;

            _completeLabel = GetPart<UILabel>(Parts.CompleteLabel);

            _achivement = GetPart<GameObject>(Parts.AchivementStar);
            _achivementStarBG = UI.GetUIChildList<UISprite>(_achivement)[0];
            _achivementStar = UI.GetUIChildList<UISprite>(_achivement)[1];

            _infoButton = GetPart<UIButton>(Parts.Info);

            EventDelegate.Add(_infoButton.onClick, OnContentsView);
        }

        public void SetRewardButtonFunc(EventDelegate del)
        {
            // Clearing first keeps repeated calls from stacking handlers, and SetCurrent is queued
            // ahead of the caller's delegate so it runs first on click.
            _rewardButton.onClick.Clear();
            EventDelegate.Add(_rewardButton.onClick, SetCurrent);
            EventDelegate.Add(_rewardButton.onClick, del);
        }

        protected override void OnSetSimpleInfo(DataStructBase pure)
        {
            AchievementsData data = (AchievementsData)pure;

            TableAchievementData refData = TableAchievement.GetData(data.tableNo);

            _title.text = refData.name;
            _contents.text = refData.acheivementDescription;
            _rewardCount.text = Util.Text.StringFormat("x", refData.acheiveRewardGem.ToString());

            _rewardButton.gameObject.SetActive(true);
            _completeLabel.gameObject.SetActive(false);

            // -1 means completed: the star shows the entry's own tier, the completion label
            // replaces the reward button, and the bar is full with target/target text.
            if (data.value == -1)
            {
                _achivementStarBG.spriteName = "icon_acnievement_star_bg_" + refData.maxTier.ToString();
                _achivementStar.spriteName = "icon_acnievement_star_" + refData.tier.ToString();

				_rewardButton.gameObject.SetActive(false);
                _completeLabel.gameObject.SetActive(true);

                _progressCount.text = string.Format("{0}/{1}", refData.value, refData.value);
                _progressBar.gameObject.SetActive(true);
                _progressBar.width = _progressSizeX;
            }
            else
            {
                _achivementStarBG.spriteName = "icon_acnievement_star_bg_" + refData.maxTier.ToString();
                // In progress, the star sprite uses tier - 1, one below the completed case.
                _achivementStar.spriteName = "icon_acnievement_star_" + (refData.tier - 1).ToString();

                _progressCount.text = string.Format("{0}/{1}", data.value, refData.value);
                _progressBar.gameObject.SetActive(true);
                // Example: 30 of 120 gives 25, so a 200-pixel bar becomes 50 pixels wide; 150 of
                // 120 is clamped to the full width.
                float value = (float)data.value / (float)refData.value * 100.0f;
                if (value >= 100.0f) _progressBar.width = _progressSizeX;
                else _progressBar.width = (int)((float)_progressSizeX * (value / 100.0f));

                // A zero or negative count hides the bar instead of drawing it at zero width.
                if (data.value <= 0)
                {
                    _progressBar.gameObject.SetActive(false);
                }

                // The reward can be claimed only once progress reaches the table target.
                if (refData.value > data.value)
                {
                    _rewardButton.isEnabled = false;
                }
                else
                {
                    _rewardButton.isEnabled = true;
                }
            }

            // Kept for OnContentsView; the info button shows only when a content type is set.
            _infoType = data.contentsViewType;
            if (_infoType == ContentsType.None)
            {
                _infoButton.gameObject.SetActive(false);
            }
            else
            {
                _infoButton.gameObject.SetActive(true);
            }
        }

        void OnContentsView()
        {
            if (_infoType == ContentsType.None)
                return;

            QuestLinkController.instance.GoLink(_infoType, 0);
        }
    }
}
