/*
 * Toggles a drawer object with the check button while the player is in the trigger. Each click
 * plays a sound, and the label reads close while the drawer is shown and open while it is hidden.
 */
using UnityEngine;
public class TableController : MonoBehaviour
{
    public GameObject drawer;
    private bool triggerStay;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            triggerStay = true;
            string text;
            // The label is picked on entry from the drawer's current state, so re-entering shows
            // the right action.
            if (drawer.activeSelf)
                text = "关闭";
            else
                text = "打开";
            UIManager.ShowCheckButton(text);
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
                AudiaoManager.PlayToilet();
                drawer.SetActive(!drawer.activeSelf);
                // Reads the state after toggling, so the label names the next action.
                if (drawer.activeSelf)
                    UIManager.SetCheckButtonText("关闭");
                else
                    UIManager.SetCheckButtonText("打开");
            }
        }
    }
}
