/*
 * Plays a prologue that ends after prologue_time seconds, on a click, or on Escape on Android and
 * WP8. The ending fades to black, swaps which objects are active, fades back in and then
 * deactivates this object. The static _isClick flag is shared with title_01, which ignores its own
 * clicks while this sequence runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Creatures;
public class Prologue_btn : MonoBehaviour
{
    public List<GameObject> close_obj = new List<GameObject>();
    public List<GameObject> open_obj = new List<GameObject>();

    public float prologue_time = 24.0f;

    /// <summary>
    /// Static so other scripts can read it. It is set only by a click or Escape, not by the
    /// timeout, and it is cleared as the last step of click_next.
    /// </summary>
    public static bool _isClick = false;
    // Use this for initialization
    void Start()
    {
        StartCoroutine("time_next");
    }

    void OnClick()
    {
        _isClick = true;
        StartCoroutine("click_next");
  
    }

    void Update()
    {

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WP8Player)
        {
            if (Input.GetKeyUp(KeyCode.Escape) && _isClick == false)
            {
                OnClick();

            }

        }

    }

    IEnumerator time_next()
    {
        yield return new WaitForSeconds(prologue_time);
        StartCoroutine("click_next");

    }

    IEnumerator click_next()
    {
        // Turning off the collider stops further clicks on this object from starting the sequence
        // again while it is running.
        this.GetComponent<BoxCollider>().enabled = false;

        Color colFrom = new Color(0.0f, 0.0f, 0.0f, 0.0f);
        Color colTo = new Color(0.0f, 0.0f, 0.0f, 1.0f);
        MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 1.5f, 0.0f);

        yield return new WaitForSeconds(2.0f);

        foreach (GameObject cObj in close_obj)
        {
            cObj.SetActive(false);
        }
        foreach (GameObject oObj in open_obj)
        {
            oObj.SetActive(true);
        }
        MonoSingleton<Directors>.instance.ScreenColorTo(colTo, colFrom, 1.5f, 0.0f);
        yield return new WaitForSeconds(1.5f);
        foreach (GameObject oObj in open_obj)
        {
            oObj.SetActive(true);
        }
        yield return new WaitForSeconds(0.1f);

        this.gameObject.SetActive(false);

        _isClick = false;
    }
}
