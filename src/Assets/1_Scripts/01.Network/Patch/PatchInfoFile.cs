/*
 * Works out the CDN and local paths for the patch files, downloads the connect-info and patch-info
 * files, and picks which asset bundles need downloading. The shared fields set the call order:
 * Initialize, then the two Update...CDNPath methods, then BuildCurentPatchInfo on the file already
 * on disk, then DownloadPatchInfoFile. After the completion callback come BuildNewPatchInfo,
 * ParsingPatchInfo, BuildOBBPatchInfo when OBB is used, and BuildDownloadList. Downloads run
 * asynchronously through WebClient, and progress, a status message and a failure flag are left in
 * fields for callers to poll. Bundles are compared by name and version after language filtering.
 */
#define ENABLE_LOG
using System.Net;
using System.Text;
using System.Net.Security;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using UnityEngine;
using System.ComponentModel;

namespace Creatures
{
    public class PatchInfoFile : GSingleton<PatchInfoFile>
    {
        //-----------------member
        private string _appVersion = string.Empty;
        private string _appVersionOld = string.Empty;

        /// <summary>
        /// Patch number from the '#patch version' line. ParsingPatchInfo overwrites it through the
        /// parser's ref argument, and it keeps its old value when the file has no such line.
        /// </summary>
        private int _patchVersion = 0;

        public PatchDownloadFunc _patchDownloadFunc;
        /// <summary>
        /// Invoked by OnCompletedDownload only when a download finishes without error; it is the
        /// hook callers use to start the next step.
        /// </summary>
        public DownloadFileCallback _downloadFileCallback;

        /// <summary>
        /// Root for the connect-info file. UpdateConnectInfoCDNPath replaces it according to the
        /// service nation, or with CreaturesConfig._cdnURL when that is set.
        /// </summary>
        private string _connectionInfoURL = "http://cdn.studio.example/creatures/";
        /// <summary>
        /// Root for the patch-info file and every bundle URL. UpdatePatchInfoCDNPath replaces it.
        /// </summary>
        private string _baseURL = "http://cdn.studio.example/creatures/";
        private readonly string _patchFolderName = "patchfile/";
        private readonly string _connectinfoFolderName = "connectinfo/";
        private readonly string _patchInfoBaseName = "patchinfo.info";
        /// <summary>
        /// Platform segment used both in the local patch-info file name and in the CDN folder
        /// paths.
        /// </summary>
        private readonly string _buildTargetName = "android";

        private string _username = "anonymous";
        private string _password = string.Empty;

        /// <summary>
        /// Set by Initialize to "androidpatchinfo.info". UpdatePatchInfoCDNPath appends it to the
        /// remote URL, so Initialize must run first or that URL ends at the folder.
        /// </summary>
        private string _patchInfoFileName = string.Empty;
        private string _patchInfoFileLocalPath = string.Empty;//persistace path+android. filename

        /// <summary>
        /// Passed to the parser as the base from which each PatchInfo builds its own bundle URL.
        /// </summary>
        private string _bundleTargetURL = string.Empty;//patchfile/android/1001 url
        private string _patchInfoFileURL = string.Empty;

        /// <summary>
        /// Filled by Initialize. UpdateConnectInfoCDNPath builds the local connect-info path from
        /// it, so Initialize must come first.
        /// </summary>
        private string _persistentDataPath = string.Empty;
        private string _connectInfoRemoteURL = string.Empty;//connectinfo.info path
        private string _connectInfoLocalPath = string.Empty;//connectinfo.info path

        private PatchInfoFileParser _parser = null;

        //주의..! assetBundleName 이다
        private Dictionary<string, PatchInfo> _assetBundleInfos = new Dictionary<string, PatchInfo>();

        //asset이름으로 assetBundleName을 찾기 위함..! key:asset이름, value:assetBundleName
        private Dictionary<string, string> _nameInfos = new Dictionary<string, string>();

        /// <summary>
        /// Name and version pair used only for version comparison. When a bundle is chosen, its
        /// full PatchInfo is looked up again in _assetBundleInfos.
        /// </summary>
        public struct CompareBundleData
        {
            public string _name;
            public int _version;
        }

        public delegate void DownloadFileCallback();
        public delegate void PatchDownloadFunc(List<PatchInfo> downloadList);

        /// <summary>
        /// Current table: bundles from the patch-info file on disk before the new one replaces it.
        /// New table: bundles from the downloaded file. OBB table: bundles from the packaged
        /// obbpatchinfo resource. All three are keyed by bundle name.
        /// </summary>
        private Dictionary<string, CompareBundleData> _curCompareDataList = new Dictionary<string, CompareBundleData>();
        private Dictionary<string, CompareBundleData> _newCompareDataList = new Dictionary<string, CompareBundleData>();
        private Dictionary<string, CompareBundleData> _obbCompareDataList = new Dictionary<string, CompareBundleData>();

        /// <summary>
        /// Percentage from 0 to 100, written by OnDownloadProgressChanged.
        /// </summary>
        private float _downloadProgress;
        private string _currentDownloadingFile = string.Empty;
        private string _downloadStateMessage = string.Empty;
        /// <summary>
        /// Set to true on a download error. Nothing in this class clears it, so callers reset it
        /// through the isFailDownloadFile setter before retrying.
        /// </summary>
        private bool _isFailDownloadFile = false;


        //-----------------propertys
        public string appVersion { get { return _appVersion; } set { _appVersion = value; } }
        public string appVersionOld { get { return _appVersionOld; } set { _appVersionOld = value; } }
        public int patchVersion { get { return _patchVersion; } set { _patchVersion = value; } }
        public string userName { get { return _username; } set { _username = value; } }
        public string password { get { return _password; } set { _password = value; } }
        public string baseURL { get { return _baseURL; } }
        public string patchInfoBaseName { get { return _patchInfoBaseName; } }
        public string patchInfoFileLocalPath { get { return _patchInfoFileLocalPath; } set { _patchInfoFileLocalPath = value; } }
        public string assetBundleInfoDataURL { get { return _patchInfoFileURL; } }
        public string downloadStateMessage { get { return _downloadStateMessage; } }
        public Dictionary<string, PatchInfo> assetBundleInfos { get { return _assetBundleInfos; } }
        public Dictionary<string, string> nameInfos { get { return _nameInfos; } }
        public float downloadProgress { get { return _downloadProgress; } set { _downloadProgress = value; } }
        public string currentDownloadingFile { get { return _currentDownloadingFile; } set { _currentDownloadingFile = value; } }
        public bool isFailDownloadFile { get { return _isFailDownloadFile; } set { _isFailDownloadFile = value; } }
        public string connectInfoLocalPath { get { return _connectInfoLocalPath; } set { _connectInfoLocalPath = value; } }


        //-----------------functions
        public void Initialize()
        {
            // Build target plus base name gives "android" + "patchinfo.info" =
            // "androidpatchinfo.info".
            StringBuilder builder = new StringBuilder();
            builder.Append(_buildTargetName);
            builder.Append(_patchInfoBaseName);
            _patchInfoFileName = builder.ToString();

            // Resetting Length reuses the builder, which gives
            // "<persistentDataPath>/androidpatchinfo.info".
            builder.Length = 0;
            builder.Append(Application.persistentDataPath);
            builder.Append("/");
            builder.Append(_patchInfoFileName);
            _patchInfoFileLocalPath = builder.ToString();

            _username = "anonymous";
            _password = string.Empty;

            _persistentDataPath = Application.persistentDataPath;

            // The parser is created only once, so calling Initialize again keeps the existing
            // instance.
            if (_parser == null)
                _parser = new PatchInfoFileParser();
        }

        /// <summary>
        /// Runs on the garbage collector's finalizer thread. It disposes every parsed PatchInfo and
        /// empties both lookup tables.
        /// </summary>
        ~PatchInfoFile()
        {
            foreach (KeyValuePair<string, PatchInfo> info in _assetBundleInfos)
                info.Value.Dispose();

            _assetBundleInfos.Clear();
            _nameInfos.Clear();
        }

        public void UpdateConnectInfoCDNPath(ServiceNations servicenation)
        {
            // MARKETING shares the KOR root and PG shares the TWN root. Any nation not listed
            // falls to the default root.
            switch (servicenation)
            {
                case ServiceNations.MARKETING:
                case ServiceNations.KOR:
                    {
                        _connectionInfoURL = "http://cdn.studio.example/creaturesKor/";
                    }
                    break;
                case ServiceNations.Global:
                    {
                        _connectionInfoURL = "http://cdn.studio.example/creaturesGlobal/";
                    }
                    break;
                case ServiceNations.MJ:
                    {
                        _connectionInfoURL = "http://dzcdn.partner-cn.example/creaturesnew/";
                    }
                    break;
                case ServiceNations.PG:
                case ServiceNations.TWN:
                    {
                        _connectionInfoURL = "http://creaturesdl.partner-tw.example/";
                    }
                    break;
                case ServiceNations.GODLIKE:
                    {
                        _connectionInfoURL = "https://storage.googleapis.com/creatures-cdn/godlike_patch/";
                    }
                    break;
                default:
                    {
                        _connectionInfoURL = "http://cdn.studio.example/creatures/";
                    }
                    break;
            }

            // A non-empty configured CDN URL overrides whatever the switch picked.
            if (!string.IsNullOrEmpty(CreaturesConfig._cdnURL))
                _connectionInfoURL = CreaturesConfig._cdnURL;

            // For app version "1.0.3" this yields
            // "<root>connectinfo/android/1.0.3/connectinfo.info", so each app version reads its
            // own connect-info file.
            StringBuilder builder = new StringBuilder();
            builder.Append(_connectionInfoURL);
            builder.Append(_connectinfoFolderName);
            builder.Append(_buildTargetName);
            builder.Append("/");
            builder.Append(CreaturesConfig._appVersion);
            builder.Append("/");
            builder.Append("connectinfo.info");
            _connectInfoRemoteURL = builder.ToString();

            // The local copy always has the same name, so each download overwrites the previous
            // one.
            builder.Length = 0;
            builder.Append(_persistentDataPath);
            builder.Append("/");
            builder.Append("connectinfo.info");
            _connectInfoLocalPath = builder.ToString();
        }

        public void UpdatePatchInfoCDNPath(ServiceNations servicenation, ConnectTarget connecttarget)
        {
            // The root is chosen by CreaturesConfig.serviceNation. For KOR, MARKETING and Global
            // it also depends on connecttarget, and a target other than develop, qc or live leaves
            // _baseURL unchanged.
            switch (CreaturesConfig.serviceNation)
            {
                case ServiceNations.MARKETING:
                case ServiceNations.KOR:
                    {
                        switch (connecttarget)
                        {
                            case ConnectTarget.develop:
                            case ConnectTarget.qc:
                                { _baseURL = "https://creatures-qc-cdn.qa.example//creaturesDev/"; }
                                break;
                            case ConnectTarget.live:
                                { _baseURL = "http://cdn.studio.example/creaturesKor/"; }
                                break;
                        }
                    }
                    break;
                case ServiceNations.Global:
                    {
                        switch (connecttarget)
                        {
                            case ConnectTarget.develop:
                            case ConnectTarget.qc:
                                { _baseURL = "https://creatures-qc-cdn.qa.example/creaturesGlobal/"; }
                                break;
                            case ConnectTarget.live:
                                { _baseURL = "http://cdn.studio.example/creaturesGlobal/"; }
                                break;
                        }
                    }
                    break;
                case ServiceNations.MJ:
                    {
                        _baseURL = "http://dzcdn.partner-cn.example/creaturesnew/";
                    }
                    break;
                case ServiceNations.PG:
                case ServiceNations.TWN:
                    {
                        _baseURL = "http://creaturesdl.partner-tw.example/";
                    }
                    break;
                case ServiceNations.GODLIKE:
                    {
                        _baseURL = "https://storage.googleapis.com/creatures-cdn/godlike_patch/";
                    }
                    break;
                default:
                    {
                        _baseURL = "http://cdn.studio.example/creatures/";
                    }
                    break;
            }
            if (!string.IsNullOrEmpty(CreaturesConfig._cdnURL))
                _baseURL = CreaturesConfig._cdnURL;

            // For target live this gives "<root>patchfile/android/live/", the folder every bundle
            // URL is built from.
            StringBuilder builder = new StringBuilder();
            builder.Append(_baseURL);
            builder.Append(_patchFolderName);
            builder.Append(_buildTargetName);
            builder.Append("/");
            builder.Append(connecttarget.ToString());
            builder.Append("/");
            _bundleTargetURL = builder.ToString();
            
            // The builder is not reset, so the patch-info URL is the bundle folder plus
            // "androidpatchinfo.info".
            builder.Append(_patchInfoFileName);
            _patchInfoFileURL = builder.ToString();
        }

        /// <summary>
        /// Returns null when the bundle is not in the parsed table.
        /// </summary>
        public PatchInfo FindAssetBundleInfo(string assetBundleName)
        {
            if (!_assetBundleInfos.ContainsKey(assetBundleName))
                return null;

            return _assetBundleInfos[assetBundleName];
        }

        /// <summary>
        /// Returns an empty string for an unknown asset, so callers test with string.IsNullOrEmpty
        /// rather than null.
        /// </summary>
        public string FindBundleNameByAssetName(string assetName)
        {
            if (!_nameInfos.ContainsKey(assetName))
                return string.Empty;

            string bundleName = string.Empty;
            _nameInfos.TryGetValue(assetName, out bundleName);

            return bundleName;
        }

        /// <summary>
        /// The URL was set by PatchInfo.MakeBundleUrl during parsing. An unknown bundle gives an
        /// empty string.
        /// </summary>
        public string GetAssetBundleUrl(string assetBundleName)
        {
            if (!_assetBundleInfos.ContainsKey(assetBundleName))
                return string.Empty;

            return _assetBundleInfos[assetBundleName]._url;
        }

        /// <summary>
        /// Reads the same local path that DownloadPatchInfoFile deletes and refills, so it must run
        /// before that download to capture the old versions. With no file on disk the table stays
        /// empty, and BuildDownloadList then treats every new bundle as missing.
        /// </summary>
        public void BuildCurentPatchInfo()
        {
            Util.LOG.DebugUI("PatchInfoFile.cs > BuildCurentPatchInfo() = " + _patchInfoFileLocalPath);

            _curCompareDataList.Clear();
            if (!File.Exists(_patchInfoFileLocalPath))
                return;

            using (StreamReader sr = File.OpenText(_patchInfoFileLocalPath))
            {
                string line;
                string bundleName = string.Empty;
                int bundleVersion = 0;
                Language bundleLanguage = Language.None;

                // Name, version and language carry over from line to line. Each '#bundle end'
                // records whatever values were read before it.
                while ((line = sr.ReadLine()) != null)
                {
                    LineType type = PatchInfoFileParser.ParseLineType(line);
                    switch (type)
                    {
                        case LineType.BundleName:
                            bundleName = PatchInfoFileParser.ReadBundleName(line);
                            break;
                        case LineType.BundleVersion:
                            bundleVersion = PatchInfoFileParser.ReadBundleVersion(line);
                            break;
                        case LineType.BundleLanguage:
                            bundleLanguage = PatchInfoFileParser.ReadBundleLanguage(line);
                            break;
                        case LineType.BundleEnd:
                            {
                                // A bundle with no language is always kept. For example, with
                                // previousLanguage Korean, a Korean bundle is kept and an English
                                // one skipped. When previousLanguage is None,
                                // CreaturesConfig._language decides instead.
                                if (bundleLanguage != Language.None)
                                {
                                    if (GSingleton<StorageGameOption>.instance.previousLanguage != Language.None)
                                    {
                                        // This break leaves the switch, so the bundle is not
                                        // recorded.
                                        if (bundleLanguage != GSingleton<StorageGameOption>.instance.previousLanguage)
                                            break;
                                    }
                                    else
                                    {
                                        if (bundleLanguage != CreaturesConfig._language)
                                            break;
                                    }
                                }

                                CompareBundleData compareData = new CompareBundleData();
                                compareData._name = bundleName;
                                compareData._version = bundleVersion;

                                // Dictionary.Add throws ArgumentException if the same bundle name
                                // ends two blocks.
                                _curCompareDataList.Add(bundleName, compareData);

                                Debug.Log("PatchInfoFile.cs > BuildCurentPatchInfo() : " + bundleName);
                            }
                            break;
                    }
                }
                sr.Close();
            }
        }

        /// <summary>
        /// Unlike the current-table builder, this has no existence check, so File.OpenText throws
        /// FileNotFoundException if the download left no file. Language bundles are kept only when
        /// they match CreaturesConfig._language.
        /// </summary>
        public void BuildNewPatchInfo()
        {
            Util.LOG.DebugUI("PatchInfoFile.cs > BuildNewPatchInfo()" + _patchInfoFileLocalPath);

            _newCompareDataList.Clear();

            using (StreamReader sr = File.OpenText(_patchInfoFileLocalPath))
            {
                string line;
                string bundleName = string.Empty;
                int bundleVersion = 0;
                Language bundleLanguage = Language.None;

                while ((line = sr.ReadLine()) != null)
                {
                    LineType type = PatchInfoFileParser.ParseLineType(line);
                    switch (type)
                    {
                        case LineType.BundleName:
                            bundleName = PatchInfoFileParser.ReadBundleName(line);
                            break;
                        case LineType.BundleVersion:
                            bundleVersion = PatchInfoFileParser.ReadBundleVersion(line);
                            break;
                        case LineType.BundleLanguage:
                            bundleLanguage = PatchInfoFileParser.ReadBundleLanguage(line);
                            break;
                        case LineType.BundleEnd:
                            {
                                if (bundleLanguage != Language.None && bundleLanguage != CreaturesConfig._language)
                                    break;

                                CompareBundleData compareData = new CompareBundleData();
                                compareData._name = bundleName;
                                compareData._version = bundleVersion;

                                _newCompareDataList.Add(bundleName, compareData);

                                Debug.Log("PatchInfoFile.cs > BuildNewPatchInfo() :" + bundleName);
                            }
                            break;
                    }
                }
                sr.Close();
            }
        }

        public void BuildOBBPatchInfo()
        {
            // When the local patch-info file is missing, it returns before the clear, leaving any
            // earlier OBB table in place.
            if (!File.Exists(_patchInfoFileLocalPath))
                return;

            string line = string.Empty;
            string bundleName = string.Empty;
            int bundleVersion = 0;
            Language bundleLanguage = Language.None;
            _obbCompareDataList.Clear();

            // The list comes from a packaged resource, not from disk. If it cannot be loaded the
            // method returns with the table already cleared, so no bundle is skipped for OBB.
            TextAsset patchInfoAsset = ResourceLoader.LoadResource("SystemPrefab/obbpatchinfo.txt", typeof(TextAsset)) as TextAsset;

            if (patchInfoAsset == null)
            {
                Util.LOG.DebugError("PatchInfoFile.cs > BuildOBBPatchInfo() : Failed load text asset");
                return;
            }

            StringReader reader = new StringReader(patchInfoAsset.text);

            while ((line = reader.ReadLine()) != null)
            {
                LineType lineType = PatchInfoFileParser.ParseLineType(line);
                switch (lineType)
                {
                    case LineType.BundleName:
                        bundleName = PatchInfoFileParser.ReadBundleName(line);
                        break;
                    case LineType.BundleVersion:
                        bundleVersion = PatchInfoFileParser.ReadBundleVersion(line);
                        break;
                    case LineType.BundleLanguage:
                        bundleLanguage = PatchInfoFileParser.ReadBundleLanguage(line);
                        break;
                    case LineType.BundleEnd:
                        {
                            if (bundleLanguage != Language.None && bundleLanguage != CreaturesConfig._language)
                                break;
                            CompareBundleData compareData = new CompareBundleData();
                            compareData._name = bundleName;
                            compareData._version = bundleVersion;

                            _obbCompareDataList.Add(bundleName, compareData);

                            Debug.Log("PatchInfoFile.cs > BuildCurentPatchInfo() : " + bundleName);
                        }
                        break;
                }
            }

            reader.Close();
        }

        /// <summary>
        /// Needs all three tables and _assetBundleInfos filled first, since the returned items are
        /// the PatchInfo objects parsed by ParsingPatchInfo. The list follows the new table's
        /// enumeration order.
        /// </summary>
        public List<PatchInfo> BuildDownloadList()
        {
            Debug.Log("########## BuildDownloadList()");
            List<PatchInfo> downloadList = new List<PatchInfo>();

            var enumerator = _newCompareDataList.GetEnumerator();
            while (enumerator.MoveNext())
            {
                KeyValuePair<string, CompareBundleData> new_cd = enumerator.Current;
                // With OBB on, a bundle whose OBB copy is at least as new is skipped. For example,
                // new v5 with OBB v5 is skipped, while new v5 with OBB v3 goes on to the next
                // check.
                if (CreaturesConfig._isUsingOBB)
                {
                    if (_obbCompareDataList.ContainsKey(new_cd.Key))
                    {
                        if (new_cd.Value._version <= _obbCompareDataList[new_cd.Key]._version)
                            continue;
                    }
                }

                // A bundle already on disk is listed only when its version went up: new v5 over
                // current v4 is added, and v5 over v5 is not. A bundle absent from the current
                // table is always listed.
                if (_curCompareDataList.ContainsKey(new_cd.Key))
                {
                    if (new_cd.Value._version > _curCompareDataList[new_cd.Key]._version)
                    {
                        PatchInfo patchInfo = null;
                        // A name that passed the checks but was not parsed into _assetBundleInfos
                        // is only logged and left out of the list.
                        if (_assetBundleInfos.TryGetValue(new_cd.Key, out patchInfo))
                        {
                            downloadList.Add(patchInfo);
                        }
                        else
                        {
                            Debug.Log("Build download file list error : can't find " + new_cd.Key);
                        }
                    }
                }
                else
                {
                    PatchInfo patchInfo = null;
                    if (_assetBundleInfos.TryGetValue(new_cd.Key, out patchInfo))
                    {
                        downloadList.Add(patchInfo);
                    }
                    else
                    {
                        Debug.Log("Build download file list error : can't find " + new_cd.Key);
                    }
                }
            }

            return downloadList;
        }
        
        /// <summary>
        /// Parses the local patch-info file into _assetBundleInfos and rebuilds the asset-name
        /// index. It returns twice the summed '#bundle size' values: sizes 100 and 300 give 800. A
        /// missing file gives 0 and leaves both tables untouched.
        /// </summary>
        public long ParsingPatchInfo()
        {
            Debug.Log("PatchInfoFile.cs > ParsingAssetBundleInfo()");

            if (_parser == null)
                _parser = new PatchInfoFileParser();

            long totalsize = PatchInfoFileParser.ParseAssetBundleInfo(_patchInfoFileLocalPath, _bundleTargetURL, ref _patchVersion, _assetBundleInfos);
            totalsize = totalsize * 2;
            BuildNameInfo();

            return totalsize;
        }

        /// <summary>
        /// Asset names are unique keys, so when two bundles list the same asset, the bundle reached
        /// first in enumeration keeps it.
        /// </summary>
        public void BuildNameInfo()
        {
            _nameInfos.Clear();

            foreach (KeyValuePair<string, PatchInfo> info in _assetBundleInfos)
            {
                foreach (string name in info.Value._assetNames)
                {
                    if (_nameInfos.ContainsKey(name))
                        continue;

                    _nameInfos.Add(name, info.Value._bundleName);
                }
            }
        }

        /// <summary>
        /// Resets the polled status fields before starting the connect-info download.
        /// </summary>
        public void DownloadConnectInfoFile()
        {
            _downloadStateMessage = "check patch";
            _currentDownloadingFile = _patchInfoBaseName;
            _downloadProgress = 0.0f;
            DownloadFileAsynchronous(_connectInfoRemoteURL, _connectInfoLocalPath);
        }

        public void DownloadPatchInfoFile()
        {
            // The previous local copy is removed before downloading, so BuildCurentPatchInfo must
            // already have read it. File.Delete does nothing when the file is absent.
            File.Delete(_patchInfoFileLocalPath);
            _downloadStateMessage = "check patch";
            _currentDownloadingFile = _patchInfoBaseName;
            _downloadProgress = 0.0f;
            DownloadFileAsynchronous(_patchInfoFileURL, _patchInfoFileLocalPath);
        }

        /// <summary>
        /// Accepts a certificate only when there are no SSL policy errors. Otherwise it logs the
        /// subject and the error flags and rejects the connection.
        /// </summary>
        bool ValidateRemoteCertificate(System.Object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors error)
        {
            if (error == SslPolicyErrors.None)
            {
                return true;
            }

            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("X509Certificate [{0}] Policy Error: '{1}'",
                cert.Subject,
                error.ToString());
            Util.LOG.DebugError(builder.ToString());
            return false;
        }

        public void DownloadFileAsynchronous(string url, string localPath)
        {
            // This assignment is process-wide, so it affects every HttpWebRequest-based connection
            // in the app, not just this client.
            ServicePointManager.ServerCertificateValidationCallback = ValidateRemoteCertificate;

            System.Uri uri = new System.Uri(url);
            // Each call uses a new WebClient, and its events update the shared status fields.
            WebClient client = new WebClient();
            client.DownloadFileCompleted += new AsyncCompletedEventHandler(OnCompletedDownload);
            client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(OnDownloadProgressChanged);
            // A WebProxy with no address makes requests connect directly instead of through the
            // system proxy.
            client.Proxy = new System.Net.WebProxy();
            // Only errors thrown while starting the download are caught here. Failures during the
            // transfer arrive in OnCompletedDownload through e.Error.
            try
            {
                Debug.Log("DownloadFileAsynchronous() : url = " + url);
                client.DownloadFileAsync(uri, localPath);
            }
            catch (WebException e)
            {
                Debug.Log("DownloadFileAsynchronous() : Error = " + e.Message);
                _downloadStateMessage = e.Message;
                isFailDownloadFile = true;
            }
        }

        void OnDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            float receivedBytes = e.BytesReceived;
            float totalBytes = e.TotalBytesToReceive;
            // Converts bytes to a percentage: 512 of 2048 gives 25. When the server sends no
            // length, TotalBytesToReceive is -1 and the value goes negative.
            _downloadProgress = (receivedBytes / totalBytes) * 100;
        }

        void OnCompletedDownload(object sender, AsyncCompletedEventArgs e)
        {
            // On error the message and failure flag are set and the callback is not fired, so
            // callers polling isFailDownloadFile see the failure.
            if (e.Error != null)
            {
                _downloadStateMessage = e.Error.Message;
                _isFailDownloadFile = true;
                return;
            }

            _downloadStateMessage = "download is complete";

            if (_downloadFileCallback != null)
                _downloadFileCallback();
        }
    }
}
