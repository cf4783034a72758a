// Stands in for the UniWebView plug-in (UniWebView component, UniWebViewMessage) as GodlikeLoginUI and WebViewPopup use it:
// url, Load, Show, Hide, CleanCache, CleanCookie and the events OnLoadComplete / OnReceivedMessage. There is no browser:
// Load fetches the page with a plain HTTP GET (cookies kept, redirects followed) on a worker thread, and the component
// keeps its HTML (page) and hands the answer on in its Update: OnLoadComplete(success, error), and, where the page
// sends the view to a "uniwebview://path?key=value..." address (the way a page talks to the game), OnReceivedMessage
// with that message.
// A page that can't be fetched (no such host) ends in OnLoadComplete(false, error).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

public struct UniWebViewMessage
{
	public string path;
	public Dictionary<string, string> args;

	// "scheme://path?key=value&key=value"
	public UniWebViewMessage(string rawMessage)
	{
		args = new Dictionary<string, string>();

		int schemeEnd = rawMessage.IndexOf("://", StringComparison.Ordinal);
		string rest = (schemeEnd < 0) ? rawMessage : rawMessage.Substring(schemeEnd + 3);

		int queryStart = rest.IndexOf('?');
		path = Uri.UnescapeDataString((queryStart < 0) ? rest : rest.Substring(0, queryStart)).TrimEnd('/');
		if (queryStart < 0)
		{
			return;
		}
		foreach (string pair in rest.Substring(queryStart + 1).Split('&'))
		{
			if (pair.Length == 0)
			{
				continue;
			}
			int eq = pair.IndexOf('=');
			string key = Uri.UnescapeDataString((eq < 0) ? pair : pair.Substring(0, eq));
			string value = (eq < 0) ? string.Empty : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
			args[key] = value;
		}
	}
}

public class UniWebView : MonoBehaviour
{
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);

	private const string MESSAGE_SCHEME = "uniwebview";
	private const int MAX_REDIRECTS = 10;
	private static readonly TimeSpan TIMEOUT = TimeSpan.FromSeconds(10);

	// 쿠키는 앱 전체가 함께 쓴다
	private static CookieContainer _cookies = new CookieContainer();

	public event LoadCompleteDelegate OnLoadComplete;
	public event ReceivedMessageDelegate OnReceivedMessage;

	public string url;

	// the HTML of the page the last load fetched (the host shows it and sends its form)
	public string page;

	private readonly ConcurrentQueue<Action> _answers = new ConcurrentQueue<Action>();

	public void Load()
	{
		Load(url);
	}

	public void Load(string aUrl)
	{
		url = aUrl;
		CookieContainer cookies = _cookies;
		Task.Run(() => Fetch(aUrl, cookies));
	}

	// 그릴 브라우저 창이 없다: 보이기/숨기기는 페이지 읽기와 답에 영향이 없다
	public void Show()
	{
	}

	public void Hide()
	{
	}

	// 이 대역은 페이지를 캐시하지 않는다: 지울 것이 없다
	public void CleanCache()
	{
	}

	public void CleanCookie()
	{
		_cookies = new CookieContainer();
	}

	private void Update()
	{
		Action answer;
		while (_answers.TryDequeue(out answer))
		{
			answer();
		}
	}

	private async Task Fetch(string startUrl, CookieContainer cookies)
	{
		try
		{
			HttpClientHandler handler = new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = cookies, UseCookies = true };
			using (HttpClient client = new HttpClient(handler) { Timeout = TIMEOUT })
			{
				Uri current = new Uri(startUrl);
				for (int i = 0; i <= MAX_REDIRECTS; i++)
				{
					if (current.Scheme == MESSAGE_SCHEME)
					{
						UniWebViewMessage message = new UniWebViewMessage(current.OriginalString);
						_answers.Enqueue(() => SendMessageEvent(message));
						_answers.Enqueue(() => SendLoadComplete(true, null));
						return;
					}
					using (HttpResponseMessage response = await client.GetAsync(current))
					{
						int status = (int)response.StatusCode;
						if (status >= 300 && status < 400 && response.Headers.Location != null)
						{
							Uri location = response.Headers.Location;
							current = location.IsAbsoluteUri ? location : new Uri(current, location);
							continue;
						}
						bool success = response.IsSuccessStatusCode;
						string error = success ? null : status + " " + response.ReasonPhrase;
						string body = await response.Content.ReadAsStringAsync();
						_answers.Enqueue(() => { page = body; SendLoadComplete(success, error); });
						return;
					}
				}
				_answers.Enqueue(() => SendLoadComplete(false, "Too many redirects"));
			}
		}
		catch (Exception e)
		{
			string error = e.Message;
			_answers.Enqueue(() => SendLoadComplete(false, error));
		}
	}

	private void SendLoadComplete(bool success, string errorMessage)
	{
		if (OnLoadComplete != null)
		{
			OnLoadComplete(this, success, errorMessage);
		}
	}

	private void SendMessageEvent(UniWebViewMessage message)
	{
		if (OnReceivedMessage != null)
		{
			OnReceivedMessage(this, message);
		}
	}
}
