/*
 * Handles both the on-screen back button and the Escape key (the Android back key in Unity).
 * Initialize connects the UIButton click to OnBackButton. Update polls Escape, filters it through
 * CheckBackButtonState, and then runs either the delegate from SetBackDelegate or OnBackButton.
 * OnBackButton works through its checks in a fixed priority and stops at the first that applies;
 * the last step pops the shared ContentsViewBase.openViewList stack. SetBackButtonEvent replaces
 * the registered callbacks and shows or hides the button, but it does nothing beyond clearing the
 * list until Initialize has found the button.
 */
namespace Creatures
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class BackButtonController : MonoBehaviour
	{
		private WebViewPopup _webViewPopup;
		private UIButton _backButton;
		private Transform _backSpriteGroup;
		/// <summary>
		/// OnBackButton runs these only when no web view or popup is open. While the list is
		/// non-empty, they take the place of popping the view stack.
		/// </summary>
		private List<EventDelegate> _backCallFuncs = new List<EventDelegate>();
		private bool _isInitialize;
		private bool _isEnableBackbutton = true;
		private bool _isOpenWebView;
		/// <summary>
		/// When true, OnBackButton only calls _backDelegate, if one is set, and skips all other
		/// handling.
		/// </summary>
		private bool _isNotBackKey;
		/// <summary>
		/// When true, Update ignores Escape entirely, but clicks on the on-screen button still
		/// reach OnBackButton.
		/// </summary>
		private bool _isNaverBackKey;
		private AudioSource _audioSource;
		public AudioClip _backButtonClick;
		/// <summary>
		/// For the Escape key, Update calls this instead of OnBackButton. In _isNotBackKey mode,
		/// OnBackButton also calls it.
		/// </summary>
		private EventDelegate.Callback _backDelegate;
		/// <summary>
		/// CheckBackButtonState keeps this value between Escape presses. DISABLE set from outside
		/// blocks every press until another state is assigned.
		/// </summary>
		private BACKKEY_STATE _backbuttonState;

		public UIButton btnBack
		{
			get { return _backButton; }
		}

		public bool isNotBackKey
		{
			get
			{
				return _isNotBackKey;
			}
			set
			{
				_isNotBackKey = value;
			}
		}

		public bool isNaverBackKey
		{
			get
			{
				return _isNaverBackKey;
			}
			set
			{
				_isNaverBackKey = value;
			}
		}

		public bool isOpenWebView
		{
			get
			{
				return _isOpenWebView;
			}
			set
			{
				_isOpenWebView = value;
			}
		}

		public void SetBackDelegate(EventDelegate.Callback func)
		{
			_backDelegate = func;
		}

		public void Initialize()
		{
			Util.LOG.DebugUI("Init BackButton");

			if (_isInitialize)
			{

				return;
			}

			GameObject _mainUI = GameObject.Find("UI Root");
			// GameObject.Find returns null when no "UI Root" exists, so a missing root or a
			// missing WebViewPopup child throws here.
			_webViewPopup = _mainUI.transform.FindChild("WebViewPopup").GetComponent<WebViewPopup>();

			_backButton = this.GetComponent<UIButton>();
			// The first child is the visual group that SetBackButtonActive shows or hides.
			_backSpriteGroup = UI.GetUIChildList<Transform>(this.gameObject)[0];

			// The list is cleared first so that one click runs OnBackButton exactly once, whatever
			// handlers were set in the scene.
			_backButton.onClick.Clear();
			EventDelegate.Add(_backButton.onClick, new EventDelegate.Callback(OnBackButton));
			_audioSource = this.GetComponent<AudioSource>();


			// Passing null empties the callback list, so visibility depends on openViewList alone.
			SetBackButtonEvent(null);
		}

		private void OnDestroy()
		{
			SetBackButtonEvent(null);
		}

		public void Update()
		{
			if (Application.platform == RuntimePlatform.Android
				|| Application.platform == RuntimePlatform.OSXEditor
				|| Application.platform == RuntimePlatform.WindowsEditor
				)
			{
				if (Input.GetKeyDown(KeyCode.Escape))
				{
					if (_isNaverBackKey)
						return;

					// This check can show a tutorial hint and swallow the press.
					if (CheckBackButtonState() == false)
						return;

					// A set delegate fully replaces the default Escape handling.
					if (_backDelegate != null)
						_backDelegate();
					else
					{
						OnBackButton();
					}
				}
			}
		}

		public void OnBackButton()
		{
			// The sound plays before any check, so it is heard even when the press is then
			// ignored.
			Util.SOUND.PlaySound(_audioSource, _backButtonClick);

			if (MonoSingleton<WaitCollider>.instance.gameObject.activeSelf == true)
			{
				return;
			}

			if (_isNotBackKey == true)
			{
				if (_backDelegate != null)
					_backDelegate();

				return;
			}

			// Each branch handles one layer and returns, so a single press closes only the topmost
			// layer: web view, web view list, popup, callbacks, and finally the view stack.
			if (_webViewPopup.isOpenWebView)
			{
				_webViewPopup.CloseWebView();

				return;
			}

			if (MonoSingleton<WebViewPopupList>.instance.isOpenWebView)
			{
				MonoSingleton<WebViewPopupList>.instance.CloseWebViewList();

				return;
			}

			// 팝업 켜져있음
			if (PopupBase.isOpenPopup == true)
			{
				// While the search popup is open, back cancels matching instead of closing the
				// last popup.
				if (PopupBase.GetPopup(PopupUINo.SearchPopup).isOpen == true)
				{
					PopupBase.GetPopup(PopupUINo.SearchPopup).GetComponent<SearchPopup>().MatchingCancel();
				}
				else
				{
					PopupBase.CloseLastPopup();
				}

				return;
			}
			// Every callback runs in order. The list is not cleared here, so the same callbacks
			// run again on the next press until SetBackButtonEvent replaces them.
			if (_backCallFuncs.Count > 0)
			{
				for (int i = 0; i < _backCallFuncs.Count; i++)
				{
					_backCallFuncs[i].Execute();
				}
				return;
			}
			// 메인이냐?
			if (ContentsViewBase.currentView.viewNo == ViewNo.MainUIView)
			{
				// On the main view, an open box is closed first. In KOR with a non-empty
				// closePopupMoreGameURL, the close-game page from closePopupWebURL toggles instead
				// of exiting. Otherwise the app exits through AndroidProxy.
				if (CreaturesConfig.serviceNation == ServiceNations.KOR)
				{
					if (string.IsNullOrEmpty(GSingleton<StorageUser>.instance.closePopupMoreGameURL))
					{
						if ((ContentsViewBase.GetView(ViewNo.MainUIView) as MainUIView).IsOpenBox() == true)
							(ContentsViewBase.GetView(ViewNo.MainUIView) as MainUIView).OffBox();
						else
							AndroidProxy.Call("MJ_Exit");
					}
					else
					{
						if ((ContentsViewBase.GetView(ViewNo.MainUIView) as MainUIView).IsOpenBox() == true)
							(ContentsViewBase.GetView(ViewNo.MainUIView) as MainUIView).OffBox();
						else
						{
							if (ContentsViewBase._webViewPopup.isOpenWebView == true)
								ContentsViewBase._webViewPopup.CloseWebView();
							else
								ContentsViewBase._webViewPopup.OpenWebPage("Title_CloseGame", GSingleton<StorageUser>.instance.closePopupWebURL,
															480, 800, WebViewType.ClosePopup, null, -1);
						}
					}
				}
				else
				{
					if ((ContentsViewBase.GetView(ViewNo.MainUIView) as MainUIView).IsOpenBox() == true)
						(ContentsViewBase.GetView(ViewNo.MainUIView) as MainUIView).OffBox();
					else
						AndroidProxy.Call("MJ_Exit");
				}

				return;
			}
			else
			{
				if (ContentsViewBase.isAddTempView == true)
				{
					ContentsViewBase.isAddTempView = false;
				}

				bool isChangeViewToStoryMap = false;
				// This is evaluated before the stack changes, while WorldMapView may still be the
				// top entry. The result is used only if the stack ends up empty, to open the story
				// mode select popup.
				if (GSingleton<StorageScenario>.instance.IsCompletedTutorial(TutorialNo.RevengeBigboss) == true &&
					ContentsViewBase.openViewList[ContentsViewBase.openViewList.Count - 1] == ContentsViewBase.GetView(ViewNo.WorldMapView))
				{
					WorldMapView worldMapView = ContentsViewBase.GetView(ViewNo.WorldMapView) as WorldMapView;
					if (GSingleton<StorageDungeon>.instance.worldmapviewType == WorldMapView.WorldMapViewType.STORY)
					{
						isChangeViewToStoryMap = true;
					}
				}

				// These list-style views clear the whole stack, so back goes straight to the main
				// view. Any other view pops only its own entry.
				if ((ContentsViewBase.currentView == ContentsViewBase.GetView(ViewNo.WeaponInventory))
					|| (ContentsViewBase.currentView == ContentsViewBase.GetView(ViewNo.ProtectionInventory))
					|| (ContentsViewBase.currentView == ContentsViewBase.GetView(ViewNo.AccessoryInventory))
					|| (ContentsViewBase.currentView == ContentsViewBase.GetView(ViewNo.RuneInventory))
					|| (ContentsViewBase.currentView == ContentsViewBase.GetView(ViewNo.GuildAbilityView))
					|| (ContentsViewBase.currentView == ContentsViewBase.GetView(ViewNo.GuildRaidView))
					|| (ContentsViewBase.currentView == ContentsViewBase.GetView(ViewNo.GuildMemberListViewer))
					|| (ContentsViewBase.currentView == ContentsViewBase.GetView(ViewNo.GuildRequestUpgradeView))
					|| (ContentsViewBase.currentView == ContentsViewBase.GetView(ViewNo.FriendsFindListView))
					|| (ContentsViewBase.currentView == ContentsViewBase.GetView(ViewNo.FriendsResponseListView))
					|| (ContentsViewBase.currentView == ContentsViewBase.GetView(ViewNo.FriendsRequestListView))
					|| (ContentsViewBase.currentView == ContentsViewBase.GetView(ViewNo.RankingPvpTopListView))
					|| (ContentsViewBase.currentView == ContentsViewBase.GetView(ViewNo.RankingArenaListView))
					|| (ContentsViewBase.currentView == ContentsViewBase.GetView(ViewNo.RankingBookPointListView))
					|| (ContentsViewBase.currentView == ContentsViewBase.GetView(ViewNo.LeagueMyListViewer))
					|| (ContentsViewBase.currentView == ContentsViewBase.GetView(ViewNo.LeagueTopListViewer))
					|| (ContentsViewBase.currentView == ContentsViewBase.GetView(ViewNo.BattleRecordListViewer))
					)
				{
					ContentsViewBase.openViewList.Clear();
				}
				else
				{
					ContentsViewBase.openViewList.RemoveAt(ContentsViewBase.openViewList.Count - 1);
				}

				// Example: with stack [A, B] and B on top, B is removed and A.OpenView() runs.
				if (0 < ContentsViewBase.openViewList.Count)
				{
					ContentsViewBase.openViewList[ContentsViewBase.openViewList.Count - 1].OpenView();

					// When returning to these views, the creature or item popup the user last
					// selected is reopened, with -1 meaning none. A creature takes precedence over
					// an item, and each stored number is reset to -1 once it is used.
					switch (ContentsViewBase.openViewList[ContentsViewBase.openViewList.Count - 1].viewNo)
					{
						case ViewNo.WeaponInventory:
						case ViewNo.ProtectionInventory:
						case ViewNo.AccessoryInventory:
						case ViewNo.RuneInventory:
						case ViewNo.ItemEquipView:
						case ViewNo.Creature:
							if (GSingleton<StorageUser>.instance.lastSelectCreatureNo != -1)
							{
								CreaturePopup creaturePopup = PopupBase.GetPopup(PopupUINo.CreaturePopup) as CreaturePopup;

								CreatureData creatureData = GSingleton<StorageUser>.instance.GetCreatureDataAsNo(GSingleton<StorageUser>.instance.lastSelectCreatureNo);

								creaturePopup.OpenPopup(creatureData);
								GSingleton<StorageUser>.instance.prevLastSelectCreatureNo = -1;
								GSingleton<StorageUser>.instance.lastSelectCreatureNo = -1;
							}
							else if (GSingleton<StorageUser>.instance.lastSelectItemNo != -1)
							{
								ItemPopup itemPopup = PopupBase.GetPopup(PopupUINo.ItemPopup) as ItemPopup;

								ItemData itemData = GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(GSingleton<StorageUser>.instance.lastSelectItemNo);

								itemPopup.OpenPopup(itemData, true);
								GSingleton<StorageUser>.instance.lastSelectItemNo = -1;
							}
							break;
					}
				}
				else
				{
					// With an empty stack there is nothing to go back to, so the button is hidden
					// and the main view opens.
					this.SetBackButtonActive(false);

					ContentsViewBase.GetView(ViewNo.MainUIView).OpenView();

					if (isChangeViewToStoryMap)
					{
						(PopupBase.GetPopup(PopupUINo.StoryModeSelectPopup) as StoryModeSelectPopup).OpenPopup();
					}

				}
			}
		}

		/// <summary>
		/// The list is cleared even before Initialize, but the early return below then leaves
		/// visibility unchanged.
		/// </summary>
		public void SetBackButtonEvent(params EventDelegate[] funcs)
		{
			_backCallFuncs.Clear();

			if (null == _backButton)
				return;

			if (funcs != null)
			{
				for (int i = 0; i < funcs.Length; i++)
				{
					_backCallFuncs.Add(funcs[i]);
				}
			}

			// The button is visible if there is either a view to return to or a callback. Example:
			// an empty stack with one callback shows it.
			if (0 >= ContentsViewBase.openViewList.Count && 0 >= _backCallFuncs.Count)
				SetBackButtonActive(false);
			else
				SetBackButtonActive(true);
		}

		public void SetBackButtonActive(bool isValue)
		{
			// isEnabled stops clicks, and the sprite group hides the visual.
			_backButton.isEnabled = isValue;
			_backSpriteGroup.gameObject.SetActive(isValue);
		}

		private void OpenTutorialHelpText(string text)
		{
			// Cancelling the pending close makes repeated presses restart the 3-second timer, so
			// an older close cannot hide the new text early.
			CancelInvoke("CloseTutorialHelpText");

			MonoSingleton<TutorialHandler>.instance.OpenTutorialHelpText(text, true, 0.0f, 0.0f);

			Invoke("CloseTutorialHelpText", 3.0f);
		}

		private void CloseTutorialHelpText()
		{
			MonoSingleton<TutorialHandler>.instance.CloseTutorialHelpText();
		}

		/// <summary>
		/// Shows the same hints as the tutorial branch of CheckBackButtonState and reports whether
		/// a tutorial is running.
		/// </summary>
		private bool IsRunTutorial()
		{
			if (MonoSingleton<TutorialHandler>.instance.isRunTutorial == true)
			{
				if (MonoSingleton<TutorialHandler>.instance.IsOpenTutorialArrow() == true)
				{
					OpenTutorialHelpText(Localization.Get("tutorialpoint"));
				}
				else
				{
					OpenTutorialHelpText(Localization.Get("Cont_DoNotUseKey"));
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// Write-only. Outside code sets a state here, such as DISABLE, and the next Escape press
		/// reads it.
		/// </summary>
		public BACKKEY_STATE backbuttonState
		{
			set
			{
				_backbuttonState = value;
			}
		}

		private bool CheckBackButtonState()
		{
			if (MonoSingleton<DialogPopup>.instance.isOpen == true)
			{
				_backbuttonState = BACKKEY_STATE.DIALOG_OPEN;
			}
			else if (MonoSingleton<TutorialHandler>.instance.isRunTutorial == true)
			{
				_backbuttonState = BACKKEY_STATE.TUTORIAL_OPEN;

				if (MonoSingleton<TutorialHandler>.instance.IsOpenTutorialArrow() == true)
				{
					OpenTutorialHelpText(Localization.Get("tutorialpoint"));
				}
				else
				{
					OpenTutorialHelpText(Localization.Get("Cont_DoNotUseKey"));
				}
			}
			else if (MonoSingleton<TutorialHandler>.instance.IsOpenTutorialArrow() == true)
			{
				_backbuttonState = BACKKEY_STATE.TUTORIAL_ARROW_OPEN;

				OpenTutorialHelpText(Localization.Get("tutorialpoint"));
			}

			// Because of the ||, DIALOG_OPEN or TUTORIAL_OPEN falls back to WAIT unless a dialog
			// is open and a tutorial is running at the same time.
			if (_backbuttonState == BACKKEY_STATE.TUTORIAL_OPEN ||
				_backbuttonState == BACKKEY_STATE.DIALOG_OPEN)
			{
				if (MonoSingleton<DialogPopup>.instance.isOpen == false ||
					MonoSingleton<TutorialHandler>.instance.isRunTutorial == false)
				{
					_backbuttonState = BACKKEY_STATE.WAIT;
				}
			}

			// Once the arrow has closed, the arrow state likewise falls back to WAIT.
			if (_backbuttonState == BACKKEY_STATE.TUTORIAL_ARROW_OPEN &&
				MonoSingleton<TutorialHandler>.instance.IsOpenTutorialArrow() == false)
			{
				_backbuttonState = BACKKEY_STATE.WAIT;
			}

			switch (_backbuttonState)
			{
				case BACKKEY_STATE.ENABLE:
					_isEnableBackbutton = true;
					break;
				case BACKKEY_STATE.DIALOG_OPEN:
				case BACKKEY_STATE.TUTORIAL_OPEN:
				case BACKKEY_STATE.TUTORIAL_ARROW_OPEN:
				case BACKKEY_STATE.DISABLE:
					_isEnableBackbutton = false;
					break;
				// WAIT still blocks this press but arms ENABLE. Example: a dialog is open with no
				// tutorial, so DIALOG_OPEN becomes WAIT and the press returns false. The next
				// press, after the dialog has closed, passes as ENABLE.
				case BACKKEY_STATE.WAIT:
					_isEnableBackbutton = false;
					_backbuttonState = BACKKEY_STATE.ENABLE;
					break;
			}

			return _isEnableBackbutton;
		}
	}
}
