/*
 * Keeps an aiming marker on its owner and turns it around Y by the horizontal input at 50 degrees
 * per second; with angle clamping on, turning past ±20 degrees snaps the angle back to the limit.
 * Init must run before Show, which reads owner.
 */
using CnControls;
using Helper;
using UnityEngine;
using DG.Tweening;
public class HookLookAtCtrl : SingletonMono<HookLookAtCtrl>
{

    private Transform owner;

    private float rotateSpeed = 50f;

    public float horizontal;
    public void Init(Transform owner)
    {
        this.owner = owner;
    }

    private void Update()
    {
        if (owner == null) return;
        if(owner.gameObject.activeSelf==false)
        {
            gameObject.SetActive(false);
        }
        transform.position = owner.position;
        horizontal = CnInputManager.GetAxis("Horizontal");

        if (StaticConstVariable.settings.isAngleClamp)
        {

            if (horizontal < 0)
            {
                // 340 is the Euler form of -20 degrees, so both branches hold the same ±20 band.
                if (TransformHelper.CheckAngle(transform, transform.localEulerAngles.y) <= -20)
                {
                    transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, 340, transform.localEulerAngles.z);
                }
            }
            if (horizontal > 0)
            {
                if (TransformHelper.CheckAngle(transform, transform.localEulerAngles.y) >= 20)
                {
                    transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, 20, transform.localEulerAngles.z);
                }

            }
        }
        transform.Rotate(Vector3.up * Time.deltaTime * rotateSpeed * horizontal);
    }

    public void Show()
    {
        Print.Log("HookShow");
        // z above 11 is the bound PlayerBase.ResetFree uses for the enemy half, so the marker is
        // not shown there.
        if (owner.gameObject.transform.position.z > 11)
        {
            return;
        }
        transform.gameObject.SetActive(true);
    }
    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }
}
