/*
 * Swings its transform about the z axis between -90 and 90 degrees at 180 degrees per second, so a
 * full sweep takes one second. It maps the current angle to a reward multiplier. Rotation starts
 * in Start and runs until StopRotate. RankWindow reads CheckMulitple every frame and once more
 * after stopping.
 */
using Game.Module;
using UnityEngine;

public class TurntableCtrl : SingletonMono<TurntableCtrl>
{
    private float speed = 180f;
    private float min = -90f;
    private float max = 90f;

    private bool isRotate = false;

    private void Start()
    {
        StartRotate();
    }

    public void StartRotate()
    {
        isRotate = true;
    }

    public void StopRotate()
    {
        isRotate = false;
    }

    private void Update()
    {
        if(!isRotate) return;
	    
        // At a bound the direction flips and the angle is clamped; -90 is stored as 270 because
        // localEulerAngles holds 0 to 360.
        if(Helper.TransformHelper.CheckAngle(transform,transform.localEulerAngles.z) >= max)
        {
            speed = -speed;
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y,max);
        }else if(Helper.TransformHelper.CheckAngle(transform,transform.localEulerAngles.z) <= min)
        {
            speed = -speed;
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y,min + 360);
        }
        transform.Rotate(Vector3.forward * speed *Time.deltaTime);
    }

    /// <summary>
    /// Maps the signed angle to a multiplier: under 7 degrees either side gives 5, 7 to 42 gives 2,
    /// 42 to 70 gives 3, beyond gives 4. E.g. 30 gives 2 and -50 gives 3. It also clamps past-bound
    /// angles as Update does.
    /// </summary>
    public int CheckMulitple()
    {
        float currentAngle = Helper.TransformHelper.CheckAngle(transform,transform.localEulerAngles.z);
        if(currentAngle >= max)
        {
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y,max);
        }else if(currentAngle <= min)
        {
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y,min + 360);
        }
        if(currentAngle > - 7 && currentAngle < 7)
        {
            return 5;
        }else if(currentAngle >= 7 && currentAngle < 42 || currentAngle > -42 && currentAngle <= -7)
        {
            return 2;
        }else if (currentAngle >= 42 && currentAngle < 70 || currentAngle > -70 && currentAngle <= -42)
        {
            return 3;
        }
        else
        {
            return 4;
        }
    }
	
}
