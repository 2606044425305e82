/*
 * Holds three inspector-set transforms; its Update is empty, so it has no effect at runtime.
 */
using UnityEngine;
public class HpTest : MonoBehaviour
{
    public Transform right;
    public Transform middle;
    public Transform left;

    void Update()
    {
    }
}
