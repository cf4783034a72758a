/*
 * Subclass of UIBaseObject declaring no fields, methods or overrides.
 */
using UnityEngine;

namespace Creatures
{
	public class RaidInfoWaitingState : UIBaseObject
	{
		

	}
}
