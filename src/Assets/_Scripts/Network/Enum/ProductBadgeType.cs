/*
 * Badge kinds are None 0, Recommand 1, First 2 and TimeLimit 3; Count is 4.
 */
namespace Creatures
{
    public enum ProductBadgeType
    {
        None,                           // 없음
        Recommand,                      // 추천      
        First,                      //최초구매
        TimeLimit,                      // 기간 한정          

        Count,
    }
}
