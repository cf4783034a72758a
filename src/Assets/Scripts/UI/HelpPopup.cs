/*
 * Shows a localized title and description with a done button that closes the popup. OnInitialize
 * caches the labels and wires the button; callers then pass localization keys to SetPopup.
 */
using UnityEngine;
using System;

namespace Creatures
{
	public class HelpPopup : PopupBase {
		private UILabel _labelTitle;
		private UILabel _labelDesc;
		private UIButton _btnDone;

		// Parts
		private enum Parts {
			LabelTitle = 1,		// 제목
			LabelDesc = 2,		// 설명
			BtnDone = 3,		// Done버튼
		}

		/**
         * 초기화
         */
		public override void OnInitialize() {
			_labelTitle = GetPart<UILabel>(Parts.LabelTitle);
			_labelDesc = GetPart<UILabel>(Parts.LabelDesc);
			_btnDone = GetPart<UIButton>(Parts.BtnDone);
			EventDelegate.Add(_btnDone.onClick, new EventDelegate.Callback(ClosePopup));
		}

		public override void OpenPopup(bool isIndependant) {
			base.OpenPopup(isIndependant);
		}

        /// <summary>
        /// Both arguments are localization keys, not display text.
        /// </summary>
        public void SetPopup(string title, string desc) {
			_labelTitle.text = Localization.Get(title);
			_labelDesc.text = Localization.Get(desc);
		}
	}
}
