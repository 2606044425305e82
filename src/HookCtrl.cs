/*
 * Drives one thrown hook: Init places it at the owner with the aim rotation and starts the stretch
 * phase, and Update moves the hook head toward a target each frame and redraws the chain from
 * owner to head. While stretching, the target is a point maxDistance ahead; on reaching it, or
 * when HookTrigger calls Shrink after a catch, the target follows the owner. Reeling ends within 2
 * units of the owner or after 0.8 seconds, when any captive stored by CatchHookedGO is released
 * and damaged and the object is deactivated until PlayerBase.Attack reuses it.
 */
using Helper;
using UnityEngine;
using DG.Tweening;
using System;
public class HookCtrl : MonoBehaviour
{
    private GameObject hook;
    private GameObject chain;

    /// <summary>
    /// World position the head moves toward; fixed while stretching, refreshed to the owner's
    /// position every frame while shrinking.
    /// </summary>
    private Vector3 target;
    private HookState hookState;

    public GameObject owner { get; private set; }

    private LineRenderer lineRenderer;

    public GameObject hookedGo;

    private Vector3 direction;

    public HookData hookData = new HookData();

    private HookTrigger hookTrigger;

    private float time;
    private void Awake()
    {
        hook = TransformHelper.FindChildByName(transform, "HookObj").gameObject;
        chain = TransformHelper.FindChildByName(transform, "Chain").gameObject;
        lineRenderer = chain.GetComponent<LineRenderer>();
        hookTrigger = GetComponentInChildren<HookTrigger>();

        ModuleManager.Instance.timeManager.AddSchedule(() => { lineRenderer.enabled = true; }, 100);
    }

    public void Init(GameObject owner, Quaternion rotation, Vector3 postion)
    {
        this.owner = owner;
        transform.rotation = rotation;
        transform.position = postion;
        InitData();
    }

    public void CatchHookedGO(GameObject hookedGo)
    {
        this.hookedGo = hookedGo;
    }
    public void ResetData()
    {
        hookData.maxDistance = StaticConstVariable.hookData.maxDistance;
        hookData.upgradeMaxDistance = StaticConstVariable.hookData.upgradeMaxDistance;
        hookData.speed = StaticConstVariable.hookData.speed;
        hookData.upgradeSpeed = StaticConstVariable.hookData.upgradeSpeed;
        hookData.atk = StaticConstVariable.hookData.atk;
        hookData.upgradeAtk = StaticConstVariable.hookData.upgradeAtk;
    }

    public void Upgrade()
    {
    }
    private void InitData()
    {
        hookState = HookState.Stretch;
        hook.transform.localPosition = new Vector3(0.0f, 0.0f, 5);
        hook.transform.localEulerAngles = Vector3.zero;
        chain.transform.localPosition = new Vector3(0, 1.5f, 0);
        chain.transform.localEulerAngles = Vector3.zero;
        // Uses hookData as it stands at this call; on the first throw PlayerBase.Attack calls
        // ResetData after Init, so the first target uses the HookData defaults and the copied
        // values apply from the next Init.
        target = hook.transform.position + hook.transform.forward * hookData.maxDistance;
        time = 0;
        // Re-opens the trigger that HookTrigger closes after a catch, so each throw can take one
        // target.
        hookTrigger.OpenCollider();
    }

    private void OnDisable()
    {
        // Runs only when this object itself was deactivated, so a captive still held is released
        // and damaged; Update clears hookedGo before its own SetActive(false), so the release is
        // not applied twice.
        if (gameObject.activeSelf == false)
        {
            if(hookedGo!=null)
            {
                PlayerBase playerBase = hookedGo.GetComponent<PlayerBase>();
                playerBase.ResetFree();
                playerBase.Demage(hookData.atk, owner.GetComponent<PlayerBase>(), hookedGo.transform.position);
                hookedGo = null;
            }
        }
    }

    private void Update()
    {
        if(owner.gameObject.activeSelf== false)
        {
            this.gameObject.SetActive(false);
            return;
        }
        switch (hookState)
        {
            case HookState.Stretch:
                hook.transform.LookAt(target);
                if (Vector3.Distance(hook.transform.position, target) < 0.1f)
                {
                    target = owner.transform.position;
                    hookState = HookState.Shrink;
                }
                break;
            case HookState.Shrink:
                {
                    target = owner.transform.position;
                    // The direction points from the owner to the head, so the head faces outward
                    // while it is pulled back.
                    direction = (hook.transform.position - target);
                    hook.transform.rotation = Quaternion.LookRotation(direction);
                    // An invincible captive is dropped without damage.
                    if (hookedGo!=null && hookedGo.GetComponent<PlayerBase>().playerData.isInvincible)
                    {
                        hookedGo.transform.SetParent(null);
                        hookedGo = null;
                    }
                    // The 0.8 second cap ends reeling even if the head never gets within 2 units,
                    // for example when the owner keeps moving away; the timer only runs in this
                    // phase and InitData resets it.
                    time += Time.deltaTime;
                    if (Vector3.Distance(hook.transform.position, target) < 2)
                    {
                        if (hookedGo != null)
                        {
                            PlayerBase playerBase= hookedGo.GetComponent<PlayerBase>();
                            playerBase.ResetFree();
                            playerBase.Demage(hookData.atk, owner.GetComponent<PlayerBase>(), hookedGo.transform.position);
                            hookedGo = null;
                        }
                        gameObject.SetActive(false);
                    }
                    else if (time > 0.8f)
                    {
                        if (hookedGo != null)
                        {
                            PlayerBase playerBase = hookedGo.GetComponent<PlayerBase>();
                            playerBase.ResetFree();
                            playerBase.Demage(hookData.atk, owner.GetComponent<PlayerBase>(), hookedGo.transform.position);
                            hookedGo = null;
                        }
                        gameObject.SetActive(false);
                    }
                }
                break;
        }

        // The step is speed times frame time; at the default speed of 50 a 30-unit stretch takes
        // about 0.6 seconds.
        hook.transform.position = Vector3.MoveTowards(hook.transform.position, target, Time.deltaTime * hookData.speed);
        lineRenderer.SetPosition(0, owner.transform.position + Vector3.up * 1.5f);
        lineRenderer.SetPosition(1, hook.transform.position + Vector3.up * 1.5f);
    }

    public void Shrink()
    {
        hookState = HookState.Shrink;
    }

    private void OnDestroy()
    {
        owner = null;
    }
}

[Serializable]
public class HookData
{
    public float maxDistance = 30f;
    /// <summary>
    /// Defaults used until ResetData copies the values from StaticConstVariable.hookData.
    /// </summary>
    public float upgradeMaxDistance = 0.001f;
    public float speed = 50f;
    public float upgradeSpeed = 0.1f;
    public float atk = 50f;
    public float upgradeAtk = 20f;
}
