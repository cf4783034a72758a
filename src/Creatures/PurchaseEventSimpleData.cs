/*
 * Pairs a remote URL with an event category for one purchase event entry; the constructor sets
 * both.
 */
namespace Creatures
{
    public class PurchaseEventSimpleData : DataStructBase
    {
        public string _remoteUrl = string.Empty;
        public NM_CATEGORY _category = NM_CATEGORY.NONE;
        
        public PurchaseEventSimpleData(string url, NM_CATEGORY category)
        {
            _remoteUrl = url;
            _category = category;
        }
    }
}
