using System;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 여러 뷰/팝업이 함께 쓰는 UI (인벤토리, 덱) 의 기본.
	/// 하나만 만들어 두고, 쓰는 뷰가 자기 자리(holder) 아래에 붙였다(Attach) 뗀다(Detach).
	/// </summary>
	public class AttachUIBase : NetBehaviour
	{
		protected Dictionary<int, GameObject> parts;

		bool _isInitialize = false;

		public virtual void OnInitialize()
		{
		}

		/// <summary>
		/// parentTrs 아래에 붙이고 보이게 한다. 처음 붙일 때 초기화한다.
		/// </summary>
		public virtual void Attach(Transform parentTrs)
		{
			transform.parent = parentTrs;
			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.one;
			gameObject.SetActive(true);

			if (!_isInitialize)
			{
				_isInitialize = true;
				parts = UI.GetUIChildList<GameObject>(gameObject);
				OnInitialize();
			}
		}

		public virtual void Detach()
		{
			gameObject.SetActive(false);
		}

		protected T GetPart<T>(Enum part)
		{
			return GetPart<T>(Convert.ToInt32(part));
		}

		protected T GetPart<T>(int part)
		{
			if (null == parts)
			{
				parts = UI.GetUIChildList<GameObject>(gameObject);
			}
			return UI.GetPart<T>(parts, part);
		}
	}
}
