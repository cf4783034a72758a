/*
 * Sets the skinned mesh renderer's sortingOrder once at start from par_sort_order.
 */
using UnityEngine;

public class UtilGeoSortingLayer : MonoBehaviour
{
    public int par_sort_order;
    // Use this for initialization
    void Start()
    {

        this.gameObject.GetComponent<SkinnedMeshRenderer>().renderer.sortingOrder = this.par_sort_order;


    }
}
