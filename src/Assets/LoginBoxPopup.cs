namespace Creatures
{
    using UnityEngine;
    using System.Collections.Generic;
    using creatures;

    /// <summary>
    /// 타이틀의 로그인 박스 ("UI Root/Popup_LoginBox", 패치가 끝나면 PatchDownloadController 가 켠다).
    /// 게스트 로그인, SNS(Godlike 웹) 로그인, 게스트 이관 코드 입력 팝업.
    /// </summary>
    public class LoginBoxPopup : MonoBehaviour
    {
        private enum Parts
        {
            GuestLogin = 1,
            GodlikeLogin = 2,
            Migration = 3,
            MigrationCodeInputPopup = 4,
        }

        private MigrationCodeInputPopup _migrationCodeInputPopup;

        private void Awake()
        {
            Dictionary<int, GameObject> partDic = UI.GetUIChildList<GameObject>(this.gameObject);

            EventDelegate.Add(partDic[(int)Parts.GuestLogin].GetComponent<UIButton>().onClick, OnClickGuestLogin);

            // Godlike 계정 로그인은 GODLIKE 서비스에서만
            GameObject godlikeLogin = partDic[(int)Parts.GodlikeLogin];
            EventDelegate.Add(godlikeLogin.GetComponent<UIButton>().onClick, OnClickGodlikeLogin);
            godlikeLogin.SetActive(CreaturesConfig.serviceNation == ServiceNations.GODLIKE);

            EventDelegate.Add(partDic[(int)Parts.Migration].GetComponent<UIButton>().onClick, OpenMigrationCodeInputPopup);

            _migrationCodeInputPopup = partDic[(int)Parts.MigrationCodeInputPopup].GetComponent<MigrationCodeInputPopup>();
            _migrationCodeInputPopup.gameObject.SetActive(false);
        }

        private void OnClickGuestLogin()
        {
            OnSNSLogin(Request.SnsType.GUEST);
        }

        private void OnClickGodlikeLogin()
        {
            OnSNSLogin(Request.SnsType.GOD);
        }

        private void OpenMigrationCodeInputPopup()
        {
            _migrationCodeInputPopup.OpenInputPopup(this);
        }

        public void OnSNSLogin(Request.SnsType snsType)
        {
            AccountInfo accountInfo = GSingleton<AccountInfo>.instance;

            switch (snsType)
            {
                case Request.SnsType.GUEST:
                    {
                        // 저장된 게스트 계정이 없으면 기기 ID 로 새로 만든다 (이관 후에는 기기 ID 가 이미 들어 있다)
                        bool isCreateAccount = false;
                        if (accountInfo.snsType != Request.SnsType.GUEST || string.IsNullOrEmpty(accountInfo.mySnsID))
                        {
                            accountInfo.GenerateDeviceID();
                            isCreateAccount = true;
                        }

                        Login(isCreateAccount);
                    }
                    break;

                case Request.SnsType.GOD:
                    GodlikeLoginUI.Instance.StartLogin(OnGodlikeLogin);
                    break;
            }
        }

        private void OnGodlikeLogin(GodlikeLoginInfo loginInfo)
        {
            if (loginInfo.IsSuccess == false)
            {
                return;
            }

            AccountInfo accountInfo = GSingleton<AccountInfo>.instance;
            string snsId = loginInfo.AccountId.ToString();
            bool isCreateAccount = accountInfo.snsType != Request.SnsType.GOD || accountInfo.mySnsID != snsId;

            accountInfo.SetUserAccount(loginInfo.Username, snsId, Request.SnsType.GOD);
            accountInfo.SetMJUserAccount(snsId, loginInfo.Token, Request.SnsType.GOD);

            Login(isCreateAccount);
        }

        private void Login(bool isCreateAccount)
        {
            GSingleton<AccountInfo>.instance.WriteUserAccount();

            LoginManager.Login(isCreateAccount);
        }
    }
}
