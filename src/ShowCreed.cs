/*
 * Shows a readable note from its trigger. The collect button carries collectText, and a press sets
 * creed3Build to 1, shows text in the item shower at size 20, and leaves the object active only if
 * isVisible.
 */
using UnityEngine;

public class ShowCreed : MonoBehaviour
{
    [TextAreaAttribute]
    public string text;
    public string collectText;
    public bool isVisible = false;
    private bool triggerStay = false;


    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            triggerStay = true;
            UIManager.ShowCollectButton(collectText);
        }
    }
    /// <summary>
    /// Stay re-arms triggerStay and re-shows the button if it was hidden while the Player is
    /// inside.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            triggerStay = true;
            if (!UIManager.uiM.collecButton.activeSelf)
                UIManager.ShowCollectButton(collectText);
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            triggerStay = false;
            UIManager.CloseCollectButton();
        }
    }

    private void Update()
    {
        if (triggerStay)
        {
            //点击或者按下Enter键都可以使用
            if (UIManager.CollectClick())
            {
                DataManager.dm.creed3Build = 1;

                UIManager.SetItemShowerTextSize(20);
                UIManager.ShowItemShower(text);
                // With isVisible false the object deactivates, which stops Update; with it true
                // the note stays and can be read again.
                gameObject.SetActive(isVisible);
            }

        }

    }

}
