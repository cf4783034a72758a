using UnityEngine;

namespace Creatures
{
    /// <summary>
    /// PG / MJ 마켓의 로그인 박스 SDK 연결 (그 마켓 빌드에서만 쓴다).
    /// 이 기기에는 그 SDK 가 없다: 부른 것을 남기기만 하고, 로그인 박스는 열리지 않는다.
    /// </summary>
    public class LoginBoxSDK : MonoSingleton<LoginBoxSDK>
    {
        bool _isLoginBoxInit = false;

        public bool IsLoginBoxInit
        {
            get { return _isLoginBoxInit; }
        }

        public void LoginBoxInit()
        {
            ServiceModule.NativeLog(" Log> LoginBoxSDK.LoginBoxInit : no login box SDK on this device");
        }

        public void Login()
        {
            ServiceModule.NativeLog(" Log> LoginBoxSDK.Login : no login box SDK on this device");
        }

        public void UserLogin()
        {
            ServiceModule.NativeLog(" Log> LoginBoxSDK.UserLogin : " + StorageUser.instance.userId);
        }

        public void UserCreate()
        {
            ServiceModule.NativeLog(" Log> LoginBoxSDK.UserCreate : " + StorageUser.instance.nickName);
        }

        public void UserLevel()
        {
            ServiceModule.NativeLog(" Log> LoginBoxSDK.UserLevel : " + StorageUser.instance.rank);
        }
    }
}
