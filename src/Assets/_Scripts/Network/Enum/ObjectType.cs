namespace Creatures
{
    /// <summary>
    /// 오브젝트 기능 타입.
    /// @brief 
    /// </summary>
    public enum ObjectType
    {
        None = 0,           //< 없음
        Min = None,         //< 빈 오브젝트 (ResetObjectInfo 후의 값)
        ActiveAndDestroy,   //< 트리거 작동하면 활성화되고 10턴 뒤에는 파괴된다.
        ActiveAndRemain,    //< 트리거 작동하면 활성화된다.
        Block,              //< 오브젝트와 같은 좌표로 이동할 수 없다.
        CreateAndActive,    //< 생성가능한 맵에서 랜덤으로 생성되며, 생성시 트리거가 실행된다.
        Count = 5,          //< 개수
    }
}
