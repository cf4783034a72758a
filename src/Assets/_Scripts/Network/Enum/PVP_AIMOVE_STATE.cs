namespace Creatures
{
    /// <summary>
    /// PVP에서 AI무브먼트의 연습 턴 상태
    /// @brief 
    /// </summary>
    public enum PVP_AIMOVE_STATE
    {
        NONE = 0,                                   // 아무것도 아님.
        FIRST_DEFENDER_ATK_PLAYER = 1,              // 1번 타일 방어중인 적이 플레이어 따라옴.
        FIRST_DEFENDER_ATK_ENEMY = 2,               // 1번 타일 방어중인 적이 자신의 옆자리 것을 공격함.
        COMPLETE = 3,                               // 완료.
    }
}
