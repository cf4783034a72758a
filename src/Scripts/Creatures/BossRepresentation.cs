using System.Collections;
using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 빅보스 등장 연출 : 보스 속성 이펙트(나레이션) 후 보드로 점프한다.
	/// 점프 착지(DirectionHandler.OnCompleteJump)에서 ProduceBigbossAppear 가 이어진다.
	/// </summary>
	public class BossRepresentation : MonoBehaviour
	{
		public static bool _isAppearStart = false;		//등장 연출 중 (말풍선을 막는다)

		private readonly float _narrationTime = 1.5f;	//속성 이펙트 시간
		private readonly float _actionTime = 0.5f;		//액션 이펙트 시간

		public static void AppearStart(CreatureActivatior boss, int tileId)
		{
			if (null == boss)
				return;

			BossRepresentation representation = boss.gameObject.GetComponent<BossRepresentation>();
			if (null == representation)
				representation = boss.gameObject.AddComponent<BossRepresentation>();

			_isAppearStart = true;
			representation.StartCoroutine(representation.AppearCoroutine(boss, tileId));
		}

		private void OnDestroy()
		{
			_isAppearStart = false;
		}

		private IEnumerator AppearCoroutine(CreatureActivatior boss, int tileId)
		{
			Vector3 bossPos = GameHandler.data.GetBigBossTilePos(tileId);

			string elementalName = GetElementalEffectName(boss.GetCreatureGameData().elemental);
			GameObject narrationEffect = null;
			if (!string.IsNullOrEmpty(elementalName))
			{
				narrationEffect = ResourceLoader.CreatePrefab("EffectCombat/", "eff_boss_" + elementalName + "_01.prefab", bossPos);
				if (null != narrationEffect)
					Util.Layer.SetSortingLayer(narrationEffect, "EffectUpper");
			}
			yield return new WaitForSeconds(_narrationTime);

			GameObject actionEffect = ResourceLoader.CreatePrefab("EffectCombat/", "eff_boss_action_01.prefab", bossPos);
			if (null != actionEffect)
				Util.Layer.SetSortingLayer(actionEffect, "EffectUpper");
			yield return new WaitForSeconds(_actionTime);

			if (null != narrationEffect)
				Destroy(narrationEffect);
			if (null != actionEffect)
				Destroy(actionEffect);

			_isAppearStart = false;

			//보드로 점프 : 착지하면 보스 등장 연출, 체력 게이지 생성
			boss.GetAttackArrow().SetArrowAlpha(1.0f);
			GameHandler.direction.ProduceJump(boss, tileId);
		}

		private static string GetElementalEffectName(ElementalType elemental)
		{
			switch (elemental)
			{
				case ElementalType.Fire:	return "fire";
				case ElementalType.Water:	return "water";
				case ElementalType.Forest:	return "forest";
				case ElementalType.Dark:	return "dark";
			}

			return string.Empty;
		}
	}
}
