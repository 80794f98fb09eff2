/*
 * Runs as a persistent singleton holding the global 2D light. Its static helpers set the light's
 * intensity to 1 for day, 0 for night and 0.1 while sleeping; GameManager calls them on each phase
 * change.
 */
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
public class LightManager : MonoBehaviour
{
    public static LightManager lm;
    public Light2D gloabalLight;

    private void Awake()
    {
        if (lm != null)
        {
            Destroy(gameObject);
            return;
        }
        lm = this;
        DontDestroyOnLoad(gameObject);
    }
    private void OnEnable()
    {
        gloabalLight.gameObject.SetActive(true);
    }

    public static void SetGlobalLightIntensity(float intensity)
    {
        // Goes through lm, so it throws if called before a LightManager has run Awake.
        lm.gloabalLight.intensity = intensity;
    }
    public static void OnDayLight()
    {
        SetGlobalLightIntensity(1);
    }
    public static void OnNightLight()
    {
        SetGlobalLightIntensity(0);
    }
    public static void SleepLight()
    {
        SetGlobalLightIntensity(0.1f);
    }
}
