/*
 * Desk lamp whose Light2D follows day and night every frame. Three seconds after start it rolls
 * once: at night, after diary0Num is set, it has a one-in-four chance to break. Breaking records
 * lightEvent, plays the crash and destroys the lamp.
 */
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

public class TaiDeng : MonoBehaviour
{
    private Light2D light2d;
    private float eventTime;
    bool isSafe;
    private void Start()
    {
        // A lamp already broken in saved data is removed on load.
        if (DataManager.dm.lightEvent == 1)
        {
            Destroy(gameObject);
        }
        light2d = GetComponent<Light2D>();
        eventTime = Time.time+3;
    }
    private void Update()
    {
        if (eventTime < Time.time && !isSafe)
        {
            // Random.Range(0, 4) returns 0 to 3, so 0 comes up one time in four.
            if (DataManager.dm.diary0Num != 0 && !(GameManager.gm.isDay) && Random.Range(0, 4) == 0)
            {
                DataManager.dm.lightEvent = 1;
                AudiaoManager.PlayCrashClip();
                light2d.enabled = false;
                Destroy(gameObject);
            }
            isSafe = true;
        }
        if (GameManager.gm.isDay)
            light2d.enabled = false;
        else
            light2d.enabled = true;
    }
}
