/*
 * Runs a web-based login. StartLogin stores a result callback and opens the login page in the web
 * view popup. When SetLoginInfo later receives credentials, a coroutine verifies the token with a
 * server request and passes the resulting GodlikeLoginInfo to the callback, at most once.
 * _isProcessing keeps the web view callback from reporting failure during that check. _isCleanNext
 * makes a later StartLogin clear cache and cookies and reload the page.
 */
using System;
using UnityEngine;
using System.Collections;
using LitJson;


namespace Creatures
{
public enum GodlikeLoginTokenState
{
    None,   
    Success,
    Failed,
    Expired,
}

public class GodlikeLoginInfo
{
    public bool IsAccountAvailiable;
    public GodlikeLoginTokenState TokenState;

    public int AccountId;
    public string Username;
    public string Token;

    /// <summary>
    /// Success needs both an available account and a Success token state, so a default-constructed
    /// info counts as a failure.
    /// </summary>
    public bool IsSuccess { get { return (IsAccountAvailiable && TokenState == GodlikeLoginTokenState.Success); } }
}

public class GodlikeLoginUI : MonoBehaviour 
{
    public static GodlikeLoginUI Instance;

    private WebViewPopup _webViewPopup;

    private Action<GodlikeLoginInfo> _resultAction;

    private bool _isProcessing;
    /// <summary>
    /// Set after an expired or rejected token so that the next StartLogin clears cache and cookies
    /// and reloads.
    /// </summary>
    private bool _isCleanNext;

    private void Awake()
    {
        Instance = this;

        GameObject uiRootObject = GameObject.Find("UI Root");
        _webViewPopup = uiRootObject.transform.FindChild("WebViewPopup").GetComponent<WebViewPopup>();
    }

    public void ClearState()
    {
        if (_webViewPopup == null || _webViewPopup.uniWebView == null)
        {
            Debug.Log("WebViewPopup is not found");
            return;
        }

        _webViewPopup.uniWebView.CleanCache();
        _webViewPopup.uniWebView.CleanCookie();
    }

    public void StartLogin(Action<GodlikeLoginInfo> resultAction)
    {
        _isProcessing = false;
        _resultAction = resultAction;

        // Reports an empty, failed info only when no token check is running and the result is
        // still undelivered. It also stops running coroutines.
        _webViewPopup.OpenWebPage("STARFALL", CreaturesConfig._godlikeLoginURL + "sg/login_api.php", 480, 800, WebViewType.GodlikePopup, () =>
        {
            if (_isProcessing == false && _resultAction != null)
            {
                StopAllCoroutines();

                _resultAction(new GodlikeLoginInfo());
                _resultAction = null;
            }
        });

        // The account-wide clean request is checked first and consumed here. _isCleanNext is never
        // reset, so once set, every later login clears and reloads.
        if (GodlikeAccount.IsCleanRequired)
        {
            ClearState();

            // 바로 접속이 불가할 수 있으니 로드까지
            // 로드 완료되면 스크립트에서 인터페이스 호출됨
            _webViewPopup.uniWebView.Load();

            GodlikeAccount.IsCleanRequired = false;
        }
        else if (_isCleanNext)
        {
            ClearState();

            // 로그인 시도시 실패했다면
            // 다음번에는 로그인을 재시도해야한다.
            // 이 루틴은 조건을 반대로 하면 로그인 실러싱에 빠짐
            _webViewPopup.uniWebView.Load();
        }
    }

    public void SetLoginInfo(int accountId, string username, string token)
    {
        // Credentials are ignored when no callback is pending, either before StartLogin or after a
        // result was delivered.
        if(_resultAction != null)
        {
            GodlikeLoginInfo loginInfo = new GodlikeLoginInfo
            {
                IsAccountAvailiable = true,
                AccountId = accountId,
                Username = username,
                Token = token,
            };

            StartCoroutine(ProcessCheckToken(loginInfo));
        } 
    }

    private IEnumerator ProcessCheckToken(GodlikeLoginInfo loginInfo)
    {
        _isProcessing = true;

        string url = string.Format(CreaturesConfig._godlikeLoginURL + "sg/token.php?token={0}&username={1}", loginInfo.Token, loginInfo.Username);
        Debug.Log("StarfallTokenVerifyUser: " + loginInfo.Username);
        using (WWW www = new WWW(url))
        {
            yield return www;

            string result = www.text;
            try
            {
                Debug.Log("StarfallTokenState: " + result);
                JsonData json = JsonMapper.ToObject(result);
                // The response must be JSON with a TOKEN field. SUCCESS succeeds; EXPIRED and any
                // other value fail and schedule a clean.
                if (json["TOKEN"].ToString() == "SUCCESS")
                {
                    loginInfo.TokenState = GodlikeLoginTokenState.Success;
                }
                else if (json["TOKEN"].ToString() == "EXPIRED")
                {
                    loginInfo.TokenState = GodlikeLoginTokenState.Expired;
                    _isCleanNext = true;
                }
                else
                {
                    loginInfo.TokenState = GodlikeLoginTokenState.Failed;
                    _isCleanNext = true;
                }
            }
            catch
            {
                // Unparsable responses or a missing TOKEN field count as Failed but schedule no
                // clean.
                loginInfo.TokenState = GodlikeLoginTokenState.Failed;
            }

            // Clearing the callback after use is what limits delivery to once.
            if (_resultAction != null)
            {
                 _resultAction(loginInfo);
                _resultAction = null; 
            }
        }
         
        _isProcessing = false;
    }
}
}
