namespace Creatures
{
    /// <summary>
    /// PG 마켓 계정 (SDK 로그인). 로그아웃하면 계정 정보를 지우고 처음(로고)부터 다시 시작해 다시 로그인한다.
    /// </summary>
    public static class YcAccount
    {
        public static void YcLogout()
        {
            GSingleton<AccountInfo>.instance.ClearAccountInfo();
            NetSingleton<GameNetHandler_Clone>.instance.ReStartGame();
        }
    }
}
