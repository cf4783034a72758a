namespace Creatures
{
    /// <summary>
    /// PvP 매크로 채팅 종류 (테이블 열 값)
    /// </summary>
    public enum PvpMacroChatType
    {
        Greeting = 1,
    }
}
