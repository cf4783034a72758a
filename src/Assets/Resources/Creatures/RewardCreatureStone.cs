using UnityEngine;
using System.Collections;

namespace Creatures
{
	/// <summary>
	/// 결과 팝업의 드랍 석판: 얻은 크리처/아이템의 초상화를 담고, 나타나는 연출을 한다
	/// </summary>
	public class RewardCreatureStone : MonoBehaviour
	{
		const float DIRECTION_TIME = 0.3f;

		ItemType _itemType = ItemType.None;
		int _tableIndex = -1;
		bool _isCompleteDirection;

		public bool isCompleteDirection { get { return _isCompleteDirection; } set { _isCompleteDirection = value; } }

		/// <summary>
		/// 석판에 얻은 크리처/아이템 초상화를 넣는다
		/// </summary>
		public void RenewStoneIcon(ItemType itemType, int tableIndex)
		{
			_itemType = itemType;
			_tableIndex = tableIndex;
			_isCompleteDirection = false;

			UISprite sprite = GetComponent<UISprite>();
			if (null == sprite)
			{
				return;
			}

			if (itemType == ItemType.Creature)
			{
				Util.ATLAS.ChangeAtlasWithSprite(sprite, TableCreature.GetIngamePotraitAtlasName(tableIndex), TableCreature.GetInGamePortraitName(tableIndex));
			}
			else
			{
				Util.ATLAS.ChangeAtlasWithSprite(sprite, TableCreatureItem.GetItemPotraitAtlasName(tableIndex), TableCreatureItem.GetItemPotraitName(tableIndex));
			}
		}

		/// <summary>
		/// 석판이 커지며 나타난다. 끝나면 isCompleteDirection
		/// </summary>
		public IEnumerator RunAcquireCreatureDirection()
		{
			_isCompleteDirection = false;
			gameObject.SetActive(true);

			float time = 0f;
			while (time < DIRECTION_TIME)
			{
				transform.localScale = Vector3.one * (time / DIRECTION_TIME);
				time += Time.deltaTime;
				yield return null;
			}
			transform.localScale = Vector3.one;

			_isCompleteDirection = true;
		}

		public void Clear()
		{
			_itemType = ItemType.None;
			_tableIndex = -1;
			_isCompleteDirection = false;
			transform.localScale = Vector3.one;
			gameObject.SetActive(false);
		}
	}
}
