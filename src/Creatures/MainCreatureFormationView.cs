/*
 * Formation view that shows the creatures of the current deck and adds a button opening the VIP
 * benefit popup.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
    public class MainCreatureFormationView : CreatureFormationViewBase
    {
        private enum ParentParts
        {
            UISide = 1
        }

        private enum Parts
        {
            OpenVIPBenefit = 1,
        }

        private Dictionary<int, GameObject> _uiObjectDic;
        private UIButton _vipBenefitButton;

        public MainCreatureFormationView() {}

        public override void OnInitializeFormationView()
        {
            GameObject parent = GetPart<GameObject>((System.Enum)ParentParts.UISide);
            _uiObjectDic = UI.GetUIChildList<GameObject>(parent);
            // The UISide child stored under key 1 is expected to hold the benefit button.
            _vipBenefitButton = _uiObjectDic[1].GetComponent<UIButton>();
            EventDelegate.Add(_vipBenefitButton.onClick, OpenBenefitPopup);
        }
        
        private void OpenBenefitPopup()
        {
            var popup = (VipBenefitPopup)PopupBase.GetPopup(PopupUINo.BenefitPopup);
            popup.OpenPopup(false);
        }

        public override void OpenView()
        {
            base.OpenView();
            // After the base view opens, it fills the slots from the current formation deck.
            SetCreatureByFormationDeck(FormationDeck.current);
        }

        public override void CloseView()
        {
            base.CloseView();
        }
    }
}
