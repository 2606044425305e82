/*
 * Hides itself on start and keeps the ModelPos child for other code; Active and ActiveFalse show
 * and hide it.
 */
using UnityEngine;

public class StoreScene : SingletonMono<StoreScene>
{
    public Transform ModelPos { get; private set; }
    private void Start()
    {
        ActiveFalse();
        ModelPos = Helper.TransformHelper.FindChildByName(transform, "ModelPos");
    }

    public void Active()
    {
        gameObject.SetActive(true);
    }

    public void ActiveFalse()
    {
        gameObject.SetActive(false);
    }
}
