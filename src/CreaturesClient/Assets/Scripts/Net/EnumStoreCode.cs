/*
 * Gives each store a fixed numeric code; the values are sparse, not sequential.
 */
namespace creatures
{
    public enum StoreCode
    {
        SK = 1,
        KT = 2,
        LG = 3,
        IOS = 5,
        GOOGLE = 6,
        NAVER = 10,
        OBLEREX = 20,
    }
}
