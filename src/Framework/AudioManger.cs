/*
 * Owns the game's sound. Awake builds an inactive AudioEffect template under this object, with an
 * AudioSource and an AudioEffect component, plus a second AudioSource for the music. Each
 * PlayXAudio method passes a fixed clip name to PlayAudio. PlayAudio takes a copy of the template
 * from the pool under audioContainer and hands it the clip loaded by ResManager. CollectAllEffect
 * returns every copy to the pool at once, since all share one pool key.
 */
using UnityEngine;

/// <summary>
/// Background music on its own AudioSource, and pooled one-shot sound effects under
/// audioContainer. Effects play only while settings.tips is on, the music only while settings.bg
/// is on.
/// </summary>
public class AudioManger : SingletonMono<AudioManger>
{
    /// <summary>
    /// One pool key for every effect, whatever its clip, which is what lets CollectAllEffect gather
    /// them all.
    /// </summary>
    private const string audioKey = "Audio";
    public Transform audioContainer;
    private GameObject audioPrefab;
    private AudioSource bgSource;

    protected override void Awake()
    {
        base.Awake();
        audioContainer = new GameObject("AudioContainer").transform;
        audioContainer.SetParent(transform, false);
        audioPrefab = new GameObject("AudioEffect");
        // Kept inactive so the template itself never plays; the pool makes the copies that do.
        audioPrefab.SetActive(false);
        audioPrefab.transform.SetParent(transform, false);
        audioPrefab.AddComponent<AudioSource>();
        audioPrefab.AddComponent<AudioEffect>();
        bgSource = gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// Run in Start rather than Awake, so the music starts on the first frame from the settings as
    /// they stand then.
    /// </summary>
    private void Start()
    {
        SetBgMusic();
    }

    /// <summary>
    /// Call again after settings.bg changes; when music is already playing, the isPlaying check
    /// keeps it from restarting.
    /// </summary>
    public void SetBgMusic()
    {
        if (StaticConstVariable.settings.bg)
        {
            bgSource.clip = MonoSingleton<ModuleManager>.Instance.resManager.LoadAudio("bg");
            bgSource.loop = true;
            if (!bgSource.isPlaying)
            {
                bgSource.Play();
            }
        }
        else
        {
            bgSource.Stop();
        }
    }

    public void CollectAllEffect()
    {
        MonoSingleton<ModuleManager>.Instance.poolManager.CollectObjectByKey(audioKey, audioContainer);
    }

    private void PlayAudio(string name)
    {
        // With effects off, no pooled object is taken at all.
        if (!StaticConstVariable.settings.tips)
        {
            return;
        }
        ModuleManager manager = MonoSingleton<ModuleManager>.Instance;
        GameObject go = manager.poolManager.CreateObject(audioKey, audioPrefab, audioContainer);
        go.GetComponent<AudioEffect>().PlayAudio(manager.resManager.LoadAudio(name));
    }

    /// <summary>
    /// Each wrapper below passes its clip name verbatim to ResManager.LoadAudio.
    /// </summary>
    public void PlayBuffAudio()
    {
        PlayAudio("Buff");
    }

    public void PlayCatchAudio()
    {
        PlayAudio("Catch");
    }

    public void PlayChainAudio()
    {
        PlayAudio("Chain");
    }

    public void PlayClass_getAudio()
    {
        PlayAudio("Class_get");
    }

    public void PlayClass_upAudio()
    {
        PlayAudio("Class_up");
    }

    public void PlayCoin_getAudio()
    {
        PlayAudio("Coin_get");
    }

    public void PlayCoin_increaingAudio()
    {
        PlayAudio("Coin_increaing");
    }

    public void PlayExplosionAudio()
    {
        PlayAudio("Explosion");
    }

    public void PlayFailAudio()
    {
        PlayAudio("Fail");
    }

    public void PlayHitAudio()
    {
        PlayAudio("Hit");
    }

    public void PlayLeveupAudio()
    {
        PlayAudio("Leveup");
    }

    public void PlayRage_jumpAudio()
    {
        PlayAudio("Rage_jump");
    }

    public void PlayRebornAudio()
    {
        PlayAudio("Reborn");
    }

    public void PlayWinAudio()
    {
        PlayAudio("Win");
    }

    public void Playbegin_daojishiAudio()
    {
        PlayAudio("begin_daojishi");
    }

    public void PlaydoublekillAudio()
    {
        PlayAudio("doublekill");
    }

    public void PlayfirstbloodAudio()
    {
        PlayAudio("firstblood");
    }

    public void PlaygodlikeAudio()
    {
        PlayAudio("godlike");
    }

    public void Playjieshu_daojishiAudio()
    {
        PlayAudio("jieshu_daojishi");
    }

    public void Playmegakill_sishaAudio()
    {
        PlayAudio("megakill_sisha");
    }

    public void PlaytriplekillAudio()
    {
        PlayAudio("triplekill");
    }

    public void Playwhickesick_wushaAudio()
    {
        PlayAudio("whickesick_wusha");
    }
}
