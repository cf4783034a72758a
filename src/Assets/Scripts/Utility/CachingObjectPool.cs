using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 미리 만들어 두고 돌려 쓰는 오브젝트 묶음 (데미지 폰트 ...).
	/// 만드는 법(CreateCachingObject)과 쉬는 것 찾기(GetUnUseObjectIndex)는 하위 클래스가 정한다.
	/// </summary>
	public class CachingObjectPool<T>
	{
		protected Transform _parent;

		public List<T> cachingObjects = new List<T>();

		public CachingObjectPool()
		{
		}

		/// <summary>
		/// parent 아래에 count 개를 만들어 둔다.
		/// </summary>
		public void Initialize(int count, Transform parent)
		{
			_parent = parent;

			cachingObjects.Clear();
			for (int i = 0; i < count; ++i)
			{
				cachingObjects.Add(CreateCachingObject());
			}

			OnInitialize();
		}

		protected virtual void OnInitialize()
		{
		}

		public virtual T CreateCachingObject()
		{
			return default(T);
		}

		public virtual int GetUnUseObjectIndex()
		{
			return -1;
		}
	}
}
