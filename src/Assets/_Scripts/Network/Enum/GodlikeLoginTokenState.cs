namespace Creatures
{
    ///
    /// @brief 로그인 로그인 토큰 상태
    ///
    public enum GodlikeLoginTokenState
    {
        Failed = 0, //< 실패.
        Expired = 1, //< 만류.
        Success = 2, //< 성공.
    }
}
