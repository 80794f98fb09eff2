/*
 * Lets the player use a bed while standing in its trigger: entering shows the check button and
 * leaving hides it. Each frame inside, a check click makes GameManager toggle between sleeping and
 * awake. A collect click calls PlayerWakeOnBed or PlayerLayOnBed, chosen by GameManager.gm.wakeUp.
 */
using UnityEngine;
public class Bed1 : MonoBehaviour
{
    /// <summary>
    /// Set only by the player entering or leaving; Update polls clicks only while it is true, so
    /// clicks made away from this bed are ignored here.
    /// </summary>
    bool triggerStay;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            triggerStay = true;
            UIManager.ShowCheckButton("睡觉");
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            triggerStay = false;
            UIManager.CloseCheckButton();
        }
    }
    private void Update()
    {
        if (triggerStay)
        {
            if (UIManager.CheckClick())
            {
                if (GameManager.gm.sleeping)
                {
                    GameManager.PlayerWake();
                }
                else
                {
                    GameManager.PlayerSleep();
                }
            }
            if (UIManager.CollectClick())
            {
                // Chooses by wakeUp, not by sleeping; both helpers move the player only while
                // sleeping, but each resets the collect button label in every case.
                if (GameManager.gm.wakeUp == false)
                    GameManager.PlayerWakeOnBed();
                else
                    GameManager.PlayerLayOnBed();
            }
        }
    }
}
