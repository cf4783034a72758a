namespace Creatures
{
    /// <summary>
    /// Godlike 계정 상태. 로그아웃하면 IsCleanRequired 를 켜서, 다음 로그인 때 웹 로그인 페이지의 캐시와 쿠키를 지운다.
    /// </summary>
    public static class GodlikeAccount
    {
        public static bool IsCleanRequired { get; set; }
    }
}
