using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Creatures
{
	/// <summary>
	/// 서버가 알려준 주소의 배너 이미지를 받아 UITexture 에 넣는다. 받은 이미지는 키로 기억해 두고 다시 쓴다.
	/// </summary>
	public class UrlDownloader : MonoSingleton<UrlDownloader>
	{
		Dictionary<string, Texture2D> _textureCache = new Dictionary<string, Texture2D>();

		public void LoadTextureByUrl(string key, string url, UITexture target)
		{
			if (string.IsNullOrEmpty(url) || null == target)
			{
				return;
			}

			string cacheKey = key + "|" + url;
			Texture2D texture;
			if (_textureCache.TryGetValue(cacheKey, out texture))
			{
				target.mainTexture = texture;
				return;
			}

			StartCoroutine(DownloadTexture(cacheKey, url, target));
		}

		IEnumerator DownloadTexture(string cacheKey, string url, UITexture target)
		{
			WWW www = new WWW(url);
			yield return www;

			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.LogWarning("UrlDownloader> " + url + " : " + www.error);
				yield break;
			}

			_textureCache[cacheKey] = www.texture;
			if (null != target)
			{
				target.mainTexture = www.texture;
			}
		}
	}
}
