/*
 * Keeps one audio player alive across scenes and exposes static calls that play fixed clips. Awake
 * makes the first instance the shared one, adds seven AudioSources to its GameObject and routes
 * each to a mixer group. Every static method therefore needs that Awake to have run, or am is
 * null. Each Play method swaps the clip on a shared source and restarts it, which cuts off
 * whatever that source was playing. environSource is shared by toilet, flash and refrigerator
 * sounds, fxSource by the hand and TV events, bgmSource by toilet music and heartbeat, and
 * bgm2Source by background music, clock and crash.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudiaoManager : MonoBehaviour
{
    /// <summary>
    /// The surviving instance, set once in Awake and read by every static method.
    /// </summary>
    private static AudiaoManager am;
    public AudioClip step;
    public AudioClip handEvent;
    public AudioClip buttonClip;
    public AudioClip toiletClip;
    public AudioClip flash;
    public AudioClip toiletMusClip;
    public AudioClip doorClip;
    public AudioClip refrigeratorClip;
    public AudioClip tvEvent;
    public AudioClip[] bgmClips;
    public AudioClip clockClip;
    public AudioClip heartBeatClip;
    public AudioClip crashClip;
    private AudioSource source1;
    private AudioSource fxSource;
    private AudioSource buttonSource;
    private AudioSource environSource;
    private AudioSource bgmSource;
    private AudioSource bgm2Source;
    private AudioSource doorSource;
    public AudioMixerGroup stepM;
    public AudioMixerGroup fxM;
    public AudioMixerGroup buttonM;
    public AudioMixerGroup environM;
    public AudioMixerGroup doorM;
    private void Awake()
    {
        // A later copy, such as one in a reloaded scene, destroys its whole GameObject and stops,
        // so only the first instance and its sources remain.
        if (am != null)
        {
            Destroy(gameObject);
            return;
        }
        am = this;
        DontDestroyOnLoad(gameObject);
        source1 = gameObject.AddComponent<AudioSource>();
        // Mixer groups are read only here, so changing the public group fields after Awake does
        // not reroute any source.
        source1.outputAudioMixerGroup = stepM;
        fxSource = gameObject.AddComponent<AudioSource>();
        fxSource.outputAudioMixerGroup = fxM;
        buttonSource = gameObject.AddComponent<AudioSource>();
        buttonSource.outputAudioMixerGroup = buttonM;
        environSource = gameObject.AddComponent<AudioSource>();
        environSource.outputAudioMixerGroup = environM;
        bgmSource = gameObject.AddComponent<AudioSource>();
        // Both music sources use the effects group, so they share its volume with the hand and TV
        // sounds.
        bgmSource.outputAudioMixerGroup = fxM;
        bgm2Source = gameObject.AddComponent<AudioSource>();
        bgm2Source.outputAudioMixerGroup = fxM;
        doorSource = gameObject.AddComponent<AudioSource>();
        doorSource.outputAudioMixerGroup = doorM;
    }
    public static void PlayStep()
    {
        am.source1.clip = am.step;
        am.source1.Play();
    }
    public static void PlayHandEvent()
    {
        am.fxSource.clip = am.handEvent;
        am.fxSource.Play();
    }
    public static void PlayButton()
    {
        am.buttonSource.clip = am.buttonClip;
        am.buttonSource.Play();
    }
    public static void PlayToilet()
    {
        am.environSource.clip = am.toiletClip;
        am.environSource.Play();
    }
    public static void PlayFlash()
    {
        am.environSource.clip = am.flash;
        am.environSource.Play();
    }
    public static void PlayToiletBGM()
    {
        am.bgmSource.clip = am.toiletMusClip;
        am.bgmSource.loop = true;
        am.bgmSource.Play();
    }
    /// <summary>
    /// Stops bgmSource whatever clip it holds, including the heartbeat if that replaced the toilet
    /// music.
    /// </summary>
    public static void StopToiletBGM()
    {
        if (am.bgmSource.isPlaying)
            am.bgmSource.Stop();
    }
    public static void PlayHeartBeat()
    {
        am.bgmSource.clip = am.heartBeatClip;
        am.bgmSource.loop = true;
        am.bgmSource.Play();
    }
    public static void StopHeartBeat()
    {
        // This also stops toilet music, since both loops share bgmSource.
        am.bgmSource.Stop();
    }
    public static void PlayDoorSound()
    {
        am.doorSource.clip = am.doorClip;
        am.doorSource.Play();
    }
    public static void PlayRefrigeSound()
    {
        am.environSource.clip = am.refrigeratorClip;
        am.environSource.Play();
    }
    public static void PlayTvEvent()
    {
        am.fxSource.clip = am.tvEvent;
        am.fxSource.Play();
    }
    public static void PlayBGM()
    {
        // The int overload excludes the upper bound: with three clips the index is 0, 1 or 2. An
        // empty array gives 0, and the indexing then throws.
        int index = Random.Range(0, am.bgmClips.Length);
        am.bgm2Source.clip = am.bgmClips[index];
        am.bgm2Source.Play();
    }
    public static void PlayClock()
    {
        am.bgm2Source.clip = am.clockClip;
        am.bgm2Source.Play();
    }
    public static void PlayCrashClip()
    {
        am.bgm2Source.clip = am.crashClip;
        am.bgm2Source.Play();
    }
}
