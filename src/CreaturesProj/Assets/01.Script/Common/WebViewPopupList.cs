using System;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 여러 웹 페이지(공지, 광고, 판촉)를 차례로 보인다. 프리팹 "UI/WebViewPopupList".
	/// 부품 1 은 제목 라벨, 2 는 "오늘 하루 보지 않기" 버튼, 99 는 닫기(다음) 버튼.
	/// 하루 보지 않기로 한 주소는 PlayerPrefs 에 그날 하루 남는다.
	/// </summary>
	public class WebViewPopupList : MonoSingleton<WebViewPopupList>
	{
		enum Parts
		{
			Title = 1,
			OneDayClose = 2,
			Close = 99,
		}

		const string PREFS_ONE_DAY_DATE = "OneDayWebViewDate";
		const string PREFS_ONE_DAY_URLS = "OneDayWebViewUrls";

		static List<string> _oneDayUrlList = new List<string>();

		GameObject _view;
		UILabel _title;
		UniWebView _uniWebView;

		List<string> _urlList = new List<string>();
		int _pageIndex;
		string _titleKey;
		bool _isOpenWebView = false;
		EventDelegate.Callback _endFunc;

		public bool isOpenWebView
		{
			get { return _isOpenWebView; }
		}

		public void Awake()
		{
			_view = ResourceLoader.CreatePrefab("UI/", "WebViewPopupList.prefab", transform);

			// parent 연결
			if (null != FindObjectOfType<UIRoot>())
			{
				transform.parent = FindObjectOfType<UIRoot>().transform;
			}

			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.one;

			// 닫을 수 없는 화면은 쓰지 않는다 (목록은 바로 끝난다)
			Dictionary<int, GameObject> parts = UI.GetUIChildList<GameObject>(_view);
			UIButton closeButton = UI.GetPart<UIButton>(parts, (int)Parts.Close);
			if (null == closeButton)
			{
				_view = null;
				return;
			}
			EventDelegate.Add(closeButton.onClick, NextPage);

			_title = UI.GetPart<UILabel>(parts, (int)Parts.Title);
			UIButton oneDayButton = UI.GetPart<UIButton>(parts, (int)Parts.OneDayClose);
			if (null != oneDayButton)
			{
				EventDelegate.Add(oneDayButton.onClick, CloseOneDay);
			}

			_uniWebView = _view.GetComponent<UniWebView>();
			if (null == _uniWebView)
			{
				_uniWebView = _view.AddComponent<UniWebView>();
			}

			_view.SetActive(false);
		}

		/// <summary>
		/// 오늘 보지 않기로 한 주소를 읽는다. (다른 날이면 지운다)
		/// </summary>
		public static void LoadOneDayUrlList()
		{
			_oneDayUrlList.Clear();

			if (PlayerPrefs.GetString(PREFS_ONE_DAY_DATE) != Today())
			{
				PlayerPrefs.DeleteKey(PREFS_ONE_DAY_URLS);
				return;
			}

			string urls = PlayerPrefs.GetString(PREFS_ONE_DAY_URLS);
			foreach (string url in urls.Split('\n'))
			{
				if (!string.IsNullOrEmpty(url))
				{
					_oneDayUrlList.Add(url);
				}
			}
		}

		/// <summary>
		/// 오늘 보지 않기로 한 것을 빼고 차례로 보인다. 다 보면 endFunc.
		/// </summary>
		public void OpenOneDayWebViewList(string titleKey, List<string> urlList, EventDelegate.Callback endFunc)
		{
			List<string> showList = new List<string>();
			foreach (string url in urlList)
			{
				if (!_oneDayUrlList.Contains(url))
				{
					showList.Add(url);
				}
			}

			OpenList(titleKey, showList, endFunc);
		}

		public void OpenNormalWebViewList(string titleKey, List<string> urlList, EventDelegate.Callback endFunc = null, List<int> popupIdList = null)
		{
			OpenList(titleKey, new List<string>(urlList), endFunc);
		}

		public void CloseWebViewList()
		{
			_isOpenWebView = false;
			_urlList.Clear();

			if (null != _view)
			{
				_uniWebView.Hide();
				_view.SetActive(false);
			}

			EventDelegate.Callback endFunc = _endFunc;
			_endFunc = null;
			if (null != endFunc)
			{
				endFunc();
			}
		}

		void OpenList(string titleKey, List<string> urlList, EventDelegate.Callback endFunc)
		{
			_titleKey = titleKey;
			_urlList = urlList;
			_endFunc = endFunc;
			_pageIndex = 0;

			if (null == _view || _urlList.Count == 0)
			{
				CloseWebViewList();
				return;
			}

			_isOpenWebView = true;
			_view.SetActive(true);
			ShowPage();
		}

		void ShowPage()
		{
			if (null != _title)
			{
				_title.text = Localization.Get(_titleKey);
			}

			_uniWebView.Load(_urlList[_pageIndex]);
			_uniWebView.Show();
		}

		// 닫기: 다음 페이지, 없으면 끝
		void NextPage()
		{
			_pageIndex++;
			if (_pageIndex < _urlList.Count)
			{
				ShowPage();
			}
			else
			{
				CloseWebViewList();
			}
		}

		// 오늘 하루 보지 않기
		void CloseOneDay()
		{
			if (_pageIndex < _urlList.Count && !_oneDayUrlList.Contains(_urlList[_pageIndex]))
			{
				_oneDayUrlList.Add(_urlList[_pageIndex]);

				PlayerPrefs.SetString(PREFS_ONE_DAY_DATE, Today());
				PlayerPrefs.SetString(PREFS_ONE_DAY_URLS, string.Join("\n", _oneDayUrlList.ToArray()));
				PlayerPrefs.Save();
			}

			NextPage();
		}

		static string Today()
		{
			return DateTime.Now.ToString("yyyyMMdd");
		}
	}
}
