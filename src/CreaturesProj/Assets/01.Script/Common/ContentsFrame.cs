/*
 * Drives a shared content frame with three children: a title bar with an optional help button, a
 * background and a top tab bar. Initialize does its work once and caches those children and the
 * tab button groups under the tab bar. OpenTitleFrame hides everything and then shows the title
 * and background. OpenTabFrame then shows the tab bar, picks the 2-, 4- or 5-button group by the
 * number of titles, and rebuilds the button and label maps read by SetTabdelegate, the badge
 * methods and GetTabButtonByIndex, so it must run before them. The new and full badges are
 * children 0 and 1 of each tab button.
 */
namespace Creatures
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class ContentsFrame : MonoBehaviour
	{
		/// <summary>
		/// Keys used to pick the frame's children out of the map from UI.GetUIChildList.
		/// </summary>
		enum FrameType
		{
			Title = 1,
			ContentsBG = 2,
			TopTab = 3,
		}

		enum TitleParts
		{
			Title = 1,
			Question,
		}

		/// <summary>
		/// Each value equals a title count and the _buttonGroup key of the group shown for it.
		/// </summary>
		public enum TabParts
		{
			TwoButtonGroup = 2,
			FourButtonGroup = 4,
			FiveButtonGroup = 5,
		}

		/// <summary>
		/// Key 0 in a button group's child map is the selection sprite.
		/// </summary>
		enum TabChilds
		{
			Select,
		}

		Dictionary<int, GameObject> _frameDic;

		GameObject _titleObj;
		GameObject _contentsBgObj;
		GameObject _toptabObj;

		UILabel _title;
		UIButton _question;
		GameObject _tabSelectSprite;

		bool _isInitialize = false;

		/// <summary>
		/// Help texts for the current view, set by OpenTitleFrame and shown by OpenHelpPopup; both
		/// are empty when the view has no guide.
		/// </summary>
		string _helpPopupTitle = string.Empty;
		string _helpPopupDesc = string.Empty;

		/// <summary>
		/// Tab button groups under the top tab bar, keyed 2, 4 and 5 by button count.
		/// </summary>
		Dictionary<int, GameObject> _buttonGroup = new Dictionary<int, GameObject>();

		/// <summary>
		/// Buttons and labels of the active group, rebuilt by each OpenTabFrame; tab i (0-based)
		/// sits at key i+1.
		/// </summary>
		Dictionary<int, UIButton> _tabButtonList = new Dictionary<int, UIButton>();
		Dictionary<int, UILabel> _tabLabelList = new Dictionary<int, UILabel>();

		public void Initialize()
		{
			// OnEnable calls this on every enable, so this guard keeps the help click handler from
			// being added again.
			if (_isInitialize)
				return;

			_frameDic = UI.GetUIChildList<GameObject>(this.gameObject);

			_titleObj = _frameDic[(int)FrameType.Title];
			_contentsBgObj = _frameDic[(int)FrameType.ContentsBG];
			_toptabObj = _frameDic[(int)FrameType.TopTab];

			Dictionary<int, GameObject> uilist = UI.GetUIChildList<GameObject>(_titleObj);
			_title = uilist[(int)TitleParts.Title].GetComponent<UILabel>();
			_question = uilist[(int)TitleParts.Question].GetComponent<UIButton>();

			EventDelegate.Add(_question.onClick, OpenHelpPopup);

			_buttonGroup = UI.GetUIChildList<GameObject>(_toptabObj);
			// Tutorial 처리를 위한 초기화
			MonoSingleton<TutorialHandler>.instance.Initialize();
			_isInitialize = true;
		}

		public void OnEnable()
		{
			Initialize();
		}

		public void OpenTitleFrame(string titleKey, int viewNo)
		{
			// This also hides the tab bar, so tabs only reappear after a later OpenTabFrame.
			CloseFrame();

			_titleObj.SetActive(true);
			_contentsBgObj.SetActive(true);

			_title.text = Localization.Get(titleKey);

			// Only a table value of exactly 1 shows the help button; any other value hides it and
			// clears the stored texts.
			if (1 == TableGameContentsViewSetting.GetGuideBtnActivate(viewNo))
			{
				_question.gameObject.SetActive(true);

				_helpPopupTitle = TableGameContentsViewSetting.GetGameGuideTitle(viewNo);
				_helpPopupDesc = TableGameContentsViewSetting.GetGameGuideDescription(viewNo);
			}
			else
			{
				_question.gameObject.SetActive(false);

				_helpPopupTitle = string.Empty;
				_helpPopupDesc = string.Empty;
			}
		}

		public void ResetTitleLabel(string titleKey)
		{
			_title.text = Localization.Get(titleKey);
		}

		public void DisableBackground()
		{
			_contentsBgObj.SetActive(false);
		}

		public void OpenTabFrame(int selectTabNo, params string[] titles)
		{
			_toptabObj.SetActive(true);

			int buttonGroupCount = titles.Length;

			// Example: 4 titles show only group 4. 3 titles fall into the else branch and use the
			// 2-button group, and so do 0 or 1 titles.
			if (buttonGroupCount == 5)
			{
				_buttonGroup[2].SetActive(false);
				_buttonGroup[4].SetActive(false);
				_buttonGroup[5].SetActive(true);
			}
			else if (buttonGroupCount == 4)
			{
				buttonGroupCount = 4;

				_buttonGroup[2].SetActive(false);
				_buttonGroup[4].SetActive(true);
				_buttonGroup[5].SetActive(false);
			}
			else
			{
				buttonGroupCount = 2;

				_buttonGroup[2].SetActive(true);
				_buttonGroup[4].SetActive(false);
				_buttonGroup[5].SetActive(false);
			}

			// Key 0 of the group is the selection sprite; buttons and labels are read again from
			// the chosen group on each call.
			_tabSelectSprite = UI.GetUIChildList<GameObject>(_buttonGroup[buttonGroupCount])[(int)TabChilds.Select];
			_tabButtonList.Clear();
			_tabButtonList = UI.GetUIChildList<UIButton>(_buttonGroup[buttonGroupCount]);
			_tabLabelList.Clear();
			_tabLabelList = UI.GetUIChildList<UILabel>(_buttonGroup[buttonGroupCount]);

			// The loop runs over the group's buttons, not the titles. With 1 title in the 2-button
			// group, i=1 hides the second label and button.
			for (int i = 0; i < _tabButtonList.Count; i++)
			{
				if (titles.Length <= i)
				{
					_tabLabelList[i + 1].gameObject.SetActive(false);
					_tabButtonList[i + 1].gameObject.SetActive(false);
					continue;
				}

				// selectTabNo is 0-based and matches button key selectTabNo+1; if no tab matches,
				// the sprite keeps its old position.
				if (i == selectTabNo)
				{
					_tabSelectSprite.transform.localPosition = _tabButtonList[i + 1].transform.localPosition;
				}

				_tabLabelList[i + 1].gameObject.SetActive(true);
				_tabButtonList[i + 1].gameObject.SetActive(true);
				_tabLabelList[i + 1].text = Localization.Get(titles[i]);
			}

			// Badges left from the previous tab setup are cleared first; only a selectTabNo of 0
			// gets its badges redrawn.
			AllHideNewIcon();
			AllHideFullIcon();

			// 통합 New 아이콘 2016/12/12 5차 UI 개편판
			if (selectTabNo == 0)
			{
				RefreshNewIconAllInventory();
			}
		}

		public void GetTabButton(int tabpType, int tabIndex)
		{

		}

		/// <summary>
		/// Replaces each tab's click handlers in order, so callbacks[0] goes to key 1. It needs the
		/// maps built by OpenTabFrame.
		/// </summary>
		public void SetTabdelegate(params EventDelegate.Callback[] callbacks)
		{
			for (int i = 0; i < callbacks.Length; i++)
			{
				_tabButtonList[i + 1].onClick.Clear();
				_tabButtonList[i + 1].onClick.Add(new EventDelegate(callbacks[i]));
			}
		}

		public void CloseFrame()
		{
			_titleObj.gameObject.SetActive(false);
			_contentsBgObj.SetActive(false);
			_toptabObj.SetActive(false);
		}

		void OpenHelpPopup()
		{
			// The popup is opened before its texts are set, and it uses whatever texts
			// OpenTitleFrame stored last.
			HelpPopup popup = PopupBase.GetPopup(PopupUINo.HelpPopup) as HelpPopup;
			popup.OpenPopup();
			popup.SetPopup(_helpPopupTitle, _helpPopupDesc);
		}

		/// <summary>
		/// index is the map key, so the first tab is 1, unlike the 0-based values taken by
		/// ShowNewIcon and ShowFullIcon.
		/// </summary>
		public UIButton GetTabButtonByIndex(int index)
		{
			return _tabButtonList[index];
		}

		/// <summary>
		/// 통합 New 아이콘 2016/12/12 5차 UI 개편판
		/// </summary>
		public void RefreshNewIconAllInventory()
		{
			// Only these views get badges; other views keep the hidden state set by
			// AllHideNewIcon. Tab positions 0 to 4 are creatures, weapons, protection, accessories
			// and runes.
			switch (ContentsViewBase.currentView.viewNo)
			{
				case ViewNo.WeaponInventory:
				case ViewNo.ProtectionInventory:
				case ViewNo.AccessoryInventory:
				case ViewNo.RuneInventory:
				case ViewNo.Creature:
				case ViewNo.Mail:
					if (GSingleton<StorageUser>.instance.newCreatureList.Count > 0)
					{
						ShowNewIcon(0);
					}
					if (GSingleton<StorageUser>.instance.newWeaponList.Count > 0)
					{
						ShowNewIcon(1);
					}
					if (GSingleton<StorageUser>.instance.newProtectionList.Count > 0)
					{
						ShowNewIcon(2);
					}
					if (GSingleton<StorageUser>.instance.newAccesaryList.Count > 0)
					{
						ShowNewIcon(3);
					}
					if (GSingleton<StorageUser>.instance.newRuneList.Count > 0)
					{
						ShowNewIcon(4);
					}
					RefreshFullIconInventory();
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Sets each of the five full badges on or off, so, unlike the new badges, it also clears
		/// full badges already shown.
		/// </summary>
		public void RefreshFullIconInventory()
		{
			if (GSingleton<StorageUser>.instance.IsInvenOver(InventoryType.CreatureInv))
			{
				ShowFullIcon(0, true);
			}
			else
			{
				ShowFullIcon(0, false);
			}

			if (GSingleton<StorageUser>.instance.IsInvenOver(InventoryType.WeaponInv))
			{
				ShowFullIcon(1, true);
			}
			else
			{
				ShowFullIcon(1, false);
			}

			if (GSingleton<StorageUser>.instance.IsInvenOver(InventoryType.ProtectionInv))
			{
				ShowFullIcon(2, true);
			}
			else
			{
				ShowFullIcon(2, false);
			}

			if (GSingleton<StorageUser>.instance.IsInvenOver(InventoryType.AccessoryInv))
			{
				ShowFullIcon(3, true);
			}
			else
			{
				ShowFullIcon(3, false);
			}

			if (GSingleton<StorageUser>.instance.IsInvenOver(InventoryType.RuneInv))
			{
				ShowFullIcon(4, true);
			}
			else
			{
				ShowFullIcon(4, false);
			}
		}

		/// <summary>
		/// value is 0-based and maps to button key value+1. Values at or past the button count are
		/// ignored, so a 2-tab group only takes 0 and 1.
		/// </summary>
		public void ShowNewIcon(int value)
		{
			if (value < _tabButtonList.Count)
			{
				UI.GetUIChildList<GameObject>(_tabButtonList[value + 1].gameObject)[0].SetActive(true);
			}
		}

		public void HideNewIcon(int value)
		{
			if (value < _tabButtonList.Count)
			{
				UI.GetUIChildList<GameObject>(_tabButtonList[value + 1].gameObject)[0].SetActive(false);
			}
		}

		/// <summary>
		/// Walks keys 1 through Count, the same keys OpenTabFrame fills.
		/// </summary>
		public void AllHideNewIcon()
		{
			for (int i = 1; i < (_tabButtonList.Count + 1); i++)
			{
				UI.GetUIChildList<GameObject>(_tabButtonList[i].gameObject)[0].SetActive(false);
			}
		}

		/// <summary>
		/// Child key 1 of a tab button is its full badge; the bounds rule matches ShowNewIcon.
		/// </summary>
		public void ShowFullIcon(int value, bool isActive)
		{
			if (value < _tabButtonList.Count)
			{
				UI.GetUIChildList<GameObject>(_tabButtonList[value + 1].gameObject)[1].SetActive(isActive);
			}
		}

		public void AllHideFullIcon()
		{
			for (int i = 1; i < (_tabButtonList.Count + 1); i++)
			{
				UI.GetUIChildList<GameObject>(_tabButtonList[i].gameObject)[1].SetActive(false);
			}
		}
	}
}
