/*
 * Text direction settings set in the inspector: how long the game start, team turn, dungeon clear
 * and warning texts show, talk box height offsets for normal and boss creatures, and combo count
 * timing.
 */
using UnityEngine;

namespace Creatures {
	public class DirectionTextValue : MonoBehaviour
	{
		[Space(10)]
		public float _startGameTextTime = 1f;
		public float _setTeamTurnTextTime = 0.8f;
		public float _dungeonClearTextTime = 1f;

		public float _fieldSkillWarningTextTime = 1.5f;
		public float _bossRageWarningTextTime = 2f;
		public float _bossWarningTextTime = 1f;
		
		[Space(10)]
		[Tooltip("일반 크리쳐 말풍선 높이 보정 수치")]
		public float _talkboxHeightGap = 90;
		[Tooltip("보스 크리쳐 말풍선 높이 보정 수치")]
		public float _talkboxHeightGapBoss = 130;

		[Space(10)]
		public float _comboCountPlayTime = 0.3f;
		public float _comboCountDelay = 0.1f;
	}
}
