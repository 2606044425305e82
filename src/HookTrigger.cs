/*
 * Handles the hook head's trigger: on touching a tagged collider it either catches an opposing
 * player or pulls back a teammate stranded on the far side. Either way it closes the collider so
 * one throw takes at most one target, and tells the HookCtrl on the parent to reel in.
 */
using UnityEngine;

public class HookTrigger : MonoBehaviour
{

    private Collider myCollider;

    private void Awake()
    {
        myCollider = GetComponent<Collider>();
    }

    public void OpenCollider()
    {
        myCollider.enabled = true;
    }

    public void CloseCollider()
    {
        myCollider.enabled = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Untagged") return;
        // The HookCtrl must sit on the direct parent of this trigger.
        HookCtrl hookCtrl = transform.parent.GetComponent<HookCtrl>();
        PlayerBase otherPlayer = other.GetComponent<PlayerBase>();
        PlayerBase owner = hookCtrl.owner.gameObject.GetComponent<PlayerBase>();

        if (hookCtrl.owner.gameObject.tag != other.gameObject.tag)
        {
            if (otherPlayer != null && otherPlayer.playerData.isInvincible == false)
            {
                if(owner== SingletonMono<MainScene>.Instance.player)
                {
                    SingletonMono<AudioManger>.Instance.PlayCatchAudio();
                }
                CloseCollider();
                hookCtrl.Shrink();
                otherPlayer.Demage(hookCtrl.hookData.atk, owner, other.transform.position);
                // Demage may already have run Dead, so only a survivor is attached to the hook.
                if (otherPlayer.playerData.hp > 0)
                {
                    otherPlayer.BeCatach(this.transform);
                    hookCtrl.CatchHookedGO(other.gameObject);
                }
                hookCtrl.Upgrade();
                owner.AddHookEnemy();
            }
        }

        // A rescued teammate is not hurt when HookCtrl later applies damage on release, because
        // PlayerBase.Demage returns when the tags match.
        if (hookCtrl.owner.gameObject.tag == other.gameObject.tag && otherPlayer != null && otherPlayer.playerData.isAtOpposite == true)
        {
            SingletonMono<MainScene>.Instance.RemoveFriendChaseTarget(otherPlayer);
            SingletonMono<MainScene>.Instance.RemoveEmemyChaseTarget(otherPlayer);
            CloseCollider();
            hookCtrl.Shrink();
            otherPlayer.playerData.isAtOpposite = false;
            otherPlayer.BeCatach(this.transform);
            hookCtrl.CatchHookedGO(other.gameObject);
            hookCtrl.Upgrade();

            // isBeHelp allows one emoji per rescue until the scheduled callback clears it.
            if (otherPlayer.playerData.isBeHelp == false)
            {
                otherPlayer.playerData.isBeHelp = true;
                ModuleManager.Instance.effectManager.CreateEmoji(otherPlayer.hPCtrl.transform,otherPlayer.transform.localScale.x, 3);
                ModuleManager.Instance.timeManager.AddSchedule(() =>
                {
                    otherPlayer.playerData.isBeHelp = false;
                }, 3000);
            }
        }
    }
}
