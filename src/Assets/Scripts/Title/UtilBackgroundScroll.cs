/*
 * Starts a looping linear iTween move of this object's local position toward Back_Ground_X or
 * Back_Ground_Y, chosen by ani_x_scroll, taking Scroll_Time seconds per cycle. When start_ani is
 * false, the tween is still created but paused at once.
 */
using UnityEngine;

public class UtilBackgroundScroll : MonoBehaviour
{
    public float Back_Ground_X;
    public float Back_Ground_Y;

    public bool start_ani;
    public float Scroll_Time = 0.1f;
    public bool ani_x_scroll = true;
    // Use this for initialization
    void Start()
    {
        
        if (ani_x_scroll)
        {
            iTween.MoveTo(this.gameObject, iTween.Hash(
          "x", Back_Ground_X, "easeType", iTween.EaseType.linear, "isLocal", true,
          "loopType", "loop", "name", "scbg", "time", Scroll_Time));
        }
        if (!ani_x_scroll)
        {
            iTween.MoveTo(this.gameObject, iTween.Hash(
         "y", Back_Ground_Y, "easeType", iTween.EaseType.linear, "isLocal", true,
         "loopType", "loop", "name", "scbg", "time", Scroll_Time));
        }


        if (!start_ani)
        {
            iTween.Pause(this.gameObject);
        }
    }
}
