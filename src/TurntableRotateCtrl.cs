/*
 * Runs the lucky-wheel spin. OnEnable finds the pointer ZhiZhen, resets it and starts a blinking
 * loop on two light containers. StartRotate picks the reward from weighted odds before the wheel
 * moves. Rotate then spins fast for three seconds and slows until the pointer enters that reward's
 * sector, where it opens RewardWindow, saves game data and calls the caller's callback. The
 * landing spot therefore follows the chosen reward, not the reverse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Helper;

public class TurntableRotateCtrl : SingletonMono<TurntableRotateCtrl>
{
    public RewardType rewardType;
    public bool isRotate;
    private float time;
    private UnityAction callBack;
    private Transform ZhiZhen;
    WaitForSeconds wait = new WaitForSeconds(0.3f);
    /// <summary>
    /// Rotation speed in degrees per second, since each frame turns the pointer by deltaTime times
    /// speed; StartRotate raises it to 1500.
    /// </summary>
    public float speed = 600;
    private void OnEnable()
    {
        ZhiZhen = TransformHelper.FindChildByName(transform, "ZhiZhen");
        ZhiZhen.transform.localEulerAngles = Vector3.zero;
        // Coroutines stop when the object is disabled, so the light loop restarts on each enable.
        StartCoroutine(RotateBG());
    }

    public void StartRotate(UnityAction callBack)
    {
        this.callBack = callBack;
        speed = 1500;
        time = 0;
        ZhiZhen.rotation = Quaternion.AngleAxis(0, Vector3.forward);
        // The reward is fixed here; Rotate only steers the pointer to its sector.
        rewardType = GetRewardType();
        isRotate = true;
        StartCoroutine(Rotate());
    }

    IEnumerator RotateBG()
    {
        Transform Container1 = TransformHelper.FindChildByName(transform, "Container1");
        Transform Container2 = TransformHelper.FindChildByName(transform, "Container2");
        bool isContainer1 = true;
        while (true)
        {
            yield return wait;
            if (isContainer1)
            {
                Container1.localEulerAngles = new Vector3(0, 0, 30);
                Container2.localEulerAngles = new Vector3(0, 0, 0);
            }
            else
            {
                Container1.localEulerAngles = new Vector3(0, 0, 0);
                Container2.localEulerAngles = new Vector3(0, 0, 30);
            }
            isContainer1 = !isContainer1;
        }
    }

    IEnumerator Rotate()
    {
        while (true)
        {
            // First phase: speed drops by 400 per second for 3 seconds, so 1500 falls to about
            // 300.
            speed -= Time.deltaTime * 400;
            time += Time.deltaTime;
            ZhiZhen.Rotate(Vector3.forward * Time.deltaTime * speed);
            if (time >= 3)
            {
                break;
            }
            yield return null;
        }

        while (true)
        {
            // Second phase: speed drops by 100 per second and the pointer is checked each frame.
            // Each sector edge shifts by Range(-10, 11), which gives -10 to 10 and is drawn anew
            // per edge and per frame; for Diamond50 the lower edge falls between 290 and 310 and
            // the upper between 320 and 340.
            speed -= Time.deltaTime * 100;
            switch (rewardType)
            {
                case RewardType.Diamond50:
                    if (ZhiZhen.localEulerAngles.z >= 300 + UnityEngine.Random.Range(-10,11) && ZhiZhen.localEulerAngles.z <= 330 + UnityEngine.Random.Range(-10, 11))
                    {
                        isRotate = false;
                        Print.Log("speed  " + speed);
                    }
                    break;
                case RewardType.Coin800:
                    if (ZhiZhen.localEulerAngles.z >= 30 + UnityEngine.Random.Range(-10, 11) && ZhiZhen.localEulerAngles.z <= 60 + UnityEngine.Random.Range(-10, 11))
                    {
                        isRotate = false;
                        Print.Log("speed  " + speed);
                    }

                    break;
                case RewardType.Diamond100:
                    if (ZhiZhen.localEulerAngles.z >= 210 + UnityEngine.Random.Range(-10, 11) && ZhiZhen.localEulerAngles.z <= 240 + UnityEngine.Random.Range(-10, 11))
                    {
                        Print.Log("speed  " + speed);
                        isRotate = false;
                    }

                    break;
                case RewardType.Lucky:
                    if (ZhiZhen.localEulerAngles.z >= 120 + UnityEngine.Random.Range(-10, 11) && ZhiZhen.localEulerAngles.z <= 150 + UnityEngine.Random.Range(-10, 11))
                    {
                        Print.Log("speed  " + speed);
                        isRotate = false;
                    }

                    break;
            }

            if (!isRotate)
            {
                SignReward signReward = new SignReward();
                switch (rewardType)
                {
                    case RewardType.Diamond50:
                        signReward.Daimond = 50;
                        break;
                    case RewardType.Coin800:
                        signReward.Coin = 800;
                        break;
                    case RewardType.Diamond100:
                        signReward.Daimond = 100;
                        break;
                    case RewardType.Lucky:
                        // A Lucky result gives 2500 coins while isTodayLucky is false, then sets
                        // and saves it; after that a Lucky result gives 1500.
                        if(!StaticConstVariable.todaySign.isTodayLucky)
                        {
                            signReward.Coin = 2500;
                            StaticConstVariable.todaySign.isTodayLucky = true;
                            ModuleManager.Instance.signRewardManager.Write();
                        }
                        else
                        {
                            signReward.Coin = 1500;
                        }
                        break;
                }
                
                ((RewardWindow)(ModuleManager.Instance.windowManager.OpenWindow(WindowType.RewardWindow))).Init(signReward, false);
                ModuleManager.Instance.audioManger.PlayCoin_getAudio();
                ModuleManager.Instance.gameDataMgr.Write(true);
                // The callback runs only after the reward window opens and data is saved; break
                // then ends the coroutine.
                callBack?.Invoke();
                break;
            }
            ZhiZhen.Rotate(Vector3.forward * Time.deltaTime * speed);
            yield return null;
        }
    }

    private RewardType GetRewardType()
    {
        // Range(1, 101) gives 1 to 100, split as 1-50 Diamond50 (50%), 51-75 Coin800 (25%), 76-95
        // Diamond100 (20%) and 96-100 Lucky (5%).
        int value = UnityEngine.Random.Range(1, 101);
        if(value <= 50)
        {
            return RewardType.Diamond50;
        }
        else if(value <= 75)
        {
            return RewardType.Coin800;
        }
        else if (value <= 95)
        {
            return RewardType.Diamond100;
        }
        else
        {
            return RewardType.Lucky;
        }
    }
}
