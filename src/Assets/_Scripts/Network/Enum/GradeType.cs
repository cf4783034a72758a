/*
 * Grades rise from D (1) to S (5); None is 0 and Count is 6.
 */
namespace Creatures
{
    /// <summary>
    /// 등급
    /// @brief 
    /// </summary>
    public enum GradeType
    {
        None,       //0
        D,          //1
        C,          //2
        B,          //3
        A,          //4
        S,          //5

        Count,
    }
}
