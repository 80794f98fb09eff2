/*
 * Shows a fixed dialog line each time the player presses check while inside this object's trigger.
 * The check button appears on enter and is hidden on exit.
 */
using UnityEngine;

public class Draw1 : MonoBehaviour
{

    /// <summary>
    /// Set and cleared only by the Player's trigger enter and exit; Update ignores input while it
    /// is false.
    /// </summary>
    private bool triggerStay = false;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            triggerStay = true;
            UIManager.ShowCheckButton("查看");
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
            //点击或者按下Enter键都可以使用
            if (UIManager.CheckClick())
            {

                UIManager.ShowDialog("这幅画看起来很丑,但是也许它有什么含义?");
            }

        }
    }

}
