/*
 * Lets the player light a candle at night. The check button is shown and hidden only when it is
 * not day. A click shows the candle object if DataManager.dm.huoChai is nonzero, and otherwise
 * shows a dialog line.
 */
using UnityEngine;
public class Candles : MonoBehaviour
{
    public GameObject candle;
    private bool triggerStay;
    private void Start()
    {
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            triggerStay = true;
            // The day test happens only on entry and exit; Update does not test isDay, so by day
            // it still polls CheckClick while the player is inside.
            if (!GameManager.gm.isDay)
            {
                UIManager.ShowCheckButton("点燃");
            }
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            triggerStay = false;
            if (!GameManager.gm.isDay)
            {
                UIManager.CloseCheckButton();
            }
        }
    }
    private void Update()
    {
        if (triggerStay)
        {
            if (UIManager.CheckClick())
            {
                // Any nonzero value passes, and nothing here lowers it, so lighting a candle does
                // not use it up.
                if (DataManager.dm.huoChai != 0)
                {
                    AudiaoManager.PlayClock();
                    candle.SetActive(true);
                }
                else
                {
                    UIManager.ShowDialog("我得想办法弄到火。", true);
                }
            }
        }
    }
}
