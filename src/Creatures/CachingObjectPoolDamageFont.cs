/*
 * Pools single damage-number popups. Each entry keeps the prefab instance, its transform, a
 * DamageFontAnim added at creation and its sound source, and starts inactive under _parent.
 * GetUnUseObjectIndex returns the first inactive entry or appends a new one. DamageFontAnim
 * deactivates its own object once its label fades out, and that returns the entry to the pool.
 */
using UnityEngine;

namespace Creatures
{
	public class AnimFontDamageObject
	{
		public GameObject _gObject;

		public Transform _transform;

		public DamageFontAnim _damageFontAnim;

		public SoundSource _soundSource;
	}

	public class CachingObjectPoolDamageFont : CachingObjectPool<AnimFontDamageObject>
	{
		public override AnimFontDamageObject CreateCachingObject()
		{
			AnimFontDamageObject animFontDamageObject = new AnimFontDamageObject();
			animFontDamageObject._gObject = ResourceLoader.CreatePrefab("EffectNGUI/Common/", "ui_damage_font_anim");
			// The animator is added here rather than taken from the prefab, so every pooled
			// instance gets exactly one.
			animFontDamageObject._damageFontAnim = animFontDamageObject._gObject.AddComponent<DamageFontAnim>();
			animFontDamageObject._soundSource = animFontDamageObject._gObject.GetComponent<SoundSource>();
			animFontDamageObject._transform = animFontDamageObject._gObject.transform;
			animFontDamageObject._transform.parent = _parent;
			animFontDamageObject._transform.localScale = new Vector3(1f, 1f, 1f);
			animFontDamageObject._gObject.SetActive(false);
			return animFontDamageObject;
		}

		public override int GetUnUseObjectIndex()
		{
			int result = -1;
			for (int i = 0; i < base.cachingObjects.Count; i++)
			{
				if (!base.cachingObjects[i]._gObject.activeSelf)
				{
					result = i;
					break;
				}
			}
			// If every entry is active, the pool grows by one and the index of the new last entry
			// is returned.
			if (result == -1)
			{
				AnimFontDamageObject item = CreateCachingObject();
				base.cachingObjects.Add(item);
				result = base.cachingObjects.Count - 1;
			}
			return result;
		}
	}
}
