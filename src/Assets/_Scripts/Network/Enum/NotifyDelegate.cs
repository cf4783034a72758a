using creatures;

namespace Creatures
{
    /// <summary>
    /// 알림 이벤트 델리게이트 처리
    /// @brief 
    /// </summary>

    /// <summary>
    /// 델리게이트 정의
    /// </summary>
    public delegate bool NotifyDelegate(int rmiId, creatures.Response msg);
}
