using UnityEngine;

/// <summary>
/// Keeps an effect on a fighter: each LateUpdate it moves to the target, raised by height, while
/// the target is active.
/// </summary>
public class EffectMoveCtrl : MonoBehaviour
{
    private Transform target;
    private float height;

    public void SetTarget(Transform target, float height = 0)
    {
        this.target = target;
        this.height = height;
    }

    private void LateUpdate()
    {
        if (target == null || !target.gameObject.activeSelf)
        {
            return;
        }
        transform.position = target.position + Vector3.up * height;
    }
}
