/*
 * Plays a clip on the AudioSource fetched in Awake, then schedules this GameObject's return to the
 * pool under AudioManger's audioContainer, so each effect object is reused once its delay passes.
 */
using UnityEngine;
public class AudioEffect : MonoBehaviour
{
    private AudioSource audioSource;

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void PlayAudio(AudioClip audioClip)
    {
        audioSource.clip = audioClip;
        audioSource.Play();
        ModuleManager.Instance.timeManager.AddSchedule(() => {
            ModuleManager.Instance.poolManager.CollectObject(this.gameObject, SingletonMono<AudioManger>.Instance.audioContainer);
        }, 3000);
    }

    /// <summary>
    /// time is multiplied by 1000, so time 2 schedules the return at 2000, against the other
    /// overload's fixed 3000.
    /// </summary>
    public void PlayAudio(AudioClip audioClip, int time)
    {
        audioSource.clip = audioClip;
        audioSource.Play();
        ModuleManager.Instance.timeManager.AddSchedule(() => {
            ModuleManager.Instance.poolManager.CollectObject(this.gameObject, SingletonMono<AudioManger>.Instance.audioContainer);
        }, 1000 * time);
    }
}
