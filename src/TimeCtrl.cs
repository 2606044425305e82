/*
 * Counts the match down once a second from time and writes each value to two texts. At 5 it plays
 * the closing-countdown sound and starts red scale and fade tweens. At 0 it stops and opens the
 * rank window.
 */
using UnityEngine;
using UnityEngine.UI;
using Helper;
using DG.Tweening;

public class TimeCtrl : SingletonMono<TimeCtrl>
{
    public int time = 60;

    private Text timeText;
    private Text TimeScaleText;

    private int minute;
    private int second;
    private void Start()
    {
        TimeScaleText = TransformHelper.FindChildByName(transform, "TimeScaleText").GetComponent<Text>();
        timeText = TransformHelper.FindChildByName(transform, "TimeText").GetComponent<Text>();
        timeText.text = time.ToString();
        // The first tick comes one second after Start, so 60 is shown for a full second before 59.
        InvokeRepeating("DeleteTime", 1, 1);

    }

    void DeleteTime()
    {
        time--;
        timeText.text = time.ToString();
        TimeScaleText.text = time.ToString();

        if (time == 0)
        {
            CancelInvoke();
            MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.RankWindow);
        }

        // Each tween lasts 1 second and loops 5 times, which covers the last five ticks until time
        // reaches 0.
        if (time == 5)
        {
            MonoSingleton<ModuleManager>.Instance.audioManger.Playjieshu_daojishiAudio();
            TimeScaleText.color = Color.red;
            TimeScaleText.gameObject.SetActive(true);
            TimeScaleText.transform.DOScale(Vector3.one * 5, 1).SetLoops(5);
            TimeScaleText.DOColor(new Color(1, 0, 0, 0), 1).SetLoops(5);
        }
    }

    /// <summary>
    /// Formats time as minutes and seconds. For example, 75 gives 01:15.
    /// </summary>
    string GetTime()
    {
        minute = time / 60;
        second = time % 60;

        return string.Format("{0:D2}:{1:D2}", minute, second);
    }

    private void OnDestroy()
    {
        CancelInvoke();
    }
}
