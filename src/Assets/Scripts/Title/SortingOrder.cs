/*
 * Copies _sortOrder onto a renderer's sortingOrder on every render pass, in the editor as well.
 * Geometry targets the skinned mesh, Particle targets the particle system's renderer, and None
 * targets the object's own renderer.
 */
using UnityEngine;
[ExecuteInEditMode]
public class SortingOrder : MonoBehaviour
{

    public enum TargetType
    {

        None,
        Geometry,
        Particle
    }
    public int _sortOrder;

    public TargetType type = TargetType.Geometry;

    void OnRenderObject()
    {
        if (type == TargetType.Geometry)
        {
            gameObject.GetComponent<SkinnedMeshRenderer>().renderer.sortingOrder = this._sortOrder;
        }
        else if (type == TargetType.Particle)
        {
            particleSystem.renderer.sortingOrder = this._sortOrder;
        }
        else
        {
            gameObject.renderer.sortingOrder = this._sortOrder;
        }
    }
}
