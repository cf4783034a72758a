using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Creatures
{
    /// <summary>
    /// 패치 번들 받기와 캐시. 번들은 persistentDataPath/AssetBundles 에 "이름_버전" 파일로 둔다.
    /// PatchDownloadController 가 패치 정보(PatchInfoFile)를 받은 뒤 쓴다.
    /// </summary>
    public class AssetBundleManager : GSingleton<AssetBundleManager>
    {
        public delegate void DownloadProgressFunc(float progress, bool isComplete);

        public static DownloadProgressFunc _downloadProgressFunc;
        public static int _cashingCount = 0;		// 캐시에서 읽은 번들 수

        static long _cacheSize = 0;

        private PatchInfoFile _patchInfoFile;
        private bool _isWWWError = false;
        private Dictionary<string, string> _assetNameDic = new Dictionary<string, string>();	// 에셋 이름 -> 번들 이름

        public PatchInfoFile patchInfoFile
        {
            get { return _patchInfoFile; }
        }

        public bool isWWWError
        {
            get { return _isWWWError; }
            set { _isWWWError = value; }
        }

        public void Initialize()
        {
            _patchInfoFile = GSingleton<PatchInfoFile>.instance;
            _patchInfoFile.Initialize();
            _isWWWError = false;
        }

        /// <summary>
        /// 받을 번들 목록: 이 언어(또는 언어 없는) 번들 중 그 버전이 캐시에 없는 것
        /// </summary>
        public static List<PatchInfo> CheckVersionCach(Language language)
        {
            List<PatchInfo> downloadList = new List<PatchInfo>();

            foreach (KeyValuePair<string, PatchInfo> pair in instance._patchInfoFile.assetBundleInfos)
            {
                PatchInfo patchInfo = pair.Value;
                if (patchInfo._language != Language.None && patchInfo._language != language)
                    continue;

                if (IsCached(patchInfo._url, patchInfo._version) == false)
                    downloadList.Add(patchInfo);
            }

            return downloadList;
        }

        public static IEnumerator DownloadAssetBundle(string bundleName, string url, int version)
        {
            using (WWW www = new WWW(url))
            {
                while (www.isDone == false)
                {
                    if (_downloadProgressFunc != null)
                        _downloadProgressFunc(www.progress, false);

                    yield return null;
                }

                if (string.IsNullOrEmpty(www.error) == false)
                {
                    Debug.LogError("AssetBundleManager.cs> download error : " + bundleName + " " + www.error);
                    instance._isWWWError = true;
                    yield break;
                }

                string path = GetCachePath(url, version);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, www.bytes);
            }

            if (_downloadProgressFunc != null)
                _downloadProgressFunc(1f, true);
        }

        /// <summary>
        /// 캐시에 없으면 받아 두고, 캐시의 번들을 센다 (실패는 isWWWError 로 알린다)
        /// </summary>
        public static IEnumerator LoadFromCacheOrDownload(string bundleName, string url, int version)
        {
            if (IsCached(url, version) == false)
            {
                IEnumerator download = DownloadAssetBundle(bundleName, url, version);
                while (download.MoveNext())
                    yield return download.Current;
            }

            _cashingCount++;
        }

        public static bool IsCached(string url, int version)
        {
            return File.Exists(GetCachePath(url, version));
        }

        /// <summary>
        /// 읽은 번들들의 에셋 이름 목록
        /// </summary>
        public void BuildAssetNameList(List<PatchInfo> assetBundleList)
        {
            _assetNameDic.Clear();

            for (int i = 0; i < assetBundleList.Count; i++)
            {
                foreach (string assetName in assetBundleList[i]._assetNames)
                {
                    if (_assetNameDic.ContainsKey(assetName) == false)
                        _assetNameDic.Add(assetName, assetBundleList[i]._bundleName);
                }
            }
        }

        public static long GetAvailableDiskSpace()
        {
            DriveInfo drive = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(Application.persistentDataPath)));
            return drive.AvailableFreeSpace;
        }

        public static void SetCachSize(long cacheSize)
        {
            _cacheSize = cacheSize;
        }

        static string GetCachePath(string url, int version)
        {
            string fileName = url.Substring(url.LastIndexOf('/') + 1);
            return Path.Combine(Path.Combine(Application.persistentDataPath, "AssetBundles"), fileName + "_" + version);
        }
    }
}
