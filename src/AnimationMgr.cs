/*
 * Wraps the Animator found in the children at Awake; each call does nothing when none was found,
 * otherwise it sets the "RUN" bool or fires the "Demage" trigger.
 */
using UnityEngine;
using DG.Tweening;

public class AnimationMgr : MonoBehaviour
{
   
    private Animator animator;

    private void Awake()
    {
        animator = GetComponentInChildren<Animator>();
    }

    public void PlayRun()
    {
        if(animator==null)
        {
            return;
        }
        animator.SetBool("RUN", true);
    }

    public void PlayIdle()
    {
        if (animator == null)
        {
            return;
        }
        animator.SetBool("RUN", false);
    }

    public void PlayDemage()
    {
        if (animator == null)
        {
            return;
        }
        animator.SetTrigger("Demage");
    }
}
