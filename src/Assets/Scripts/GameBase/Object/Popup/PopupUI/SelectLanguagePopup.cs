/*
 * Builds and drives a language-picker popup from the static list of supported languages.
 * OnInitialize turns the matching flag children into buttons, places them on a three-column grid
 * and records one LanguageUISet per button. The two OpenPopup entry points either skip the picker
 * or open it with a preselected language. Clicking a flag only updates the labels and check marks;
 * the choice is applied in ClosePopup through UpdateLanguage. After that, a title-scene close
 * leads on to the terms popup or the patch download controller, and a contents-scene close
 * refreshes the option view.
 */
using UnityEngine;
using creatures;
using System.Collections.Generic;
using Creatures;

namespace Creatures
{
	public class SelectLanguagePopup : PopupBase
	{
#region private datas
		/// <summary>
		/// Found lazily as a sibling under this popup's parent and cached by
		/// EnablePatchDownloadController.
		/// </summary>
		GameObject					_patchdownloadController;
		UILabel						_labelTitle;
		UILabel						_labelDone;

		/// <summary>
		/// Language last clicked; stays None until OnClickLanguageFlag runs, and UpdateLanguage
		/// ignores None.
		/// </summary>
		Language					_selectedLanguage;

		/// <summary>
		/// May stay null if "UI Root/TermsPopup" is not found; the open and close paths look it up
		/// again before use.
		/// </summary>
		TermsPopup					_termsPopup;
#endregion

#region public static variables
		/// <summary>
		/// Static and read by OnInitialize, so it must be filled before the popup initializes;
		/// duplicate entries would add duplicate flags.
		/// </summary>
		public static List<Language>				_supportLanguageList = new List<Language>();
#endregion
		/// <summary>
		/// Ids passed to GetPart to fetch the popup's child widgets.
		/// </summary>
		private enum Parts
		{
			LabelTitle = 1,
			SelectLanguage = 2,
			ButtonDone = 99,
		}
		
		/// <summary>
		/// Names must equal the Language enum names, because OnInitialize matches them by string,
		/// and must appear in the flag child object names. The numeric values 1 to 7 are used as
		/// keys into the child dictionary, and Count bounds the loops.
		/// </summary>
		private enum NationsFlag
		{
			None = 0,
			English,
			Japanese,
			Korean,
			SimplifiedCN,
			Thai,
			TraditionalCN,
			Vietnamese,
            Count,
		}

		/// <summary>
		/// 言語별 이미지 보관객체
		/// </summary>
		private struct LanguageUISet {
			/// <summary>
			/// Language this set's button selects; OnClickLanguageFlag compares it to turn the
			/// check mark on or off.
			/// </summary>
			public Language _language;
			public UILabel _labelLanguage;
			public UISprite _sprCheckLanguage;
		}

#region private variables
		private List<NationsFlag> _supportNationsFlagList = new List<NationsFlag>(); // 지원되는 국가에 대한 이미지목록
		private List<LanguageUISet> _languageUISetList = new List<LanguageUISet>();	// 언어국가에 대한 UI 구성정보 목록
#endregion

		/// <summary>
		/// 초기화
		/// </summary>
		public override void OnInitialize()
		{
			Debug.Log("SelectLanguagePopup.cs> OnInitialize()");

			// 국가별 이미지 목록에 대한 정보객체 얻기
			GameObject goSelect = GetPart<GameObject>(Parts.SelectLanguage);
			// The grid is disabled so it does not reposition the flags that OnInitialize places by
			// hand.
			UIGrid spGrid = goSelect.GetComponent<UIGrid>();
			spGrid.enabled = false;

			// 국가별 이미지에 대하여 _supportNationsFlagList에 담기
			var dicChildList = UI.GetUIChildList<GameObject>(goSelect);
			_supportNationsFlagList.Clear();
			// Every flag child is hidden, and a flag is recorded once for each supported language
			// whose name matches it. If the list is empty, no child is hidden here and no flag is
			// recorded.
			for (int i = 0; i < _supportLanguageList.Count; i++)
			{
				for (NationsFlag flag = NationsFlag.English; flag < NationsFlag.Count; flag++)
				{
					dicChildList[(int)flag].SetActive(false);

					// 어떤 국가 이미지가 있는지 알아내기
					if (_supportLanguageList[i].ToString().Equals(flag.ToString()))
					{
						_supportNationsFlagList.Add(flag);
					}
				}
			}

			// Sorting by enum value fixes the on-screen order: English, Japanese, Korean,
			// SimplifiedCN, Thai, TraditionalCN, Vietnamese.
			_supportNationsFlagList.Sort( ( nationsFlag01, nationsFlag02 )=>{ return nationsFlag01.CompareTo(nationsFlag02); });
			
			_labelTitle = GetPart<UILabel>(Parts.LabelTitle);
			
			_labelDone = GetPart<Transform>(Parts.ButtonDone).FindChild("Label_OK").GetComponent<UILabel>();
			 
			// UI로 담기
			float startFlagPositionX = -86.0f;
			// Flag i is placed at column i % 3 and row i / 3. For example, i = 0 lands at (-86,
			// 120), i = 2 at (86, 120) and i = 4 at (0, 40).
			float startFlagPositionY = 120.0f;
			float flagPositionX = startFlagPositionX;
			float flagPositionY = startFlagPositionY;
			float positionXOffset = 86.0f;
			float positionYOffset = -80.0f;

			for (int i = 0; i < _supportNationsFlagList.Count; i++)
			{
				// 어떤 언어인지 찾아내기
				Language selectedLanguage = Language.None;
				switch(_supportNationsFlagList[i])
				{
					case NationsFlag.English:
					selectedLanguage = Language.English;
					break;
					case NationsFlag.Korean:
					selectedLanguage = Language.Korean;
					break;
					case NationsFlag.Japanese:
					selectedLanguage = Language.Japanese;
					break;
					case NationsFlag.SimplifiedCN:
					selectedLanguage = Language.SimplifiedCN;
					break;
					case NationsFlag.Thai:
					selectedLanguage = Language.Thai;
					break;
					case NationsFlag.TraditionalCN:
					selectedLanguage = Language.TraditionalCN;
					break;
					case NationsFlag.Vietnamese:
					selectedLanguage = Language.Vietnamese;
					break;
				}

				// 이미지 오브젝트 찾아가면서 UIButton으로 묶어준다
				foreach(var flagComponent in dicChildList)
				{
					// Matches by substring of the child's name, so every child whose name contains
					// the flag name gets a button, a UI set and the same grid slot.
					if (flagComponent.Value.name.Contains(_supportNationsFlagList[i].ToString()))
					{
						UIButton comLanguageFlag = dicChildList[flagComponent.Key].GetComponent<UIButton>();

						// The handler is bound by its method name string, so renaming
						// OnClickLanguageFlag breaks the click wiring; parameters[0] carries the
						// language to select.
						EventDelegate del = new EventDelegate(this, "OnClickLanguageFlag");
						// OnClickLanguageFlag(Language)을 호출하는 Event를 이미지에 담는다
						del.parameters[0].value = selectedLanguage;
						EventDelegate.Add(comLanguageFlag.onClick, del);

						UILabel labelLanguage = comLanguageFlag.transform.FindChild("_LanguageLabel").GetComponent<UILabel>();
						// Each language's label is shown in that language itself.
						labelLanguage.text = GSingleton<SystemTextLocalize>.instance.GetText("Language", selectedLanguage);

						UISprite sprCheckLanguage = comLanguageFlag.transform.FindChild("_Img_CheckMark").GetComponent<UISprite>();
						sprCheckLanguage.enabled = false;

						// 언어별 UI정보 객체에 값 담기
						var languageUISet = new LanguageUISet();
						languageUISet._language = selectedLanguage;
						languageUISet._labelLanguage = labelLanguage;
						languageUISet._sprCheckLanguage = sprCheckLanguage;
						_languageUISetList.Add(languageUISet);

						// 국기이미지의 위치를 조정한다 (3줄 배치)
						flagPositionX = startFlagPositionX + positionXOffset * (i % 3);
						flagPositionY = startFlagPositionY + positionYOffset * (i / 3);
						comLanguageFlag.transform.localPosition = new Vector3(flagPositionX, flagPositionY, 1);

						comLanguageFlag.gameObject.SetActive(true);
					}
				}
			}

			// 약관 팝업 객체 연결
			GameObject goLobbySceneObject = GameObject.Find("UI Root");
			if(goLobbySceneObject != null)
			{
				Transform tPopup = goLobbySceneObject.transform.FindChild("TermsPopup");
				if(tPopup != null)
				{
					_termsPopup = tPopup.GetComponent<TermsPopup>();
				}
			}
		}

		/// <summary>
		/// 언어선택 팝업창이 열릴 시점에 등록되는 함수
		/// </summary>
		public void OpenPopupByTitleScene()
		{
			// 필터링된 언어군이 1개라면 UI창 생략
			if (_supportLanguageList.Count == 1)
			{
				// With only one supported language, it is applied directly and the picker is never
				// shown.
				CreaturesConfig._language = _supportLanguageList[0];
				FontManager.SetLanguage(CreaturesConfig._language);
				FontManager.ChangeUIFont(CreaturesConfig._language);

				// 한국어일 경우에는 약관 검사
				GSingleton<AccountInfo>.instance.LoadUserAccount();
				// Terms consent is checked only for the KOR service nation; agreeing to the terms
				// then enables the patch download controller.
				if (CreaturesConfig.serviceNation == ServiceNations.KOR && !GSingleton<AccountInfo>.instance.isTermsPopupAgree)
				{
					if (_termsPopup == null)
					{
						GameObject goLobbySceneObject = GameObject.Find("UI Root");
						if(goLobbySceneObject != null)
						{
							Transform tPopup = goLobbySceneObject.transform.FindChild("TermsPopup");
							if(tPopup != null)
							{
								_termsPopup = tPopup.GetComponent<TermsPopup>();
							}
						}
					}

					if(_termsPopup != null)
					{
						_termsPopup._callBackAgree = EnablePatchDownloadController;
						_termsPopup.OpenPopup();
					}
				}
				else
				{
					EnablePatchDownloadController();
				}

				return;
			}

			// 언어종류 확인
			CreaturesConfig._language = FontManager.GetLanguage();
			if (CreaturesConfig._language != Language.None)
			{
				ClosePopup();
				return;
			}
			else
			{
				base.OpenPopup();
			}

			// Preselects a default and renders the title and OK label in it, so the popup opens
			// with one check mark already on.
			Language _language = ChoiceLanguageByServiceNation(CreaturesConfig.serviceNation);

			// 타이틀 및  확인버튼 텍스트 변경
			_labelTitle.text = GSingleton<SystemTextLocalize>.instance.GetText("SelectLanguage", _language);
			_labelDone.text = GSingleton<SystemTextLocalize>.instance.GetText("Btn_OK", _language);

			// 국가번호에 해당하는 언어로 회귀처리
			OnClickLanguageFlag(_language);
		}

		public void OpenPopupByOptionSetting()
		{
			// From the options screen, nothing opens when there is only one language to choose
			// from.
			if (_supportLanguageList.Count == 1)
			{
				return;
			}

			CreaturesConfig._language = FontManager.GetLanguage();
			base.OpenPopup();

			Language _language = ChoiceLanguageByServiceNation(CreaturesConfig.serviceNation);

			// 타이틀 및  확인버튼 텍스트 변경
			_labelTitle.text = GSingleton<SystemTextLocalize>.instance.GetText("SelectLanguage", _language);
			_labelDone.text = GSingleton<SystemTextLocalize>.instance.GetText("Btn_OK", _language);

			// 국가번호에 해당하는 언어로 회귀처리
			OnClickLanguageFlag(_language);
		}

		/// <summary>
		/// 언어선택 팝업창이 닫힐 시 등록되는 함수
		/// </summary>
		public override void ClosePopup()
		{
			// UpdateLanguage must run before the scene-specific steps so they see the new
			// language.
			base.ClosePopup();

			// 선택된 언어로 변경요청
			UpdateLanguage();

			if (SceneChanger.nextScene == SceneList.Title)
			{
				GSingleton<AccountInfo>.instance.LoadUserAccount();
				if (CreaturesConfig.serviceNation == ServiceNations.KOR && !GSingleton<AccountInfo>.instance.isTermsPopupAgree)
				{
					if (_termsPopup == null)
					{
						GameObject goLobbySceneObject = GameObject.Find("UI Root");
						if(goLobbySceneObject != null)
						{
							Transform tPopup = goLobbySceneObject.transform.FindChild("TermsPopup");
							if(tPopup != null)
							{
								_termsPopup = tPopup.GetComponent<TermsPopup>();
							}
						}
					}

					if(_termsPopup != null)
					{
						_termsPopup.OpenPopup();
						_termsPopup._callBackAgree = EnablePatchDownloadController;
					}
				}
				else
				{
					EnablePatchDownloadController();
				}
			}
			else if (SceneChanger.nextScene == SceneList.Contents)
			{
				// Only the option setting view is refreshed; its title label key becomes
				// "Mid_OptionSettingView".
				if (ContentsViewBase.currentView.viewNo == ViewNo.OptionSettingView)
				{
					OptionSettingView optionSettingView = (OptionSettingView)ContentsViewBase.currentView;
					optionSettingView.UpdateLanguageImage();

					if (ContentsViewBase._contentsFrame != null)
					{
						ContentsViewBase._contentsFrame.ResetTitleLabel("Mid_" + ContentsViewBase.currentView.viewNo.ToString());
					}
				}
			}
		}

		/// <summary>
		/// 패치다운로드 관련 컨트롤러 체크
		/// </summary>
		void EnablePatchDownloadController()
		{
			// Looked up once under this popup's parent; later calls reuse the cached object.
			if (_patchdownloadController == null)
			{
				_patchdownloadController = base.transform.parent.FindChild("PatchDownloadController").gameObject;
			}

			if (_patchdownloadController != null)
			{
				_patchdownloadController.SetActive(true);
			}
		}

		/// <summary>
		/// 언어 팝업이 닫힐 시 선택된 언어로 변경해준다
		/// </summary>
		private void UpdateLanguage()
		{
			// 기본값 방어처리
			if (_selectedLanguage == Language.None)
				return;

			// Reselecting the current language does nothing, which avoids a needless logout or
			// restart.
			if (_selectedLanguage == CreaturesConfig._language)
				return;

			// Stores the outgoing language before it is overwritten.
			GSingleton<StorageGameOption>.instance.previousLanguage = CreaturesConfig._language;

			// 변경
			CreaturesConfig._language = _selectedLanguage;
			FontManager.SetLanguage(CreaturesConfig._language);

			// Inside the contents scene a change forces a fresh session. Cached notices are
			// cleared, then the code logs out for the PG and MJ platforms and restarts the game
			// for every other platform.
			if (SceneChanger.nextScene == SceneList.Contents)
			{
				//공지사항을 담고 있는 리스트를 제거한다 - 재시작을 했을 시 이전 언어를 보는 현상 제거
				GSingleton<StorageUser>.instance.moveNoticeList.Clear();

				if (CreaturesConfig.MarketPlatform == MarketPlatform.PG)
				{
					YcAccount.YcLogout();
				}
				else if (CreaturesConfig.MarketPlatform == MarketPlatform.MJ)
				{
					MJAccount.MJLogout();
				}
				else
				{
					// 인게임일 경우 다시 받는다
					NetSingleton<GameNetHandler_Clone>.instance.ReStartGame();
				}
			}
		}
        
		/// <summary>
		/// 클릭한 언어로 UI 컨트롤 (체크마크 등)
		/// </summary>
		void OnClickLanguageFlag(Language selectedLanguage)
		{
			// The title and OK button switch to the clicked language immediately, while the game
			// language itself changes only on close.
			_labelTitle.text = GSingleton<SystemTextLocalize>.instance.GetText("SelectLanguage", selectedLanguage);
			_labelDone.text = GSingleton<SystemTextLocalize>.instance.GetText("Btn_OK", selectedLanguage);

			_selectedLanguage = selectedLanguage;

			// 체크마크 끄기 켜기
			for (int i = 0; i < _languageUISetList.Count; i++)
			{
				// Exactly the sets whose language matches get their check mark; all others are
				// cleared.
				if (_languageUISetList[i]._language == selectedLanguage)
				{
					_languageUISetList[i]._sprCheckLanguage.enabled = true;
				}
				else
				{
					_languageUISetList[i]._sprCheckLanguage.enabled = false;
				}
			}
		}

		/// <summary>
		/// 서버국가에 따른 앱 최초(=기존 언어기록이 없는 상태)접속시 기본 언어를 지정해준다
		/// </summary>
		/// <param name="nation"></param>
		Language ChoiceLanguageByServiceNation(ServiceNations nation)
		{
			// 기기 언어로 1차로 선택한 후
			Language tempLanuage = FontManager.GetLanguage();
			// The language reported by FontManager is tried first. With exactly one UI set, any
			// other language is replaced by that set's language, but a matching language falls
			// through to the nation switch. Otherwise a language found in the supported list is
			// returned as is.
			if (tempLanuage != Language.None)
			{
				if (_languageUISetList.Count == 1)
				{
					if (tempLanuage != _languageUISetList[0]._language)
					{
						tempLanuage = _languageUISetList[0]._language;
						return tempLanuage;
					}
				}
				else
				{
					// 명시된 언어군이 스마트폰 언어와 같은 지 판단
					for (int i = 0; i < _supportLanguageList.Count; i++)
					{
						if (tempLanuage == _supportLanguageList[i])
						{
							tempLanuage = _supportLanguageList[i];
							return tempLanuage;
						}
					}
				}
			}

			// Fallback by service nation; AUDIT maps to Vietnamese and unlisted nations map to
			// English.
			switch (nation)
			{
				case ServiceNations.KOR:
				tempLanuage = Language.Korean;
				break;
				case ServiceNations.VNM:
				case ServiceNations.AUDIT:	// QA, CS가 번체중국어도 vnm으로 접속하기 때문에 예외적으로 베트남어로 잡음
				tempLanuage = Language.Vietnamese;
				break;
				case ServiceNations.USA:
				case ServiceNations.SEA:
				tempLanuage = Language.English;
				break;
				case ServiceNations.CHN:
				tempLanuage = Language.SimplifiedCN;
				break;
				case ServiceNations.TWN:
				tempLanuage = Language.TraditionalCN;
				break;
				case ServiceNations.THA:
				tempLanuage = Language.Thai;
				break;
				default:
				tempLanuage = Language.English;
				break;
			}

			return tempLanuage;
		}
	}
}
