/*
 * At start, scales the first child to drop_x, drop_y over 0.3 s and hops it to local y 60 and back
 * to 0. Each leg of the hop takes 0.15 s.
 */
using UnityEngine;

public class object_drop_01 : MonoBehaviour
{

    public float drop_x;
    public float drop_y;
    // Use this for initialization
    void Start()
    {

        GameObject Wt = this.gameObject.transform.GetChild(0).gameObject;
        iTween.ScaleTo(Wt, iTween.Hash("x", drop_x, "y", drop_y, "time", 0.3f));

        iTween.MoveTo(Wt, iTween.Hash("y", 60f, "isLocal", true, "easeType", "easeOutQuad", "time", 0.15f));
        // The 0.15 s delay holds the fall until the rise has finished.
        iTween.MoveTo(Wt, iTween.Hash("y", 0f, "isLocal", true, "easeType", "easeInQuad", "delay", 0.15f, "time", 0.15f));
      
    }
}
