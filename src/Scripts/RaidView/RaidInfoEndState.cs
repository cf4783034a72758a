/*
 * Adds nothing to UIBaseObject; only a separate component type.
 */
using UnityEngine;

namespace Creatures
{
	public class RaidInfoEndState : UIBaseObject
	{
	}
}
