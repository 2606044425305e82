/*
 * Turns the object toward the main camera every LateUpdate, after movement done in Update.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
    private void LateUpdate()
    {
        transform.LookAt(Camera.main.transform);
    }
}
