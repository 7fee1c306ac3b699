using UnityEngine;

/// <summary>
/// Music and sounds by index. f_Init sets the instance that every static f_ call plays through;
/// each kind of sound has its own AudioSource.
/// </summary>
public class C_Audio : MonoBehaviour
{
    [SerializeField] private AudioClip[] ma_music;
    [SerializeField] private AudioClip[] ma_sound;
    [SerializeField] private AudioSource mh_music;
    [SerializeField] private AudioSource mh_oneShot;
    [SerializeField] private AudioSource mh_oneShotBg;
    [SerializeField] private AudioSource mh_loop;
    [SerializeField] private AudioSource mh_loopVolume;
    [SerializeField] private AudioSource mh_period;

    private static C_Audio mc_audio;
    private float _period;
    private float _timePeriod;

    public void f_Init()
    {
        mc_audio = this;
    }

    /// <summary>
    /// Track 0 is the menu music, 1 to 9 the stages.
    /// </summary>
    public static void f_PlayMusic(int id)
    {
        mc_audio.mh_music.clip = mc_audio.ma_music[id];
        mc_audio.mh_music.loop = true;
        mc_audio.mh_music.Play();
    }

    public static void f_PlayOneShot(int id)
    {
        mc_audio.mh_oneShot.PlayOneShot(mc_audio.ma_sound[id]);
    }

    public static void f_PlayOneShotBg(int id, float volume)
    {
        mc_audio.mh_oneShotBg.clip = mc_audio.ma_sound[id];
        mc_audio.mh_oneShotBg.volume = volume;
        mc_audio.mh_oneShotBg.Play();
    }

    public static void f_StopOneShotBg()
    {
        mc_audio.mh_oneShotBg.Stop();
    }

    public static void f_PlayLoop(int id)
    {
        mc_audio.mh_loop.clip = mc_audio.ma_sound[id];
        mc_audio.mh_loop.loop = true;
        mc_audio.mh_loop.Play();
    }

    public static void f_StopLoop()
    {
        mc_audio.mh_loop.Stop();
    }

    public static void f_SetLoopVolume(int id, float volume)
    {
        mc_audio.mh_loopVolume.clip = mc_audio.ma_sound[id];
        mc_audio.mh_loopVolume.volume = volume;
        mc_audio.mh_loopVolume.loop = true;
    }

    public static void f_PlayLoopVolume()
    {
        mc_audio.mh_loopVolume.Play();
    }

    public static void f_StopLoopVolume()
    {
        mc_audio.mh_loopVolume.Stop();
    }

    /// <summary>
    /// Picks the period sound and how many seconds one play of it lasts.
    /// </summary>
    public static void f_SetPeriod(int id, float seconds)
    {
        mc_audio.mh_period.clip = mc_audio.ma_sound[id];
        mc_audio._period = seconds;
    }

    /// <summary>
    /// Called every frame while rubbing: starts the sound again only when it is not playing or its
    /// period has run out since it last started.
    /// </summary>
    public static void f_PlayPeriod()
    {
        if (!mc_audio.mh_period.isPlaying || Time.time - mc_audio._timePeriod > mc_audio._period)
        {
            mc_audio._timePeriod = Time.time;
            mc_audio.mh_period.Play();
        }
    }

    public static void f_StopPeriod()
    {
        mc_audio.mh_period.Stop();
    }
}
