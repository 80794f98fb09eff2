/*
 * Runs as a persistent singleton that pulls the chromatic aberration, film grain and bloom
 * overrides out of one volume profile in Awake. It toggles them by phase: day turns all three off,
 * night turns film grain on and bloom off, and game over turns bloom on.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
public class PostManager : MonoBehaviour
{
    public static PostManager pm;
    public VolumeProfile camera2;
    public ChromaticAberration ca;
    public FilmGrain fg;
    public Bloom bl;
    private void Awake()
    {
        if(pm!=null)
        {
            Destroy(gameObject);
            return;
        }
        pm = this;
        DontDestroyOnLoad(gameObject);
        // TryGet fills each field from the profile; the static toggles then change these
        // components directly.
        camera2.TryGet<ChromaticAberration>(out ca);
        camera2.TryGet<FilmGrain>(out fg);
        camera2.TryGet<Bloom>(out bl);
    }
    public static void DayPost()
    {
        pm.ca.active=false;
        pm.fg.active = false;
        pm.bl.active = false;
    }
    public static void NightPost()
    {
        // Chromatic aberration is not touched here, so it keeps whatever state it had.
        pm.fg.active = true;
        pm.bl.active = false;
    }
    public static void GameOverPost()
    {
        pm.bl.active = true;
    }
}
