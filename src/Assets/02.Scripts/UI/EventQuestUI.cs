/*
 * Shows a localized empty-list placeholder in the event quest group when the stored quest count is
 * zero or less. SetData must run before OpenUI, because OpenUI reads the count only at the moment
 * it opens.
 */
using UnityEngine;

namespace Creatures
{
	internal class EventQuestGroupUI : UIBaseObject
	{
		private GameObject _noDataGObj;

		private int _questprogressCount;

		public override void OnInit()
		{
			base.OnInit();
			this._noDataGObj = UI.GetUIChildList<GameObject>(base.gameObject)[999];
			UILabel uILabel = UI.GetUIChildList<UILabel>(this._noDataGObj)[1];
			uILabel.text = Localization.Get("NoList_EventQuest");
			UILabel uILabel2 = UI.GetUIChildList<UILabel>(this._noDataGObj)[2];
			uILabel2.text = Localization.Get("NoList_EventQuestDescription");
		}

		public override void OpenUI(bool isApplyOpenStyle = true)
		{
			base.OpenUI(isApplyOpenStyle);
			// The count defaults to 0, so opening without a prior SetData call shows the
			// placeholder.
			if (0 >= this._questprogressCount)
			{
				this._noDataGObj.SetActive(true);
			}
			else
			{
				this._noDataGObj.SetActive(false);
			}
		}

		public void SetData(int questprogressCount)
		{
			this._questprogressCount = questprogressCount;
		}
	}
}
