/*
 * Forces one render queue value onto the materials of sprite, mesh, skinned mesh, particle and
 * NGUI sprite renderers under this object, inactive ones included. Start applies _renderQueue
 * once, and UpdateSortingLayer stores a new value and applies it again.
 */
using UnityEngine;

namespace Creatures
{
    public class ChildRenderQ : MonoBehaviour
    {
        /// <summary>
        /// Set at the end of SetrenderQueue; only Start checks it, so UpdateSortingLayer always
        /// reapplies.
        /// </summary>
        private bool isSorted;
        /// <summary>
        /// 3000 is Unity's Transparent queue.
        /// </summary>
        public int _renderQueue = 3000;

        void Start()
        {
            if (!isSorted)
            {
                // set custom render queue
                SetrenderQueue(gameObject);
            }
        }

        void SetrenderQueue(GameObject childObject)
        {
            // Passing true includes inactive children, so objects switched on later already carry
            // the queue.
            SpriteRenderer[] childSprites = childObject.GetComponentsInChildren<SpriteRenderer>(true);
            foreach (SpriteRenderer spriteRenderer in childSprites)
            {
                // Reading material gives this renderer its own material instance, so the change
                // does not reach other objects that share the asset.
                spriteRenderer.material.renderQueue = _renderQueue;
            }

            MeshRenderer[] comRen = childObject.GetComponentsInChildren<MeshRenderer>(true);
            foreach (MeshRenderer meshRenderer in comRen)
            {
                meshRenderer.material.renderQueue = _renderQueue;
            }

            SkinnedMeshRenderer[] skinRen = childObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);
            foreach (SkinnedMeshRenderer skinMeshRenderer in skinRen)
            {
                skinMeshRenderer.material.renderQueue = _renderQueue;
            }

            ParticleSystem[] perSys = childObject.GetComponentsInChildren<ParticleSystem>(true);
            foreach (ParticleSystem particleMeshRenderer in perSys)
            {
                particleMeshRenderer.renderer.material.renderQueue = _renderQueue;
            }

            ParticleRenderer[] perRen = childObject.GetComponentsInChildren<ParticleRenderer>(true);
            foreach (ParticleRenderer particleMeshRenderer in perRen)
            {
                particleMeshRenderer.material.renderQueue = _renderQueue;
            }

            UISprite[] uiSprites = childObject.GetComponentsInChildren<UISprite>(true);
            foreach (UISprite sprite in uiSprites)
            {
                // NGUI sprites can lack a material, so those are skipped to avoid a null
                // reference.
                if (sprite.material != null)
                {
                    sprite.material.renderQueue = _renderQueue;
                }
            }

            for (int i = 0; i < childObject.transform.childCount; i++)
            {
                GameObject go = childObject.transform.GetChild(i).gameObject;
                SetrenderQueue(go);
            }

            isSorted = true;
        }

        /// <summary>
        /// Use this to change the queue after Start; for example, UpdateSortingLayer(3100) sets
        /// 3100 on every covered renderer below.
        /// </summary>
        public void UpdateSortingLayer(int renderQueue)
        {
            _renderQueue = renderQueue;
            SetrenderQueue(gameObject);
        }
    }
}
