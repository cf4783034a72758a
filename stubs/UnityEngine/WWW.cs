// Stands in for the Unity engine: WWW (a real HTTP request on a background task, or a file:// read) and WWWForm.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> _fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			_fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty));
		}

		// application/x-www-form-urlencoded body
		internal byte[] data
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach (KeyValuePair<string, string> pair in _fields)
				{
					if (sb.Length > 0)
					{
						sb.Append('&');
					}
					sb.Append(WWW.EscapeURL(pair.Key)).Append('=').Append(WWW.EscapeURL(pair.Value));
				}
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}
	}

	public sealed class WWW : IDisposable
	{
		static readonly HttpClient s_client = new HttpClient();

		readonly string _url;
		readonly CancellationTokenSource _cancel = new CancellationTokenSource();
		volatile bool _isDone;
		byte[] _bytes = new byte[0];
		string _error;
		string _text;
		Texture2D _texture;

		public WWW(string url) : this(url, (byte[])null)
		{
		}

		public WWW(string url, WWWForm form) : this(url, form != null ? form.data : null)
		{
		}

		WWW(string url, byte[] postData)
		{
			_url = url;
			Task.Run(() => Fetch(postData));
		}

		async Task Fetch(byte[] postData)
		{
			try
			{
				if (_url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					_bytes = File.ReadAllBytes(new Uri(_url).LocalPath);
					return;
				}
				HttpResponseMessage response;
				if (postData != null)
				{
					ByteArrayContent content = new ByteArrayContent(postData);
					content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
					response = await s_client.PostAsync(_url, content, _cancel.Token).ConfigureAwait(false);
				}
				else
				{
					response = await s_client.GetAsync(_url, _cancel.Token).ConfigureAwait(false);
				}
				using (response)
				{
					_bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (!response.IsSuccessStatusCode)
					{
						_error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				_error = e.Message;
			}
			finally
			{
				_isDone = true;
			}
		}

		public bool isDone
		{
			get { return _isDone; }
		}

		public float progress
		{
			get { return _isDone ? 1f : 0f; }
		}

		// null when the request went well
		public string error
		{
			get { return _isDone ? _error : null; }
		}

		public byte[] bytes
		{
			get { return _isDone ? _bytes : new byte[0]; }
		}

		public string text
		{
			get
			{
				if (!_isDone)
				{
					return string.Empty;
				}
				if (_text == null)
				{
					_text = Encoding.UTF8.GetString(_bytes);
				}
				return _text;
			}
		}

		// images are art: a blank texture
		public Texture2D texture
		{
			get
			{
				if (_texture == null)
				{
					_texture = new Texture2D();
					_texture.name = _url;
				}
				return _texture;
			}
		}

		public void Dispose()
		{
			_cancel.Cancel();
		}

		public static string EscapeURL(string s)
		{
			return WebUtility.UrlEncode(s);
		}
	}
}
