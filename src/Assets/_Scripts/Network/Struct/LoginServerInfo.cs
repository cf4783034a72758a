namespace Creatures
{
    ///
    /// @brief 로그인 서버 정보.
    ///
    public struct LoginServerInfo
    {
        public string _ip; //< 주소.
        public int _port; //< 포트.
        public string _protocolVersion; //< 프로토콜 버전.
    }
}
