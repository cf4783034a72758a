/*
 * Fills one mail row from a MailData. It shows one background and one button set, a time label,
 * and the sender and title labels. OnInitialize caches every part once through GetPart.
 * OnSetSimpleInfo casts its argument to MailData and writes through those cached references, so
 * initialization has to happen first.
 */
using UnityEngine;
using System;

namespace Creatures
{
	public class MailSimpleInfo : SimpleInfoBase
	{
		// parts
		public enum Parts
		{
			/// <summary>
			/// Each value is the key that OnInitialize passes to GetPart to fetch the matching
			/// part.
			/// </summary>
			DefaultMailBackground = 0,
			PackageMailBackground,
			SelectTicketMailBackground,
			UserName,
			InputTime,
			MailTitle,
			DefaultMailBtnGObj,
			PackageMailBtnGObj,
			SelectMailBtnGObj,
		}

		// fields
		GameObject _defaultMailBackground;
		GameObject _packageMailBackground;
		GameObject _selectTicketMailBackground;
		UILabel _userName;
		UILabel _inputTime;
		UILabel _mailTitle;
		GameObject _defaultMailBtnGObj;
		GameObject _packageMailBtnGObj;
		GameObject _selectTicketMailBtnGObj;

		Util.DFTime _receivedTime = new Util.DFTime();

		/// <summary>
		/// Returns the base class's shared _current, cast with "as", so it is null when the current
		/// info is not a MailSimpleInfo.
		/// </summary>
		public static MailSimpleInfo current
		{
			get { return _current as MailSimpleInfo; }
		}

		#region implement SimpleInfoBase virtuals

		protected override void OnInitialize ()
		{
			_defaultMailBackground = GetPart<GameObject>(Parts.DefaultMailBackground);
			_packageMailBackground = GetPart<GameObject>(Parts.PackageMailBackground);
			_selectTicketMailBackground = GetPart<GameObject>(Parts.SelectTicketMailBackground);
			_userName = GetPart<UILabel>(Parts.UserName);
			_inputTime = GetPart<UILabel>(Parts.InputTime);
			_mailTitle = GetPart<UILabel>(Parts.MailTitle);
			_defaultMailBtnGObj = GetPart<GameObject>(Parts.DefaultMailBtnGObj);
			_packageMailBtnGObj = GetPart<GameObject>(Parts.PackageMailBtnGObj);
			_selectTicketMailBtnGObj = GetPart<GameObject>(Parts.SelectMailBtnGObj);
		}

		protected override void OnSetSimpleInfo (DataStructBase data)
		{
			MailData mailData = (MailData)data;

			//default mail
			{
				// A mail is a select-ticket mail if any one of its rewardCount rewards is a
				// creature or item select ticket. The loop stops at the first match, and a mail
				// with zero rewards never qualifies.
				bool isSelectMail = false;
				for(int i=0; i<mailData.rewardCount; i++)
				{
					if(mailData.GetItemType(i)==ItemType.SelectTicketCreature || mailData.GetItemType(i)==ItemType.SelectTicketItem)
					{
						isSelectMail = true;
						break;
					}
				}

				// The select-ticket visuals take priority over the package flag. In either branch
				// exactly one background and one button end up active.
				if(isSelectMail)
				{
					_defaultMailBackground.SetActive(false);
					_packageMailBackground.SetActive(false);
					_selectTicketMailBackground.SetActive(true);
					_defaultMailBtnGObj.SetActive(false);
					_packageMailBtnGObj.SetActive(false);
					_selectTicketMailBtnGObj.SetActive(true);
				}
				else
				{
					_defaultMailBackground.SetActive(!mailData._is_package_mail);
					_packageMailBackground.SetActive(mailData._is_package_mail);
					_selectTicketMailBackground.SetActive(false);
					_defaultMailBtnGObj.SetActive(!mailData._is_package_mail);
					_packageMailBtnGObj.SetActive(mailData._is_package_mail);
					_selectTicketMailBtnGObj.SetActive(false);
				}
			}

			// receive time
			{
                // Mails flagged _isInfinifyMail show an empty time label instead of a count.
                if( true == mailData._isInfinifyMail )
                {
                    _inputTime.text = string.Empty;
                }
                else
                {
					var pastTime = mailData.GetAddedTime();
					// Only the largest nonzero unit is shown. 1 day 5 hours gives DaysLeft with 1,
					// 0 days 3 hours gives HoursLeft with 3, and 0 days 0 hours 42 minutes gives
					// MinsLeft with 42. Anything under a minute falls through to MinsLeft with 0.
					if (pastTime.Days > 0)
						_inputTime.text = Util.Localize.GetLocalizeText("DaysLeft", pastTime.Days);
					else if (pastTime.Hours > 0)
						_inputTime.text = Util.Localize.GetLocalizeText("HoursLeft", pastTime.Hours);
					else
						_inputTime.text = Util.Localize.GetLocalizeText("MinsLeft", pastTime.Minutes);
                }
				
			}

			// user name, title
			// _title - "UserNick|Title"
			if(mailData._parsingMsgTableNo > 1 )
			{
				// Table numbers above 1 take the sender and title from TableMessageParser; 0 and 1
				// fall back to parsing the _title string.
				_userName.text = TableMessageParser.GetFromNickName(mailData._parsingMsgTableNo);
				_mailTitle.text = TableMessageParser.GetTitle(mailData._parsingMsgTableNo);
			}
			else
			{
				var separatedStrings = mailData._title.Split('|');
				
				// A title with no '|' is shown whole, and the user-name label is not written in
				// this branch.
				if(2>separatedStrings.Length)		// NOT formatted string
				{
					_mailTitle.text = mailData._title;
				}
				else
				{
					// For "Sender|Hello" the name becomes "Sender" and the title "Hello"; any text
					// after a second '|' is dropped.
					_userName.text = separatedStrings[0];
					_mailTitle.text = separatedStrings[1];
				}
			}
		}

		#endregion
	}
}
