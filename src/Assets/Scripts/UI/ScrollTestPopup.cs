/*
 * Popup that sets a localized title and fills its list with the stored user's normal region list
 * as region info entries. Its done button is wired to a caller callback followed by closing the
 * popup.
 */
using creatures;

namespace Creatures
{
	public class ScrollTestPopup : ListPopupBase
	{
		private enum Parts
		{
			Title = 1,
			Message = 2,
			DoneButton = 3,
		}

		private UILabel _title;
		private UILabel _message;
		private UIButton _doneButton;

		public override void OnInitialize()
		{
			base.OnInitialize();

			_title = GetPart<UILabel>(Parts.Title);
			_message = GetPart<UILabel>(Parts.Message);
			_doneButton = GetPart<UIButton>(Parts.DoneButton);
		}

		public override void OpenPopup(bool isIndependent)
		{
			base.OpenPopup(isIndependent);
		}

		public void SetPopup(ListPopupBase.ListPopupType listPopupType, string titleKey, string message)
		{
			_title.text = Localization.Get(titleKey);

            SetDataListWithRefresh<RegionSimpleData>(ListPopupType.RegionSimpleInfo, GSingleton<StorageUser>.instance.normalRegionList);
		}

		public void SetConfirmationFunc(EventDelegate.Callback func)
		{
			// Clearing first stops repeated calls from stacking callbacks, and the given callback
			// runs before ClosePopup.
			_doneButton.onClick.Clear();
			EventDelegate.Add(_doneButton.onClick, func);
			EventDelegate.Add(_doneButton.onClick, ClosePopup);
		}
	}
}
