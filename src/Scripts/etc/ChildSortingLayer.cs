using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 자식 렌더러 전체의 정렬 계층을 맞춘다.
	/// </summary>
	public class ChildSortingLayer : MonoBehaviour
	{
		public string _sortingLayerName = string.Empty;

		private void Start()
		{
			if (!string.IsNullOrEmpty(_sortingLayerName))
				UpdateSortingLayer(_sortingLayerName);
		}

		public void UpdateSortingLayer(string sortingLayerName)
		{
			_sortingLayerName = sortingLayerName;

			Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
			for (int i = 0; i < renderers.Length; i++)
				renderers[i].sortingLayerName = sortingLayerName;
		}
	}
}
