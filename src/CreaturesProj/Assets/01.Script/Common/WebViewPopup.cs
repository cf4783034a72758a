using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 웹 페이지를 보이는 팝업 (씬의 "UI Root/WebViewPopup").
	/// 부품 1 은 제목 라벨, 99 는 닫기 버튼. 페이지는 같은 오브젝트의 UniWebView 가 읽는다.
	/// </summary>
	public class WebViewPopup : MonoBehaviour
	{
		enum Parts
		{
			Title = 1,
			Close = 99,
		}

		// 로그인 페이지가 게임에 알리는 주소 "uniwebview://setlogininfo?accountId=..&username=..&token=.."
		const string MESSAGE_SET_LOGIN_INFO = "setlogininfo";
		// 게임 종료 페이지의 답 "uniwebview://quit" (게임을 끝낸다), "uniwebview://cancel" (페이지를 닫는다)
		const string MESSAGE_QUIT = "quit";
		const string MESSAGE_CANCEL = "cancel";

		UniWebView _uniWebView;
		UILabel _title;
		UIButton _closeButton;

		bool _isInitialize = false;
		bool _isOpenWebView = false;
		WebViewType _webViewType = WebViewType.Normal;
		EventDelegate.Callback _closeFunc;

		public bool isOpenWebView
		{
			get { return _isOpenWebView; }
		}

		public UniWebView uniWebView
		{
			get
			{
				Initialize();
				return _uniWebView;
			}
		}

		void Initialize()
		{
			if (_isInitialize)
			{
				return;
			}
			_isInitialize = true;

			Dictionary<int, GameObject> parts = UI.GetUIChildList<GameObject>(gameObject);
			_title = UI.GetPart<UILabel>(parts, (int)Parts.Title);
			_closeButton = UI.GetPart<UIButton>(parts, (int)Parts.Close);
			if (null != _closeButton)
			{
				EventDelegate.Add(_closeButton.onClick, CloseWebView);
			}

			_uniWebView = GetComponent<UniWebView>();
			if (null == _uniWebView)
			{
				_uniWebView = gameObject.AddComponent<UniWebView>();
			}
			_uniWebView.OnReceivedMessage += OnReceivedMessage;
		}

		/// <summary>
		/// 페이지를 연다. 닫힐 때 closeFunc 를 부른다.
		/// </summary>
		public void OpenWebPage(string titleKey, string url, int width, int height, WebViewType type = WebViewType.Normal, EventDelegate.Callback closeFunc = null, int popupId = -1)
		{
			Initialize();

			_webViewType = type;
			_closeFunc = closeFunc;

			if (null != _title)
			{
				_title.text = Localization.Get(titleKey);
			}

			gameObject.SetActive(true);
			_isOpenWebView = true;

			_uniWebView.Load(url);
			_uniWebView.Show();
		}

		/// <summary>
		/// 약관 페이지를 연다.
		/// </summary>
		public void OpenTermsPage(string titleKey, EventDelegate.Callback closeFunc, string url)
		{
			OpenWebPage(titleKey, url, 480, 800, WebViewType.Normal, closeFunc);
		}

		public void CloseWebView()
		{
			Initialize();

			_uniWebView.Hide();
			_isOpenWebView = false;
			gameObject.SetActive(false);

			EventDelegate.Callback closeFunc = _closeFunc;
			_closeFunc = null;
			if (null != closeFunc)
			{
				closeFunc();
			}
		}

		// 페이지가 보낸 알림
		void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
		{
			if (_webViewType == WebViewType.GodlikePopup && message.path == MESSAGE_SET_LOGIN_INFO && null != GodlikeLoginUI.Instance)
			{
				string accountId;
				string username;
				string token;
				message.args.TryGetValue("accountId", out accountId);
				message.args.TryGetValue("username", out username);
				message.args.TryGetValue("token", out token);

				GodlikeLoginUI.Instance.SetLoginInfo(UI.ToInt(accountId ?? string.Empty), username, token);
				CloseWebView();
			}
			else if (_webViewType == WebViewType.ClosePopup && message.path == MESSAGE_QUIT)
			{
				Application.Quit();
			}
			else if (_webViewType == WebViewType.ClosePopup && message.path == MESSAGE_CANCEL)
			{
				CloseWebView();
			}
		}
	}
}
