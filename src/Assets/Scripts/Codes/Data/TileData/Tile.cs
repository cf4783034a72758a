/*
 * Holds per-tile board state (attribute, linked creature, tile object, id) and switches two groups
 * of marker sprites on or off. Initialize resets that state and collects the SpriteRenderers on
 * the grandchildren under children whose names contain "ui_mark_movable" or "ui_mark_target".
 * EnableMoveableMark and EnableTargetMark then toggle every renderer in one group at once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures
{
	public class Tile : MonoBehaviour
	{
		public TileAttr _attribute = TileAttr.Empty;
		public CreatureActivatior _linkedCreature = null;
		public TileObject _tileObjectInfo = null;
		public int _tileId = -1;
		public List<SpriteRenderer> _moveableMarks = new List<SpriteRenderer>();
		public List<SpriteRenderer> _targetMarks = new List<SpriteRenderer>();

		/// <summary>
		/// Drops references and empties the mark lists so the destroyed tile no longer points at
		/// other objects.
		/// </summary>
		void OnDestroy()
		{
			_linkedCreature = null;
			_tileObjectInfo = null;
			_moveableMarks.Clear();
			_targetMarks.Clear();
		}

		/// <summary>
		/// The mark lists are appended to, not cleared, so a second call on the same tile adds the
		/// same renderers again.
		/// </summary>
		public void Initialize(int tileId)
		{
			_tileId = tileId;
			_attribute = TileAttr.Empty;
			_linkedCreature = null;
			_tileObjectInfo = null;

			for (int index = 0; index < transform.childCount; ++index)
			{
				GameObject child = transform.GetChild(index).gameObject;

				// Only direct children are matched by name, and only their own children are
				// scanned. A grandchild without a SpriteRenderer adds null to the list.
				if (child.name.Contains("ui_mark_movable"))
				{
					for (int chlidIndex = 0; chlidIndex < child.transform.childCount; ++chlidIndex)
					{
						Transform _spriteChild = child.transform.GetChild(chlidIndex);
						SpriteRenderer _childSpriteRenderer = _spriteChild.GetComponent<SpriteRenderer>();

						_moveableMarks.Add(_childSpriteRenderer);
					}
				}
				else if (child.name.Contains("ui_mark_target"))
				{
					for (int chlidIndex = 0; chlidIndex < child.transform.childCount; ++chlidIndex)
					{
						Transform _spriteChild = child.transform.GetChild(chlidIndex);
						SpriteRenderer _childSpriteRenderer = _spriteChild.GetComponent<SpriteRenderer>();

						_targetMarks.Add(_childSpriteRenderer);
					}
				}
			}
		}

		/// <summary>
		/// Sets enabled on each collected renderer; this hides or shows a sprite without
		/// deactivating its GameObject.
		/// </summary>
		public void EnableMoveableMark(bool isShow)
		{
			for (int index = 0; index < _moveableMarks.Count; ++index)
			{
				_moveableMarks[index].enabled = isShow;
			}
		}

		public void EnableTargetMark(bool isShow)
		{
			for (int index = 0; index < _targetMarks.Count; ++index)
			{
				_targetMarks[index].enabled = isShow;
			}
		}
	}
}
