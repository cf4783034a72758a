/*
 * Popup that shows a skill before and after an upgrade with its gold and crystal costs, and closes
 * itself once the player confirms. OnInitialize must run before SetPopup or SetConfirmationFunc,
 * because both write to the part references it caches. SetPopup localizes the title and the four
 * skill texts, and colours each cost red when the user's stock is short.
 */
using UnityEngine;

namespace Creatures
{
    public class SkillUpgradeLevelUpPopup : PopupBase
    {
        public enum Parts
        {
            Title = 1,
            /// <summary>
            /// DoneButton is 3, so the values after it count on from there: BaseSkillName is 4 and
            /// CrystalCost is 8, and these numbers are what GetPart receives.
            /// </summary>
            DoneButton = 3,
            BaseSkillName,
            BaseSkillDesc,
            UpSkillName,
            UpSkillDesc,
            CrystalCost
        }
        private UILabel     _title;
        private UIButton    _doneButton;
        private UILabel     _baseSkillName;
        private UILabel     _baseSkillDesc;
        private UILabel     _upSkillName;
        private UILabel     _upSkillDesc;
        private UILabel     _crystalCost;

        public override void OnInitialize()
        {
            _title = this.GetPart<UILabel>(Parts.Title);
            _doneButton = this.GetPart<UIButton>(Parts.DoneButton);
            _baseSkillName = this.GetPart<UILabel>(Parts.BaseSkillName);
            _baseSkillDesc = this.GetPart<UILabel>(Parts.BaseSkillDesc);
            _upSkillName = this.GetPart<UILabel>(Parts.UpSkillName);
            _upSkillDesc = this.GetPart<UILabel>(Parts.UpSkillDesc);
            _crystalCost = this.GetPart<UILabel>(Parts.CrystalCost);
        }

        public override void OpenPopup(bool isIndependent = false)
        {
            base.OpenPopup(isIndependent);
        }

        public void SetPopup(string title, int cost, int crystalCost, string baseSkillName, string baseSkillDesc, string upSkillName, string upSkillDesc)
        {
            _title.text = Localization.Get(title);
            _baseSkillName.text = Localization.Get(baseSkillName);
            _baseSkillDesc.text = Localization.Get(baseSkillDesc);
            _upSkillName.text = Localization.Get(upSkillName);
            _upSkillDesc.text = Localization.Get(upSkillDesc);
            // gold
            if (GSingleton<StorageUser>.instance.gold < cost)
            {
                _costValue.color = Color.red;
            }
            else
            {
                _costValue.color = Color.yellow;
            }

            _costValue.text = cost.ToString();

            // crystal
            if (GSingleton<StorageUser>.instance.crystal < crystalCost)
            {
                _crystalCost.color = Color.red;
            }
            else
            {
                _crystalCost.color = Color.yellow;
            }

            _crystalCost.text = crystalCost.ToString();
        }

        public void SetConfirmationFunc(EventDelegate.Callback func)
        {
            // Clearing first keeps repeated calls from stacking handlers, and the callback is
            // added before ClosePopup so it runs while the popup is still open.
            _doneButton.onClick.Clear();
            EventDelegate.Add(_doneButton.onClick, func);
            EventDelegate.Add(_doneButton.onClick, ClosePopup);
        }

        public UIButton GetDoneButton()
        {
            return _doneButton;
        }
    }
}
