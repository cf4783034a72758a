/*
 * Sends GET or POST requests through Unity's WWW and waits for each in a coroutine. Successful
 * responses go, with the caller's id, to the single shared response delegate. Failed requests are
 * only logged and never reach the delegate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Creatures
{
	public class HTTPHandler : MonoSingleton<HTTPHandler>
	{
		public delegate void HttpRequestDelegate(int id, WWW www);
		public HttpRequestDelegate _responseDelegate;

		private int requestId;

		public void Get(int id, string url)
		{
			Debug.Log("Get url : " + url);
			WWW www = new WWW(url);
			StartCoroutine(WaitForRequest(id, www));
		}

		public void Post(int id, string url, IDictionary<string, string> data)
		{
			WWWForm form = new WWWForm();

			foreach (KeyValuePair<string, string> kv in data)
			{
				form.AddField(kv.Key, kv.Value);
			}

			WWW www = new WWW(url, form);
			StartCoroutine(WaitForRequest(id, www));
		}

		IEnumerator WaitForRequest(int id, WWW www)
		{
			yield return www;
			OnHttpRequest(id, www);
			// The response is disposed as soon as the delegate returns, so handlers must read it
			// during the callback.
			www.Dispose();
			yield return null;
		}

		void OnHttpRequest(int id, WWW www)
		{
			if (www.error != null)
			{
				Debug.LogWarning("Error " + www.error);
			}
			else
			{
				if (_responseDelegate != null)
				{
					_responseDelegate(id, www);
				}
			}
		}
	}
}
