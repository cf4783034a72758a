/*
 * Builds a text-input popup on top of PopupBase. OnInitialize must run first: it collects the
 * popup's child objects into a dictionary keyed by Parts values and caches the title, input
 * fields, done button and optional description label from it. Callers then fill the text with
 * SetPopupLabel, may switch the done button to a cost display with SetCostValue, and attach
 * callbacks. The static GetValue and SetValue read and write fields through the currently open
 * popup. Closing empties every input, the title and the done button handlers before the base close
 * runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	public class InputPopup : PopupBase
	{
		/// <summary>
		/// Values start at 1, so InputGroup is 2, DoneButton 3, DescLabel 4 and ErrorLabel 5; these
		/// numbers are the dictionary keys used to find child objects.
		/// </summary>
		public enum Parts : int
		{
			Title = 1,
			InputGroup,
			DoneButton,

			DescLabel,
			ErrorLabel,
		}

		UILabel				_title;
		UIButton			_doneButton;
		UIInput[]			_inputGroup;
		UILabel				_descLabel;
		UILabel				_errorLabel;

		Dictionary<int, GameObject> _parts = new Dictionary<int, GameObject>();

		public UIButton doneButton
		{
			get { return _doneButton; }
		}

		public UIInput[] inputGroup
		{
			get { return _inputGroup; }
		}

		public override void OnInitialize()
		{
			UI.GetUIChildList(_parts, gameObject);

			_title = this.GetPart<UILabel>(Parts.Title);
			
			// Passing true also collects inactive fields; their order here is the index used by
			// PublishInput, PrintError, GetValue and SetValue.
			_inputGroup = parts[(int)Parts.InputGroup].GetComponentsInChildren<UIInput>(true);
			
			_doneButton = this.GetPart<UIButton>(Parts.DoneButton);

			// The description label is optional; without it _descLabel stays null and
			// SetPopupLabel skips it.
			if (_parts.ContainsKey((int)Parts.DescLabel) == true)
			{
				_descLabel = this.GetPart<UILabel>(Parts.DescLabel);
			}
		}

		public void SetPopupLabel(string title, string inputLabel, string description)
		{
			_title.text = Localization.Get(title);
			// Only the first input field receives the label and the localized default text.
			_inputGroup[0].GetComponent<UILabel>().text = inputLabel;
			_inputGroup[0].GetComponent<UIInput>().defaultText = Localization.Get(inputLabel);
			_inputGroup[0].GetComponent<UIInput>().LoadValue();

			if (null != _descLabel)
			{				
				_descLabel.text = Localization.Get(description);				
			}

			// Shows the done button's own label again, undoing the cost display that SetCostValue
			// may have turned on.
			UI.GetUIChildList<UILabel>(_doneButton.gameObject)[0].gameObject.SetActive(true);
			
			if(null != _costValue)
				_costValue.gameObject.SetActive(false);
		}

		public void SetCostValue(int value, ItemType itemType = ItemType.Gold)
		{
			if (null != _costValue)
			{
				// The cost amount and item sprite replace the button's text label; with no cost
				// label nothing changes.
				UI.GetUIChildList<UILabel>(_doneButton.gameObject)[0].gameObject.SetActive(false);

				_costValue.gameObject.SetActive(true);
				_costValue.text = value.ToString();
				UI.GetUIChildList<UISprite>(_costValue.gameObject)[0].spriteName = Util.GameContents.GetItemTypeSpriteName(itemType);
			}
		}

		public virtual void SetConfirmationFunc(EventDelegate.Callback func)
		{
			// Clearing first makes repeated calls replace handlers rather than stack them;
			// ClosePopup is added last so the callback runs before closing, and is excluded as
			// func so it is not added twice.
			_doneButton.onClick.Clear();

			if ((func != ClosePopup) && (null != func))
			{
				EventDelegate.Add(_doneButton.onClick, func);
			}

			EventDelegate.Add(_doneButton.onClick, ClosePopup);
		}

		public virtual void SetCancelFunc(EventDelegate.Callback func)
		{
			_cancelButton.onClick.Clear();
			
			if ((func != ClosePopup) && (null != func))
			{
				EventDelegate.Add(_cancelButton.onClick, func);
			}

			EventDelegate.Add(_cancelButton.onClick, ClosePopup);
		}

		public void PublishInput(List<string> inputList)
		{
			// Loops over the fields, so inputList needs at least that many entries; extra entries
			// are ignored.
			for(int i = 0; i < _inputGroup.Length; i++)
			{
				_inputGroup[i].GetComponent<UILabel>().text = inputList[i];
			}
		}

		public void PrintError(int index, string str)
		{
			_inputGroup[index].GetComponentInChildren<UILabel>().text = str;
		}

		public override void OpenPopup(bool isIndependent)
		{
			base.OpenPopup(isIndependent);
			
			if(_inputGroup.Length == 0)
				return;

		}
		
		public override void ClosePopup ()
		{
			// Null checks let closing work even if OnInitialize never cached these parts.
			if (null != _inputGroup)
			{
				for(int i = 0; i < _inputGroup.Length; i++)
				{
					_inputGroup[i].GetComponent<UIInput>().value = string.Empty;
				}
			}	

			if (null != _title)
			{
				_title.text = string.Empty;
			}

			if (null != _doneButton)
			{
				_doneButton.onClick.Clear();
			}

			base.ClosePopup ();
		}

		public static string GetValue(int order)
		{
			// Works only while the current popup is an InputPopup; order indexes the fields as
			// collected in OnInitialize.
			return (current as InputPopup)._inputGroup[order].value;
		}

		public static string SetValue(int order, string value)
		{
			return (current as InputPopup)._inputGroup[order].value = value;
		}
	}
} // namespace Creatures 
