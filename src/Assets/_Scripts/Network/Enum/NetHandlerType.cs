namespace Creatures
{
    /// <summary>
    /// 네트워크 핸들러 타입
    /// @brief 
    /// </summary>
    public enum NetHandlerType
    {
        None = 0,//< 없음

        Login,//< 로그인 서버랑
        Game,//< 게임서버랑
        Chat,//< 챗서버랑
        Arena,//< 대전서버랑
    }
}
