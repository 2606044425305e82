/*
 * Spins its object around one local axis at speed degrees per second; when several flags are set,
 * Y wins over X and X over Z.
 */
using UnityEngine;

public class RotateCtrl : MonoBehaviour
{
    public float speed=10;
    public bool isY = true;
    public bool isX = false;
    public bool isZ = false;

    void Update()
    {
        if (isY)
        {
            transform.Rotate(Vector3.up * Time.deltaTime * speed);
        }
        else if (isX)
        {
            transform.Rotate(Vector3.right * Time.deltaTime * speed);
        }
        else if (isZ)
        {
            transform.Rotate(Vector3.forward * Time.deltaTime * speed);
        }

    }
}
