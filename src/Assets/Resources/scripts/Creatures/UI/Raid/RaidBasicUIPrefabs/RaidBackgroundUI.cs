/*
 * An empty UIBaseObject subclass that adds nothing to its base behavior.
 */
using UnityEngine;

namespace Creatures
{
    public class RaidBackgroundUI : UIBaseObject
    {
    }
}
