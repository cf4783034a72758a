/*
 * Empty subclass of UIBaseObject with no members of its own.
 */
using UnityEngine;

namespace Creatures
{
	public class RaidInfoLockState : UIBaseObject
	{
		

	}
}
