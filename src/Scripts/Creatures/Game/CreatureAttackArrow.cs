using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 크리처 발밑의 공격 방향 화살표 (EffectUI/object_arrow : 방향 이름의 자식, 그 아래 화살표 스프라이트)
	/// 점프 위치, 그림자, 좌우 반전, 정렬 계층도 이곳에서 찾는다.
	/// </summary>
	public class CreatureAttackArrow : CreatureBase
	{
		private readonly string _arrowFolder = "EffectUI/";
		private readonly string _arrowPrefabName = "object_arrow.prefab";
		private readonly float _arrowMoveGap = 8.0f;		//화살표 움직임 폭
		private readonly float _arrowMoveSpeed = 6.0f;		//화살표 움직임 속도

		private Transform _jumpTransform = null;
		private Transform _shadowTransform = null;
		private Transform _globalCtrlTransform = null;
		private ChildSortingLayer _childSortingLayer = null;

		private GameObject _arrowObject = null;
		private Transform[] _arrowDirTransforms = new Transform[(int)AttackDir.Count];
		private Vector3[] _arrowDirBasePos = new Vector3[(int)AttackDir.Count];
		private bool[] _isAnimateDir = new bool[(int)AttackDir.Count];
		private float _arrowAlpha = 1.0f;
		private float _animationTime = 0.0f;
		private bool _isFlip = false;

		public Transform jumpTransform
		{
			get
			{
				if (null == _jumpTransform)
					_jumpTransform = transform.FindChild("creature_jump_position");

				return _jumpTransform;
			}
		}

		private void Start()
		{
			//일반 크리처는 생성 때 화살표를 만든다 (빅보스는 등장 연출에서 CreateAttackArrow)
			if (null == _arrowObject && !IsBigBoss())
				CreateAttackArrow(true);
		}

		private void OnDestroy()
		{
			if (null != _arrowObject)
				Destroy(_arrowObject);

			_arrowObject = null;
			_jumpTransform = null;
			_shadowTransform = null;
			_globalCtrlTransform = null;
			_childSortingLayer = null;
			base.OnDestroy();
		}

		private void Update()
		{
			if (null == _arrowObject)
				return;

			_animationTime += Time.deltaTime;
			float gap = Mathf.Abs(Mathf.Sin(_animationTime * _arrowMoveSpeed)) * _arrowMoveGap;

			for (int i = 0; i < _arrowDirTransforms.Length; i++)
			{
				if (null == _arrowDirTransforms[i])
					continue;

				Vector3 pos = _arrowDirBasePos[i];
				if (_isAnimateDir[i])
				{
					Vector3 dir = GetDirVector((AttackDir)i);
					pos += dir * gap;
				}
				_arrowDirTransforms[i].localPosition = pos;
			}
		}

		#region static
		/// <summary>
		/// 현재 턴 팀의 화살표를 모두 움직인다.
		/// </summary>
		public static void StartTurnArrowAnimationCurrnetTeam()
		{
			List<CreatureActivatior> list = GameHandler.data.GetCurrentTeamList();
			for (int i = 0; i < list.Count; i++)
			{
				if (null == list[i] || list[i].GetCreatureHp() == 0)
					continue;

				CreatureAttackArrow arrow = list[i].GetAttackArrow();
				if (null == arrow)
					continue;

				for (AttackDir dir = AttackDir.TopLeft; dir < AttackDir.End; dir++)
					arrow._isAnimateDir[(int)dir] = list[i].GetAttackDirCount(dir) > 0;
			}
		}

		/// <summary>
		/// 현재 턴 팀의 화살표 움직임을 멈춘다.
		/// </summary>
		public static void StopArrowAnimationCurrentTeam()
		{
			List<CreatureActivatior> list = GameHandler.data.GetCurrentTeamList();
			for (int i = 0; i < list.Count; i++)
			{
				if (null == list[i])
					continue;

				CreatureAttackArrow arrow = list[i].GetAttackArrow();
				if (null != arrow)
					arrow.StopArrowAnimation();
			}
		}
		#endregion

		/// <summary>
		/// 좌우 반전 (레드팀)
		/// </summary>
		public void Flip(bool isFlip)
		{
			_isFlip = isFlip;

			Transform target = jumpTransform;
			if (null == target)
				return;

			Vector3 scale = target.localScale;
			scale.x = isFlip ? -Mathf.Abs(scale.x) : Mathf.Abs(scale.x);
			target.localScale = scale;

			//화살표는 반전하지 않는다 (방향은 attackDirArray 에 이미 반전되어 있다)
			if (null != _arrowObject)
			{
				Vector3 arrowScale = _arrowObject.transform.localScale;
				arrowScale.x = isFlip ? -Mathf.Abs(arrowScale.x) : Mathf.Abs(arrowScale.x);
				_arrowObject.transform.localScale = arrowScale;
			}
		}

		public bool IsFlip()
		{
			return _isFlip;
		}

		/// <summary>
		/// 화살표 생성
		/// </summary>
		public void CreateAttackArrow(bool isShow)
		{
			if (null != _arrowObject)
				Destroy(_arrowObject);

			_arrowObject = ResourceLoader.CreatePrefab(_arrowFolder, _arrowPrefabName);
			if (null == _arrowObject)
				return;

			Transform parent = null != jumpTransform ? jumpTransform : transform;
			_arrowObject.transform.parent = parent;
			_arrowObject.transform.localPosition = Vector3.zero;
			Vector3 scale = Vector3.one;
			if (IsBigBoss())
				scale *= 2.0f;
			if (_isFlip)
				scale.x = -scale.x;
			_arrowObject.transform.localScale = scale;

			for (AttackDir dir = AttackDir.TopLeft; dir < AttackDir.End; dir++)
			{
				Transform dirTransform = _arrowObject.transform.FindChild(dir.ToString());
				_arrowDirTransforms[(int)dir] = dirTransform;
				_arrowDirBasePos[(int)dir] = null != dirTransform ? dirTransform.localPosition : Vector3.zero;
				_isAnimateDir[(int)dir] = false;
			}

			UpdateAttackArrowCount();
			UpdateAttackArrowColor();
			SetArrowAlpha(isShow ? 1.0f : 0.0f);
		}

		/// <summary>
		/// 방향별 화살표 개수 갱신
		/// </summary>
		public void UpdateAttackArrowCount()
		{
			for (AttackDir dir = AttackDir.TopLeft; dir < AttackDir.End; dir++)
			{
				Transform dirTransform = _arrowDirTransforms[(int)dir];
				if (null == dirTransform)
					continue;

				int count = GetAttackDirCount(dir);
				for (int i = 0; i < dirTransform.childCount; i++)
					dirTransform.GetChild(i).gameObject.SetActive(i < count);
			}
		}

		/// <summary>
		/// 팀 색 : 플레이어 노랑, 적 빨강
		/// </summary>
		public void UpdateAttackArrowColor()
		{
			Color32 color = new Color32(255, 211, 15, 255);
			if (null != GameHandler.data && GetCreatureGameData().teamSide != GameHandler.data.playerTeam)
				color = new Color32(255, 60, 40, 255);

			foreach (SpriteRenderer sr in GetArrowRenderers())
			{
				Color c = color;
				c.a = _arrowAlpha;
				sr.color = c;
			}
		}

		/// <summary>
		/// 해당 방향의 화살표를 움직인다 (공격 예상, 공격 연출)
		/// </summary>
		public void StartArrowAnimation(AttackDir attackDir)
		{
			if (attackDir <= AttackDir.Start || attackDir >= AttackDir.End)
				return;

			_isAnimateDir[(int)attackDir] = true;
		}

		public void StopArrowAnimation()
		{
			for (int i = 0; i < _isAnimateDir.Length; i++)
				_isAnimateDir[i] = false;
		}

		public void SetArrowAlpha(float alpha)
		{
			_arrowAlpha = alpha;

			foreach (SpriteRenderer sr in GetArrowRenderers())
			{
				Color c = sr.color;
				c.a = alpha;
				sr.color = c;
			}
		}

		/// <summary>
		/// 움직임을 멈추고 알파를 맞춘다.
		/// </summary>
		public void StopArrowAlpha(float alpha)
		{
			StopArrowAnimation();
			SetArrowAlpha(alpha);
		}

		public Transform GetShadowTransform()
		{
			if (null == _shadowTransform)
				_shadowTransform = FindChildContains(transform, "shadow");
			if (null == _shadowTransform && null != jumpTransform)
				_shadowTransform = FindChildContains(jumpTransform, "shadow");

			return _shadowTransform;
		}

		public Transform GetGlobalCtrl()
		{
			if (null == _globalCtrlTransform && null != jumpTransform)
				_globalCtrlTransform = FindChildContains(jumpTransform, "Global_CTRL");

			return _globalCtrlTransform;
		}

		/// <summary>
		/// 크리처 그림의 정렬 계층 (점프 위치의 첫 자식)
		/// </summary>
		public ChildSortingLayer GetChildSortingLayer()
		{
			if (null == _childSortingLayer && null != jumpTransform && jumpTransform.childCount > 0)
			{
				GameObject target = jumpTransform.GetChild(0).gameObject;
				_childSortingLayer = target.GetComponent<ChildSortingLayer>();
				if (null == _childSortingLayer)
					_childSortingLayer = target.AddComponent<ChildSortingLayer>();
			}

			return _childSortingLayer;
		}

		private List<SpriteRenderer> GetArrowRenderers()
		{
			List<SpriteRenderer> list = new List<SpriteRenderer>();
			for (int i = 0; i < _arrowDirTransforms.Length; i++)
			{
				if (null != _arrowDirTransforms[i])
					list.AddRange(_arrowDirTransforms[i].GetComponentsInChildren<SpriteRenderer>(true));
			}

			return list;
		}

		private static Transform FindChildContains(Transform parent, string name)
		{
			string lowerName = name.ToLower();
			for (int i = 0; i < parent.childCount; i++)
			{
				Transform child = parent.GetChild(i);
				if (child.name.ToLower().Contains(lowerName))
					return child;
			}

			return null;
		}

		private static Vector3 GetDirVector(AttackDir dir)
		{
			switch (dir)
			{
				case AttackDir.TopLeft:		return new Vector3(-0.7f, 0.7f, 0);
				case AttackDir.Top:			return new Vector3(0, 1, 0);
				case AttackDir.TopRight:	return new Vector3(0.7f, 0.7f, 0);
				case AttackDir.Left:		return new Vector3(-1, 0, 0);
				case AttackDir.Right:		return new Vector3(1, 0, 0);
				case AttackDir.BottomLeft:	return new Vector3(-0.7f, -0.7f, 0);
				case AttackDir.Bottom:		return new Vector3(0, -1, 0);
				case AttackDir.BottomRight:	return new Vector3(0.7f, -0.7f, 0);
			}

			return Vector3.zero;
		}
	}
}
