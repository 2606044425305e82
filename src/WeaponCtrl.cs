/*
 * Spinning weapon that follows its owner one unit above its position and damages players with a
 * different tag that it touches, using the owner's atk.
 */
using UnityEngine;

public class WeaponCtrl : MonoBehaviour
{
    public float speed=360;
    private  Transform target;
    private PlayerBase playerBase;
    private Vector3 pos;

  
    public void Init(Transform target)
    {
        this.target=target;
        playerBase = target.GetComponent<PlayerBase>();
        // The colliders start disabled and a one-second schedule turns them back on, so a new
        // weapon deals no damage for its first second.
        var colliders=transform.GetComponentsInChildren<Collider>();
        for (int i = 0; i < colliders.Length; i++)
        {
            colliders[i].enabled = false;
        }
        MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(()=>{
            for (int i = 0; i < colliders.Length; i++)
            {
                colliders[i].enabled = true;
            }
        }, 1000);
    }

    public void ResetSpeed()
    {
        speed = 360;
    }
    void Update()
    {
        if(target==null)
        {
            return;
        }

        pos = target.position+Vector3.up;
        transform.position = pos;
        // At the default speed of 360 this is one full turn per second.
        transform.Rotate(Vector3.up*Time.deltaTime*speed);
    }

    void OnEnable()
    {
        transform.localScale = Vector3.one;
    }
    void OnTriggerEnter(Collider other)
    {
        // Untagged objects never take damage; any other collider whose tag differs from the
        // owner's is a target. Init must run before any trigger, because target is read here.
        if(other.gameObject.tag == "Untagged") 
        {
            return;
        }

        if (target.gameObject.tag!= other.gameObject.tag)
        {
            var player=other.GetComponent<PlayerBase>();
            if(player!=null)
            {
                player.Demage(playerBase.playerData.atk, playerBase,other.transform.position);
            }
        }
    }
}
