/*
 * Keeps this object above its target, spinning it 360 degrees per second and mirroring the
 * target's active state.
 */
using UnityEngine;

public class CrownCtrl : MonoBehaviour
{
    private Transform target;
    private float speed = 360f;
    private float height = 0.8f;
    private Vector3 Pos;
    public void SetTarget(Transform target)
    {
        this.target = target;
    }
    private void Update()
    {
        if (target == null)
        {
            return;
        }
        gameObject.SetActive(target.gameObject.activeSelf);
        // The offset scales with the target: a y scale of 2 puts the crown 1.6 above the target's
        // pivot.
        Pos = target.position + Vector3.up * height * target.transform.localScale.y;
        transform.position = Pos;
        transform.Rotate(Vector3.up * speed * Time.deltaTime);
    }
}
