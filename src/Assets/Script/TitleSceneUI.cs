/*
 * Drives the title scene. Awake builds the nation-specific background, fades in when returning
 * from the content scene, finds the logo and popups under UI Root, picks the logo sprite by
 * service nation and registers GoToContentsScene with LoginManager. Start waits _directionTime
 * seconds and then opens the language popup. Update routes Escape to OnBackButton in the editors
 * and on Android, and OnBackButton closes the first open popup among the terms, web view, exit and
 * system popups. Other code can show the exit popup through the static Open methods.
 */
using creatures;
using Creatures;
using UnityEngine;
using System.Collections;

namespace Creatures
{
    public class TitleSceneUI : MonoBehaviour
    {
        /// <summary>
        /// Assigned in the inspector; Awake picks one by CreaturesConfig.serviceNation.
        /// </summary>
        public Sprite _launchedLogoKOR;				//! 런칭 로고
        public Sprite _launchedLogoTWN;				//! 런칭 로고
        public Sprite _launchedLogoVNM;				//! 런칭 로고
        public Sprite _launchedLogoSEA;				//! 런칭 로고
        public Sprite _launchedLogoAUDIT;			//! 런칭 로고
        public Sprite _launchedLogoMJAndroid;       //! 런칭 로고
        public Sprite _launchedLogoMJIOS;           //! 런칭 로고
        public Sprite _launchedLogoMJScreening;		//! 런칭 로고
        public Sprite _launchedLogoGOD;             //! 런칭 로고

		private SelectLanguagePopup _selectLanguagePopup;	//! 언어 선택 팝업
		private TermsPopup			_termsPopup;			//! 약관 팝업
        private WebViewPopup        _webviewPopup;          //! 웹뷰 팝업
        /// <summary>
        /// Static so the static Open methods can reach it; it is set in Awake, and while it is null
        /// those methods do nothing.
        /// </summary>
        private static TermsPopupBackeyPopup _termsPopupBackeyPopup = null; //! 게임종료 팝업
		
		/// <summary>
		/// Seconds that Start waits before opening the language popup.
		/// </summary>
		public float		_directionTime = 2f;	//! 팝업 오픈시간.

		void Awake()
        {
            CreateTitleLogo();

            // 컨텐츠 씬에서 타이틀 씬으로 돌아올 때 페이드 아웃 효과 실행.
			if (Directors._isFadeOut)
			{
				Color colFrom = new Color(0f, 0f, 0f, 0f);
				Color colTo = new Color(0f, 0f, 0f, 1f);
				
				// Arguments are the reverse of the call in GoToContentsSceneCoroutine, undoing its
				// fade over 0.25 s; the flag is reset so the fade runs once.
				Directors.instance.ScreenColorTo(colTo, colFrom, 0.25f, 0f);
				Directors._isFadeOut = false;
			}

            SpriteRenderer titleLogo = null;

			// The path Title_01/Creature_Logo is optional, but the four popup children named below
			// must exist under UI Root.
			Transform uiRootTransform = GameObject.Find("UI Root").transform;
            if (uiRootTransform != null)
			{
                Transform titleLogoTransform = uiRootTransform.FindChild("Title_01");

                if (titleLogoTransform != null)
                {
                    Transform logoTransform = titleLogoTransform.FindChild("Creature_Logo");

                    if (logoTransform != null)
                    {
                        titleLogo = logoTransform.GetComponent<SpriteRenderer>();
                    }
                }
				                
				// Kept for OnBackButton and the editor test in Update; the static exit popup
				// reference is overwritten each time a title scene wakes.
				_selectLanguagePopup = uiRootTransform.FindChild("301_SelectLanguagePopup").GetComponent<SelectLanguagePopup>();
				_termsPopup = uiRootTransform.FindChild("TermsPopup").GetComponent<TermsPopup>();
                _webviewPopup = uiRootTransform.FindChild("WebViewPopup").GetComponent<WebViewPopup>();
                _termsPopupBackeyPopup = uiRootTransform.FindChild("TermsPopupBackeyPopup").GetComponent<TermsPopupBackeyPopup>();
            }
		
            if (titleLogo != null)
            {
                // Default logo position is below centre; the MJ cases move it above.
                titleLogo.transform.position = new Vector3(0f, -300f);
                
                switch (CreaturesConfig.serviceNation)
                {
                    case ServiceNations.VNM:
                        titleLogo.sprite = _launchedLogoVNM;
                        break;

                    case ServiceNations.SEA:
                        titleLogo.sprite = _launchedLogoSEA;
                        break;

                    case ServiceNations.AUDIT:  
                        titleLogo.sprite = _launchedLogoAUDIT;
                        break;

                    case ServiceNations.TWN:
                    // PG shares the TWN logo.
                    case ServiceNations.PG:
                        titleLogo.sprite = _launchedLogoTWN;
                        break;

			        case ServiceNations.MJ:
                        titleLogo.transform.position = new Vector3(0f, 300f);
                        titleLogo.sprite = _launchedLogoMJAndroid; 
				        break;

			        case ServiceNations.MJ_PANHO:
                        titleLogo.transform.position = new Vector3(0f, 300f);
                        titleLogo.sprite = _launchedLogoMJScreening; 
				        break;

                    case ServiceNations.GODLIKE:
                        titleLogo.sprite = _launchedLogoGOD;
                        break;

                    // Any nation not listed uses the KOR logo.
                    default:
                        titleLogo.sprite = _launchedLogoKOR;
				break; 
                }
            }

            // LoginManager calls this back to leave the title scene.
            LoginManager._callbackGoToCotentsScene = GoToContentsScene;
		}

		void Start ()
		{
		    StartCoroutine(StartTitleSceneCoroutine());
		}

        void Update()
        {
                // Back key handling is limited to the editors and Android.
                if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.Android)
                {
                    if (Input.GetKeyDown(KeyCode.Escape))
                    {
                        OnBackButton();
                    }
                }

			//! 테스트 코드. 에디터에서 언어선택하고 엔터키 누르면 팝업 닫힘.
			if (Application.isEditor)
			{
				if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
				{
					if (_selectLanguagePopup.isOpen)
						_selectLanguagePopup.ClosePopup();
				}
			}
		}

        void OnBackButton()
        {
            //! 여기에 뒤로가기 버튼에 들어갈 액션을 써주면 됩니다.
			if (_termsPopup != null && _termsPopup.isOpen)
			{
				_termsPopup.ClosePopup();

				return;
			}

            //! 웹 팝업 일경우...
            if (_webviewPopup != null && _webviewPopup.isOpenWebView)
            {
                _webviewPopup.CloseWebView();

                //! 약관 팝업이 웹에 오픈된 상태라면...
                if (_termsPopup != null)
                    _termsPopup.OpenPopup(false);

                return;
            }
			
			if (_termsPopupBackeyPopup != null && _termsPopupBackeyPopup.isOpen)
            {
                _termsPopupBackeyPopup.ClosePopup();

                //! 약관 팝업이 열려 있었다면...
                if (_termsPopup != null)
                    _termsPopup.OpenPopup(false);

                return;
            }

            // The global system popup is checked last, so a terms or web popup above it closes
            // first.
            if (GlobalSystemPopup.popup != null && GlobalSystemPopup.popup.isOpen)
            {
                GlobalSystemPopup.ClosePopup();
                return;
            }
        }

        void CreateTitleLogo()
        {
            // Picks a background prefab name per nation; TWN and PG share the PGS prefab.
            string titleLogoResName = string.Empty;
            switch (CreaturesConfig.serviceNation)
            {
                case ServiceNations.AUDIT:  titleLogoResName = "Title_Bg_AUDIT"; break;
                case ServiceNations.VNM:    titleLogoResName = "Title_Bg_VNM"; break;
                case ServiceNations.SEA:    titleLogoResName = "Title_Bg_SEA"; break;
                case ServiceNations.TWN:
                case ServiceNations.PG:     titleLogoResName = "Title_Bg_PGS"; break;
				case ServiceNations.MJ:     titleLogoResName = "Title_Bg_MJ"; break;
				case ServiceNations.MJ_PANHO:titleLogoResName = "Title_Bg_MJScreening"; break;
                case ServiceNations.GODLIKE:titleLogoResName = "Title_Bg_GOD"; break;
                default: titleLogoResName = "Title_Bg_KOR"; break; 
            }

            if (string.IsNullOrEmpty(titleLogoResName))
                return;

            // Returns without creating a background when UI Root or Title_01 is missing.
            GameObject objUIRoot = GameObject.Find("UI Root");
            if (objUIRoot == null)
                return;

            Transform parant = objUIRoot.transform.FindChild("Title_01");
            if (parant == null)
                return;

            // The prefab goes under Title_01, the same parent Awake later searches for the logo.
            ResourceLoader.CreatePrefab("UI/TitleBackground/", titleLogoResName, parant);
        }

        IEnumerator StartTitleSceneCoroutine()
        {
			yield return new WaitForSeconds(_directionTime);
			
			if (_selectLanguagePopup != null)
			{
				_selectLanguagePopup.OpenPopupByTitleScene();
			}
        }

        void GoToContentsScene()
        {
            StartCoroutine(GoToContentsSceneCoroutine());
        }

        /// <summary>
        /// Fades to black over 0.1 s and sets _isFadeOut so the next title scene's Awake fades back
        /// in; the scene changes after 0.2 s, giving the fade time to finish.
        /// </summary>
        IEnumerator GoToContentsSceneCoroutine()
        {
            Color colFrom = new Color(0f, 0f, 0f, 0f);
            Color colTo = new Color(0f, 0f, 0f, 1f);

            Directors.instance.ScreenColorTo(colFrom, colTo, 0.1f, 0f);
            Directors._isFadeOut = true;

            yield return new WaitForSeconds(0.2f);

            SceneChanger.ChangeScene(SceneList.Contents);
		}

		/// <summary>
		/// "게임종료" UI 오픈
		/// 약관팝업에서 오픈을 위해 작성함.
		/// </summary>
        public static void OpenTermsPopupBackeyPopup(string title, string message, EventDelegate.Callback _confirmFunc, EventDelegate.Callback _cancelFunc)
        {
            // Does nothing until Awake has found the popup; the popup is opened first, then given
            // its text and both callbacks.
            if (_termsPopupBackeyPopup == null)
                return;

            _termsPopupBackeyPopup.OpenPopup(false);
            _termsPopupBackeyPopup.SetPopup(title, message);
            _termsPopupBackeyPopup.SetConfirmationFunc(_confirmFunc);
			_termsPopupBackeyPopup.SetCancelFunc(_cancelFunc);
        }

		/// <summary>
		/// "종료" UI 오픈
		/// </summary>
        public static void OpenEndPopup(string title, string message, EventDelegate.Callback _confirmFunc)
        {
            // Unlike OpenTermsPopupBackeyPopup, no cancel callback is set here, so the popup's
            // cancel handler is left unchanged.
            if (_termsPopupBackeyPopup == null)
                return;

            _termsPopupBackeyPopup.OpenPopup(false);
            _termsPopupBackeyPopup.SetPopup(title, message);
            _termsPopupBackeyPopup.SetConfirmationFunc(_confirmFunc);
        }
	}
}
