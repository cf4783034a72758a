/*
 * Pooled entries for the ExpectCombat damage font, and a pool that creates and reuses them.
 * CreateCachingObject instantiates the prefab, adds a DamageFontExpectCombat component, and
 * parents it under the pool's _parent at origin and unit scale, inactive. GetUnUseObjectIndex
 * treats an inactive object as free, returning the first one or growing the pool by one.
 * AnimFontComboObject holds three parallel slots per combo entry.
 */
using UnityEngine;

namespace Creatures
{
	#region DamageFontExpectCombatObject
	
	public class AnimFontExpectCombatObject {
		public GameObject _gObject;
		public Transform _transform;
		public SoundSource _soundSource;
		public DamageFontExpectCombat _animFontExpectCombat;
	}

	public class CachingObjectPoolExpectCombatFont : CachingObjectPool<AnimFontExpectCombatObject> {

		public CachingObjectPoolExpectCombatFont () : base() {
		}

		public override AnimFontExpectCombatObject CreateCachingObject() {
			AnimFontExpectCombatObject node = new AnimFontExpectCombatObject();
			
			node._gObject = ResourceLoader.CreatePrefab( "EffectNGUI/Common/", "ui_damage_font_expectCombat" );
			node._transform = node._gObject.transform;
			node._animFontExpectCombat = node._gObject.AddComponent<DamageFontExpectCombat>();
			node._soundSource = node._gObject.GetComponent<SoundSource>();
			node._transform.parent = _parent;
			node._transform.localPosition = new Vector3(0f,0f,0f);
			node._transform.localScale = new Vector3(1f,1f,1f);
			// Starting inactive is what marks a new node as free for GetUnUseObjectIndex.
			node._gObject.SetActive(false);
			
			return node;
		}
		
		public override int GetUnUseObjectIndex() {
			int index = -1;
			
			for( int i = 0; i < cachingObjects.Count; ++i ) {
				if( !cachingObjects[i]._gObject.activeSelf ) {
					index = i;
					break;
				}
			}

			// Example: with three entries all active, a fourth is created and index 3 returned.
			// The caller must activate it to mark it in use, or the next call returns it again.
			if( index == -1 ) {
				AnimFontExpectCombatObject newNode = CreateCachingObject();
				cachingObjects.Add( newNode );
				index = cachingObjects.Count - 1;
			}

			return index;
		}
	}
	#endregion

	#region DamageFontComboObject

	public class AnimFontComboObject {
		public GameObject[] _gObject = new GameObject[3];
		public SoundSource[] _soundSource = new SoundSource[3];
		public DamageFontCombo[] _damageFontCombo = new DamageFontCombo[3];
		public UILabel[] _comboCountLabel = new UILabel[3];
	}

	#endregion
}
