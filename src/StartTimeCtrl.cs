/*
 * Runs the pre-match countdown by copying, once a second, the sprite of the child named after the
 * current number into the main image. When it passes zero, it stops, sets isStartTime, hides
 * itself, adds TimeCtrl to TimeBG under its parent to start the match clock, and hides Drag.
 */
using UnityEngine;
using UnityEngine.UI;
using Helper;
using DG.Tweening;

public class StartTimeCtrl : SingletonMono<StartTimeCtrl>
{
    [HideInInspector]
    public int time = 3;
    private Image StartTimeSprite;
    public bool isStartTime;

    void Start()
    {

        MonoSingleton<ModuleManager>.Instance.audioManger.Playbegin_daojishiAudio();
        StartTimeSprite = TransformHelper.FindChildByName(transform, "StartTimeSprite").GetComponent<Image>();
        InvokeRepeating("DeleteTime", 1, 1);
    }

    void DeleteTime()
    {
        // Starting from 3, the first three ticks show the children named 2, 1 and 0. The fourth
        // tick, at 4 seconds, reaches -1 and ends the countdown.
        time--;

        Print.Log("time  " + time);

        if (time >= 0)
        {
            StartTimeSprite.sprite = TransformHelper.FindChildByName(transform, time.ToString()).GetComponent<Image>().sprite;
            StartTimeSprite.SetNativeSize();
        }

        if (time == -1)
        {
            CancelInvoke();
            isStartTime = true;
            gameObject.SetActive(false);
            TransformHelper.FindChildByName(transform.parent, "TimeBG").gameObject.AddComponent<TimeCtrl>();
            TransformHelper.FindChildByName(transform.parent, "Drag").gameObject.SetActive(false);
        }
    }
}
