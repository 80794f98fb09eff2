/*
 * Fires a one-time night event when the Player enters. If tvEvent is 0 and GameManager.gm.isDay is
 * false, it sets tvEvent to 1 and shows screenEvent with its sound. After 2 seconds it swaps
 * screenEvent for screenXuehua, plays audioS and hides gb.
 */
using UnityEngine;

public class ScreenEvent : MonoBehaviour
{
    public AudioSource audioS;
    public GameObject screenXuehua;
    public GameObject screenEvent;

    public GameObject gb;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            if (DataManager.dm.tvEvent == 0 && !GameManager.gm.isDay)
            {
                DataManager.dm.tvEvent = 1;
                screenEvent.SetActive(true);
                AudiaoManager.PlayTvEvent();
                // Invoke finds the target by its name string, so CloseScreenEvent must keep this
                // name.
                Invoke("CloseScreenEvent", 2);
            }
        }
    }

    void CloseScreenEvent()
    {
        screenEvent.SetActive(false);
        screenXuehua.SetActive(true);
        audioS.Play();
        gb.SetActive(false);
    }
}
