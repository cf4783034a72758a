/*
 * Declares a UIBaseObject subclass that adds nothing but a parameterless constructor.
 */
using UnityEngine;

namespace Creatures
{
	internal class RubyKingRewardUI : UIBaseObject
	{
		public RubyKingRewardUI() { }
	}
}
