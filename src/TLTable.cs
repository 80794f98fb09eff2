/*
 * Runs the ritual table that ends the game. The check button appears only once DataManager holds
 * all three tl items. A click with both candles lit shows the tl object and sets deadlines:
 * candle1 goes out after 3 seconds, candle2 after 6, and GameManager.FinishGame runs after 8.
 */
using UnityEngine;

public class TLTable : MonoBehaviour
{
    public GameObject candle1;
    public GameObject candle2;
    public GameObject tl;
    /// <summary>
    /// True from a successful click until Finish runs; it keeps the timers checked each frame even
    /// after the player leaves.
    /// </summary>
    bool isFinish;
    float finishTime;
    float candleTime;
    private bool triggerStay;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            triggerStay = true;
            // Exit uses the same test, so it hides only a button this table showed.
            if(DataManager.dm.tl_1!=0&&DataManager.dm.tl_2!=0&&DataManager.dm.tl_3!=0)
                UIManager.ShowCheckButton("放置");
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            triggerStay = false;
            if (DataManager.dm.tl_1 != 0 
                && DataManager.dm.tl_2 != 0 
                && DataManager.dm.tl_3 != 0)
                UIManager.CloseCheckButton();
        }
    }
    private void Update()
    {
        if(triggerStay)
        {
            if (UIManager.CheckClick())
            {
                // A further click while both candles are still lit restarts all deadlines from
                // that moment.
                if(candle1.activeSelf&&candle2.activeSelf)
                {
                    tl.SetActive(true);
                    isFinish = true;
                    // The timers are absolute Time.time deadlines: clicked at t=10, candle1 goes
                    // out after 13, candle2 after 16 and Finish runs after 18.
                    finishTime = Time.time + 8;
                    candleTime = Time.time + 6;
                }
                else
                {
                    UIManager.ShowDialog("得先点燃蜡烛，才能进行仪式。",true);
                }
            }

        }
        if(isFinish)
        {
            if(finishTime<Time.time)
            {
                // Cleared before Finish so the game-end call happens once.
                isFinish = false;
                Finish();
            }
            // The candle branches are checked every frame until Finish; once past candleTime, only
            // candle2 is switched off, since candle1 went out in the earlier window.
            if(candleTime<Time.time)
            {
                candle2.SetActive(false);
            }
            else if(candleTime-3<Time.time)
            {
                candle1.SetActive(false);
            }
        }
    }
    void Finish()
    {
        GameManager.gm.FinishGame();
    }
}
