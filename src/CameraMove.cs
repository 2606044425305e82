/*
 * Follows a target each LateUpdate by lerping toward its position plus vectorCorrection, using
 * speed as the lerp rate. AddSpeed raises the rate to 30, and CameraShake shakes the main camera
 * and restores 10 after a delay of 100.
 */
using DG.Tweening;
using UnityEngine;
public class CameraMove : SingletonMono<CameraMove>
{
    private Transform target;
    public float speed = 10f;
    public Vector3 vectorCorrection;
    public void CameraShake()
    {
        Camera.main.DOShakePosition(0.1f, 3f, 10, 90f, true);
        MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(() =>
        {
            speed = 10f;
        }, 100);
    }
    public void AddSpeed()
    {
        speed = 30f;
    }
    public void SetTarget(Transform target)
    {
        this.target = target;
    }
    public void LateUpdate()
    {
        if (target == null)
        {
            return;
        }

        // At speed 10 and a 0.016 s frame the camera closes 16% of the remaining gap; at 30 it
        // closes 48%.
        transform.position = Vector3.Lerp(transform.position, target.transform.position + vectorCorrection, Time.deltaTime * speed);
    }
}
