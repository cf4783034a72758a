namespace Creatures
{
    public enum PORTRAIT_RECEIVE_TYPE
    {
        CANNOT_RECEIVE = 0,             // 받을 수 없음 (자격 없음)
        ENABLE_RECEIVE = 1,             // 수령 가능 (지급 받지 않음)
        RECEIVED = 2,                   // 지급 받음 = 이미 소유 중
    }
}
