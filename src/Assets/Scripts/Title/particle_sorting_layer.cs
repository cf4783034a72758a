/*
 * Sets this object's particle renderer sortingOrder from par_sort_order at start.
 */
using UnityEngine;

public class particle_sorting_layer : MonoBehaviour
{
    public int par_sort_order;
    // Use this for initialization
    void Start()
    {
        this.particleSystem.renderer.sortingOrder = this.par_sort_order;
       
    }
}
