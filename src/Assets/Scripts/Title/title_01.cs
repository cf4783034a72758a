/*
 * Leaves the title screen after prologue_time seconds when auto_scene is set, or earlier on a
 * click. It fades to black over btn_delay seconds and then changes scene. A Dungeon target goes to
 * the Create scene once the tutorial is passed; otherwise it launches the dungeon as a tutorial.
 * Any other target changes scene directly. Clicks are ignored while Prologue_btn's sequence runs
 * or once this one has started.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Creatures;
public class title_01 : MonoBehaviour
{
    public SceneList next_scene;
    public GameObject bg_01;

    public float btn_delay = 1.5f;

    private bool _isClick;
    public bool auto_scene = true;
    public float prologue_time = 24.0f;

    void Start()
    {
        if (auto_scene)
            StartCoroutine("time_next");
    }

    void OnClick()
    {
        if (!Prologue_btn._isClick && !_isClick)
        {
            _isClick = true;
            StartCoroutine("click_next");
        }

    }

    void Update()
    {

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WP8Player)
        {

            if (Input.GetKeyUp(KeyCode.Escape) && auto_scene == true && _isClick == false)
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

        Color colFrom = new Color(0.0f, 0.0f, 0.0f, 0.0f);
        Color colTo = new Color(0.0f, 0.0f, 0.0f, 1.0f);
        MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, btn_delay, 0.0f);
        // Marks the fade-out as in progress for code that checks Directors._isFadeOut.
        Directors._isFadeOut = true;

        yield return new WaitForSeconds(btn_delay);

        if (next_scene == SceneList.Dungeon)
        {
            if (GSingleton<StorageUser>.instance.isPassTutorial)
            {
                SceneChanger.ChangeScene(SceneList.Create);
            }
            else
            {
                // Set before the scene change so the value is already in storage when the dungeon
                // scene loads.
                GSingleton<StorageDungeon>.instance.dungeonProcessorType = DungeonProcessorType.TutorialDungeon;
                SceneChanger.ChangeScene(next_scene);
            }
        }
        else
            SceneChanger.ChangeSceneDirect(next_scene);

        // Removes only this component; the GameObject and its other components stay.
        Component.Destroy(this);
    }
}
