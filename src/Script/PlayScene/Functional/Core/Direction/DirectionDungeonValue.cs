/*
 * Dungeon direction settings set in the inspector: the area jump count, height and up and down
 * times, the wall move time, and the waits used when dungeon objects are created.
 */
using UnityEngine;

namespace Creatures {
	public class DirectionDungeonValue : MonoBehaviour
	{
		[Space(10)] 
		public float _areaJumpCount = 4;
		public float _jumpHeight = 80;
		public float _jumpUpTime = 0.2f;
		public float _jumpDownTime = 0.2f;
		
		[Space(10)] 
		public float _wallMoveTime = 0.5f;
		
		[Space(10)] 
		public float _dungeonObjectCreateWaitTime = 0.5f;
		public float _dungeonObjectCreatePrepareTime = 0.25f;
	}
}
