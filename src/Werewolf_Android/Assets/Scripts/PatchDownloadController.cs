using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

using static Util;

namespace Creatures
{
    public class PatchDownloadController : MonoBehaviour
    {
        bool _isOnstoreDebugPurchase;//true : debug, false : onstore

        public static bool _isEnablePatch = false;
        public static bool _isEnableTouchToStart = false;

        public enum PatchState
        {
            None,
            StartDownloadCIFile,
            DownloadingCIFile,
            StartDownloadPIFile,
            DownloadingPIFile,
            StartDownloadAssetBundles,
            ShowPatchInfoPopup,
            ShowGameClosePopup,
            DownloadingAssetBudnles,
            CompleteDownloadAssetBundles,
            CashingAssetBundles,
            PatchComplete,
            PatchError,
        }
        PatchState _patchState = PatchState.None;
        int _totalDownloadCount;
        int _downloadedCount;
        int _currentDownloadCount = -1;

        long _totalCachingSize = 1024 * 1024 * 1000;  // about 1000MB
        int _downloadArrayId = 0;

        GameObject _loginBox = null;
        Transform _titleImage = null;
        Transform _touch = null;
        Transform _androidBackKey = null;
        GameObject _gObjectAppVersion = null;
        UILabel _labelAppVersion = null;
        UILabel _labelConnectTarget = null;
        UIButton _touchToStart = null;

        SystemPopupPatch _patchPopup = null; 
        PatchErrorPopup _patchErrorPopup = null;
        private PatchInfoFile _patchInfoFile = null;
        private ulong _totalPatchInfoSize = 0;

        private List<PatchInfo> _downloadFileList = null;

        void Awake()
        {
            this.gameObject.SetActive(true);

            Transform parent = GameObject.Find("UI Root").transform;
            _loginBox = parent.FindChild("Popup_LoginBox").gameObject;
            _loginBox.SetActive(false);

            _titleImage = parent.FindChild("TitleImage");
            _titleImage.gameObject.SetActive(false);
            _touch = _titleImage.transform.FindChild("Touch");

            _touchToStart = parent.FindChild("TouchToStart").GetComponent<UIButton>();
            _touchToStart.gameObject.SetActive(false);

            switch (Application.platform)
            {
                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.OSXEditor:
                case RuntimePlatform.Android:
                    _androidBackKey = GameObject.Find("AndroidBackKey").transform;
                    _androidBackKey.gameObject.SetActive(false);
                    break;
            }

            _patchPopup = transform.FindChild("PatchPopup").GetComponent<SystemPopupPatch>();
            _patchErrorPopup = transform.FindChild("PatchErrorlPopup").GetComponent<PatchErrorPopup>();
            _patchErrorPopup.Initialize();


            _gObjectAppVersion = transform.FindChild("AppVersion").gameObject;
            _labelAppVersion = _gObjectAppVersion.transform.FindChild("label_AppVersion").GetComponent<UILabel>();
            _labelAppVersion.enabled = false;

            _labelConnectTarget = _gObjectAppVersion.transform.FindChild("label_ConnetTarget").GetComponent<UILabel>();
            _labelConnectTarget.enabled = false;
        }

        IEnumerator ProcessInstancePopupCoroutine()
        {
            if (CreaturesConfig.serviceNation != ServiceNations.KOR)
            {
                StartPatchDownloadControl();
                yield break;
            }

            System.DateTime now = System.DateTime.Now;
            StringBuilder sbDate = new StringBuilder();
            sbDate.Append(now.Year);
            sbDate.Append("-");
            sbDate.Append(now.Month);
            sbDate.Append("-");
            sbDate.Append(now.Day);

            StringBuilder sInstacne = new StringBuilder();
            sInstacne.AppendFormat(SystemTextLocalize.instance.GetText("PushAgreement"), "live", sbDate.ToString());

            InstancePopup.OpenAndSetPopup(sInstacne.ToString(), false, 1f);

            yield return new WaitForSeconds(1.5f);

            StartPatchDownloadControl();
        }

        // Use this for initialization
        void Start()
        {
            AssetBundleManager.instance.Initialize();
            _patchInfoFile = AssetBundleManager.instance.patchInfoFile;

            if (AccountInfo.instance.LoadUserAccount() == true)
            {
                StartPatchDownloadControl();
            }
            else
            {
                StartCoroutine(ProcessInstancePopupCoroutine());
            }
        }

        void StartPatchDownloadControl()
        {
            if (_gObjectAppVersion != null && _labelAppVersion != null)
            {
                StringBuilder sVersion = new StringBuilder("ver ");
                sVersion.Append(CreaturesConfig._appVersion);
                _gObjectAppVersion.SetActive(true);
                _labelAppVersion.text = sVersion.ToString();
                _labelAppVersion.enabled = true;
            }

            if (_isEnablePatch == true)
            {
                if (CreaturesConfig.MarketPlatform == MarketPlatform.PG)
                {
                    if (LoginBoxSDK.instance.IsLoginBoxInit == false)
                    {
                        StartPatch();
                    }
                    else
                    {
                        StartPatch();
                    }
                }
                else if (CreaturesConfig.MarketPlatform == MarketPlatform.MJ)
                {
                    if (LoginBoxSDK.instance.IsLoginBoxInit == false)
                    {
                        if (Application.isEditor == true)
                        {
                            StartPatch();
                        }
                        else
                        {
                            LoginBoxSDK.instance.LoginBoxInit();
                        }
                    }
                    else
                    {
                        StartPatch();
                    }
                }
                else
                {
                    StartPatch();
                }
            }
            else
            {
                ParsingConnectInfo();
                CompletePatchProcess();

                StorageUser.instance.InitUserData();
            }
        }

        public void StartPatch()
        {
            _patchPopup.OpenPopup(false);
            _patchPopup.SetDownloadingDesc(SystemTextLocalize.instance.GetText("Patch_CheckPatch"));
            _patchState = PatchState.StartDownloadCIFile;
        }

        // Update is called once per frame
        void Update()
        {
            if ((_patchState == PatchState.None) ||
            (_patchState == PatchState.PatchError) ||
            (_patchState == PatchState.PatchComplete))
            {
                return;
            }

            switch (_patchState)
            {
                case PatchState.StartDownloadCIFile :

                    _patchInfoFile.UpdateConnectInfoCDNPath(CreaturesConfig.serviceNation);
                    DownloadCIFile();
                    return;
                case PatchState.StartDownloadPIFile:
                    ParsingConnectInfo();
                    _patchInfoFile.UpdatePatchInfoCDNPath(CreaturesConfig.serviceNation, CreaturesConfig._connectTarget);
                    DownloadPIFile();
                    return;
                case PatchState.StartDownloadAssetBundles:
                    _patchInfoFile.ParsingPatchInfo();
                    if (CreaturesConfig._isUsingOBB == true)
                    {
                        _patchInfoFile.BuildOBBPatchInfo();
                    }
                    DownloadAssetBundleFile();
                    break;
                case PatchState.ShowPatchInfoPopup:
                    ShowPatchInfoPopup();
                    _patchState = PatchState.None;
                    break;
                case PatchState.ShowGameClosePopup:
                    _patchErrorPopup.OpenPatchErrorPopup(SystemTextLocalize.instance.GetText("Title_CloseGame"), SystemTextLocalize.instance.GetText("Cont_CloseGame"), true);
                    _patchErrorPopup.SetConfirmationFunc(Application.Quit);
                    _patchErrorPopup.SetCancelFunc(ShowPatchInfoPopupCallback);
                    _patchState = PatchState.None;
                    break;
                case PatchState.DownloadingAssetBudnles:
                    _patchPopup.SetDownloadingDesc(SystemTextLocalize.instance.GetText("Patch_Downloading"), _downloadArrayId + 1, _totalDownloadCount);
                    if (CreaturesConfig.serviceNation == ServiceNations.MJ)
                    {
                        _patchPopup.UpdateProgressByFileCount();
                    }
                    else
                    {
                        _patchPopup.SetProgress(_patchInfoFile.downloadProgress);
                    }
                    break;
                default:
                    break;
            }

            if (CheckErrorState() == true)
            {
                return;
            }
        }

        void DownloadCIFile()
        {
            _patchState = PatchState.DownloadingCIFile;
            _downloadArrayId = 0;
            _totalDownloadCount = 1;

            _patchInfoFile._downloadFileCallback = CompleteDownloadCIFile;
            _patchInfoFile.DownloadConnectInfoFile();
        }

        void CompleteDownloadCIFile()
        {
            _patchState = PatchState.StartDownloadPIFile;
        }

        void DownloadPIFile()
        {
            _patchState = PatchState.DownloadingPIFile;
            _downloadArrayId = 0;
            _totalDownloadCount = 1;

            _patchInfoFile._downloadFileCallback = CompelteDownloadPIFile;
            _patchInfoFile.DownloadPatchInfoFile();
        }

        void CompelteDownloadPIFile()
        {
            _patchState = PatchState.StartDownloadAssetBundles;
        }

        void DownloadAssetBundleFile()
        {
            _patchState = PatchState.DownloadingAssetBudnles;

            List<PatchInfo> downloadFileList = AssetBundleManager.CheckVersionCach(CreaturesConfig._language);
            if (downloadFileList != null && downloadFileList.Count > 0)
            {
                _totalPatchInfoSize = GetPatchInfoTotalSize(downloadFileList);
                _downloadFileList = downloadFileList;
                _patchState = PatchState.ShowPatchInfoPopup;
            }
            else
            {
                StartCoroutine(ProcessDownloadPatchFileCoroutine(downloadFileList));
            }
        }

        ulong GetPatchInfoTotalSize(List<PatchInfo> downloadFileList)
        {
            ulong totalPatchInfoSize = 0;
            foreach (PatchInfo patchInfo in downloadFileList)
            {
                totalPatchInfoSize += (ulong)patchInfo._size;
            }

            return totalPatchInfoSize;
        }

        void ShowPatchInfoPopup()
        {
            double patchInfoSizeMB = (double)_totalPatchInfoSize / 1024 / 1024;
            patchInfoSizeMB = System.Math.Truncate(patchInfoSizeMB * 100) / 100;

            _patchErrorPopup.OpenPatchErrorPopup(SystemTextLocalize.instance.GetText("Title_PatchInfo"), string.Format(SystemTextLocalize.instance.GetText("Cont_PatchInfo"), (patchInfoSizeMB.ToString() + "MB")), true);
            _patchErrorPopup.SetConfirmationFunc(PatchInfoPopupConfirmCallback);
            _patchErrorPopup.SetCancelFunc(PatchInfoPopupCancelCallback);

        }

        void PatchInfoPopupConfirmCallback()
        {
            _patchState = PatchState.DownloadingAssetBudnles;
            StartCoroutine(ProcessDownloadPatchFileCoroutine(_downloadFileList));
        }

        void PatchInfoPopupCancelCallback()
        {
            _patchState = PatchState.ShowGameClosePopup;
        }

        void ShowPatchInfoPopupCallback()
        {
            _patchState = PatchState.ShowPatchInfoPopup;
        }

        IEnumerator ProcessDownloadPatchFileCoroutine(List<PatchInfo> downloadFileList)
        {
            LOG.DebugUI("PatchDownloadController.cs > ProcessDownloadPatchFileCoroutine()");
            if (downloadFileList == null || downloadFileList.Count == 0)
            {
                _patchState = PatchState.CompleteDownloadAssetBundles;
                StartCoroutine(LoadFromCacheOrDownloadAll());
                yield break;
            }

            _downloadedCount = 0;
            _totalDownloadCount = downloadFileList.Count;
            _patchPopup.SetTotalCount(_totalDownloadCount);

            int curDownloadArrayId = -1;

            while (_patchState == PatchState.DownloadingAssetBudnles)
            {
                if (AssetBundleManager.instance.isWWWError == true)
                {
                    _patchState = PatchState.PatchError;
                    _patchErrorPopup.OpenPatchErrorPopup(SystemTextLocalize.instance.GetText("Title_PatchError"), SystemTextLocalize.instance.GetText("Cont_PatchFileError"), false);
                    _patchErrorPopup.SetConfirmationFunc(PatchErrorRestart);
                    yield break;
                }

                if (curDownloadArrayId != _downloadArrayId)
                {
                    curDownloadArrayId = _downloadArrayId;   //중복 다운로드 방지
                    _currentDownloadCount = _downloadedCount;

                    PatchInfo patchinfo = downloadFileList[_downloadArrayId];
                    AssetBundleManager._downloadProgressFunc = DownloadBundleProgressCallback;
                    StartCoroutine(AssetBundleManager.DownloadAssetBundle(patchinfo._bundleName, patchinfo._url, patchinfo._version));
                }

                yield return null;
            }

            // 받다가 오류로 멈췄으면 (Update 의 CheckErrorState 가 먼저 보았을 때) 캐시 단계로 가지 않는다
            if (_patchState == PatchState.PatchError)
                yield break;

            StartCoroutine(LoadFromCacheOrDownloadAll());
        }

        public void DownloadBundleProgressCallback(float progress, bool isComplete)
        {
            _patchInfoFile.downloadProgress = progress;

            if (isComplete == true)
            {
                if (_downloadArrayId == _totalDownloadCount - 1)
                {
                    _patchState = PatchState.CompleteDownloadAssetBundles;
                }
                else
                {
                    _downloadArrayId++;
                    _patchPopup.UpdateFileCount();
                }
            }
        }

        IEnumerator LoadFromCacheOrDownloadAll()
        {
            _patchState = PatchState.CashingAssetBundles;
            _patchPopup.SetDownloadingDesc(SystemTextLocalize.instance.GetText("Patch_CashingData"));
            AssetBundleManager._cashingCount = 0;

            List<PatchInfo> assetBundleList = new List<PatchInfo>();

            Dictionary<string, PatchInfo>.Enumerator enumerator = _patchInfoFile.assetBundleInfos.GetEnumerator();
            while (enumerator.MoveNext())
            {
                KeyValuePair<string, PatchInfo> pair = enumerator.Current;
                if (AssetBundleManager.IsCached(pair.Value._url, pair.Value._version) == false)
                {
                }
                else
                {
                    assetBundleList.Add(pair.Value);
                    StartCoroutine(AssetBundleManager.LoadFromCacheOrDownload(pair.Value._bundleName, pair.Value._url, pair.Value._version));
                    yield return new WaitForSeconds(Time.smoothDeltaTime);
                }
            }

            while (AssetBundleManager._cashingCount < assetBundleList.Count)
            {
                yield return new WaitForSeconds(1.0f);
            }

            AssetBundleManager.instance.BuildAssetNameList(assetBundleList);

            Dictionary<string, string[]> dict = Localization.dictionary;

            _patchPopup.ClosePopup();

            if (AssetBundleManager.GetAvailableDiskSpace() < _totalCachingSize)
            {
                _patchState = PatchState.PatchError;
                _patchErrorPopup.OpenPatchErrorPopup(SystemTextLocalize.instance.GetText("Title_PatchError"), "Not enough disk space.", false);
                _patchErrorPopup.SetConfirmationFunc(PatchErrorRestart);
                yield break;
            }
            
            AssetBundleManager.SetCachSize(_totalCachingSize);

            _patchState = PatchState.PatchComplete;
            CompletePatchProcess();

            StorageUser.instance.InitUserData();
        }

        void CompletePatchProcess()
        {
            LOG.DebugUI("PatchDownloadController.cs > PatchComplete()");
            switch (CreaturesConfig.MarketPlatform)
            {
                case MarketPlatform.ONE:
                    break;

                case MarketPlatform.IOS:
                    break;
                case MarketPlatform.MJ:
                    break;
            }

            FontManager.SetLanguage(CreaturesConfig._language);
            FontManager.ChangeLocalizationText(CreaturesConfig._language);
            FontManager.ChangeUIFont(CreaturesConfig._language);
            if (CreaturesConfig._isForceUpdate == false)
            {
                DialogTextLocalize.LoadDialogText(CreaturesConfig._language);
            }

            if (CreaturesConfig.serviceNation == ServiceNations.AUDIT)
            {
                if (PlayLimitedTimer.instance == null)
                {
                    ServiceModule.NativeLogError(" Err> PlayLimitedTimer is null");
                }
                else
                {
                    if (PlayLimitedTimer.instance.CheckOverTime() == true)
                    {
                        ServiceModule.NativeLog(" Log> PlayLimitedTimer.CheckOverTime");
                        return;
                    }
                }
            }

            if (Application.isEditor == true)
            {
                _loginBox.SetActive(true);
            }
            else
            {
                if (CreaturesConfig.MarketPlatform == MarketPlatform.PG ||
                     CreaturesConfig.MarketPlatform == MarketPlatform.MJ)
                {
                    _touchToStart.gameObject.SetActive(true);
                    EventDelegate.Add(_touchToStart.onClick, LoginBoxSDK.instance.Login);
                }
                else
                {
                    _loginBox.SetActive(true);
                }
            }
        }

        bool CheckErrorState()
        {
            if (_patchInfoFile.isFailDownloadFile == true)
            {
                _patchState = PatchState.PatchError;
                _patchInfoFile.isFailDownloadFile = false;

                if (CreaturesConfig.serviceNation == ServiceNations.KOR)
                {
                    StringBuilder errorMsg = new StringBuilder(SystemTextLocalize.instance.GetText("Cont_PatchInfoError"));
                    errorMsg.AppendFormat("\n{0}", _patchInfoFile.downloadStateMessage);
                    _patchErrorPopup.OpenPatchErrorPopup(SystemTextLocalize.instance.GetText("Title_PatchError"), errorMsg.ToString(), false);
                }
                else
                {
                    _patchErrorPopup.OpenPatchErrorPopup(SystemTextLocalize.instance.GetText("Title_PatchError"), SystemTextLocalize.instance.GetText("Cont_PatchInfoError"), false);
                }
                _patchErrorPopup.SetConfirmationFunc(PatchErrorRestart);
                return true;
            }

            if (AssetBundleManager.instance.isWWWError == true)
            {
                _patchState = PatchState.PatchError;
                AssetBundleManager.instance.isWWWError = false;
                _patchErrorPopup.OpenPatchErrorPopup(SystemTextLocalize.instance.GetText("Title_PatchError"), SystemTextLocalize.instance.GetText("Cont_PatchFileError"), false);
                _patchErrorPopup.SetConfirmationFunc(PatchErrorRestart);
                return true;
            }

            return false;
        }

        void PatchErrorRestart()
        {
            SceneChanger.ChangeSceneDirect(SceneList.Logo);
        }

        bool ParsingConnectInfo()
        {
            if (_isEnablePatch == true)
            {
                string[] connectInfo = File.ReadAllLines(_patchInfoFile.connectInfoLocalPath);
                if (connectInfo.Length == 0)
                {
                    return false;
                }

                if (connectInfo[0].Equals(ConnectTarget.live.ToString()))
                {
                    CreaturesConfig._connectTarget = ConnectTarget.live;
                }
                else if (connectInfo[0].Equals(ConnectTarget.develop.ToString()))
                {
                    CreaturesConfig._connectTarget = ConnectTarget.develop;
                }
                else if (connectInfo[0].Equals(ConnectTarget.qc.ToString()))
                {
                    CreaturesConfig._connectTarget = ConnectTarget.qc;
                }

                if (connectInfo.Length >= 2)
                {
                    
                    string[] _curInfo = connectInfo[1].Split('.');
                    List<int> curInfo = new List<int>();
                    for (int i = 0; i < _curInfo.Length; ++i)
                    {
                        curInfo.Add(UI.ToInt(_curInfo[i]));
                    }

                    _curInfo = CreaturesConfig._appVersion.Split('.');
                    List<int> mineInfo = new List<int>();
                    for (int i = 0; i < _curInfo.Length; ++i)
                    {
                        mineInfo.Add(UI.ToInt(_curInfo[i]));
                    }

                    if (curInfo.Count != mineInfo.Count)
                    {
                        CreaturesConfig._isForceUpdate = true;
                    }
                    else
                    {
                        CreaturesConfig._isForceUpdate = false;

                        for (int i = 0; i < curInfo.Count; ++i)
                        {
                            if (curInfo[i] != mineInfo[i])
                            {
                                CreaturesConfig._isForceUpdate = true;
                                break;
                            }
                        }
                    }
                }

                if (connectInfo.Length >= 3)
                {
                    string[] reviewState = connectInfo[2].Split(':');
                    if (reviewState.Length >= 2)
                    {
                        if (reviewState[1].Equals("true"))
                        {
                            CreaturesConfig._isEnableAppReview = true;
                        }
                        else
                        {
                            CreaturesConfig._isEnableAppReview = false;
                        }
                    }
                }
            }

            SetConnectTargetLabel();
            CreaturesConfig.InitializeLoginServerInfo();


            return CreaturesConfig._isForceUpdate;
        }

        void SetConnectTargetLabel()
        {
            if (_labelConnectTarget == null)
            {
                return;
            }

            _labelConnectTarget.text = CreaturesConfig._connectTarget.ToString();
            _labelConnectTarget.enabled = true;

            if (CreaturesConfig.serviceNation == ServiceNations.MARKETING)
            {
                _labelConnectTarget.text = "PR version";
            }

            if (CreaturesConfig._connectTarget == ConnectTarget.live)
            {
                _labelConnectTarget.text = string.Empty;
            }

            LOG.DebugUI("PatchDownloadController.cs > Connect Target = " + CreaturesConfig._connectTarget);
        }
    }
}
