/*
 * Orders shop items so that items still for sale come before sold-out ones, and within each group
 * items with a higher _tableNo come first. Compare runs the sold-out check and falls back to the
 * table-number comparison only when that check ties.
 */
using System.Collections.Generic;

namespace Creatures
{
    internal class PackageSort : IComparer<ShopItemData>
    {
        public int Compare(ShopItemData invenIdA, ShopItemData invenIdB)
        {
            int result = SortByType(invenIdA, invenIdB);
            if (result != 0)
            {
                return result;
            }
            return SortByType(invenIdA._tableNo, invenIdB._tableNo);
        }

        private int SortByType(ShopItemData valueX, ShopItemData valueY)
        {
            if (valueX._isSoldOut && valueY._isSoldOut)
            {
                return 0;
            }
            if (valueX._isSoldOut)
            {
                return 1;
            }
            if (valueY._isSoldOut)
            {
                return -1;
            }
            return 0;
        }

        private int SortByType(int valueX, int valueY)
        {
            // Returns 1 when X is smaller, so the order is descending: 7 against 3 gives -1 and 7
            // sorts first.
            if (valueX < valueY)
            {
                return 1;
            }
            if (valueX > valueY)
            {
                return -1;
            }
            return 0;
        }
    }
}
