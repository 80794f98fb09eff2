/*
 * Shows a picture and text in the item shower when the player checks it from inside the trigger.
 * With isDelta set, the first view also advances a story flag chosen by type: news for 1, creed4
 * for 2, and creed5Read for 3, which also removes the object. News later reads news and creed4
 * values of 1 and moves them to 2.
 */
using UnityEngine;

public class Draw2 : MonoBehaviour
{


    [HeaderAttribute("类型标记")]
    public int type;
    public bool isDelta;

    [TextArea]
    public string text;
    public Sprite draw2Sprite;

    private bool triggerStay = false;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            triggerStay = true;
            UIManager.ShowCheckButton("查看");
        }
    }
    /// <summary>
    /// Re-shows the check button if it has been deactivated while the Player is still inside.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            if (!UIManager.uiM.checkButton.activeSelf)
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
                if (isDelta)
                {
                    UIManager.ShowItemShower(draw2Sprite, text, true);
                    // Each flag moves from 0 to 1 only once. Later checks still show the picture
                    // but leave the flag alone; for example, news already at 1 or 2 skips this
                    // branch.
                    if (type == 1 && DataManager.dm.news == 0)
                    {
                        DataManager.dm.news = 1;
                        return;
                    }
                    if (type == 2 && DataManager.dm.creed4 == 0)
                    {
                        DataManager.dm.creed4 = 1;
                        return;
                    }
                    // Type 3 sets creed5Read and destroys the object, so it can be viewed only
                    // once.
                    if (type == 3)
                    {
                        DataManager.dm.creed5Read = 1;
                        Destroy(gameObject);
                    }

                }
                else
                {
                    UIManager.ShowItemShower(draw2Sprite, text);
                    // The non-delta path shows the sprite and text, then sets the shower's text to
                    // an empty string.
                    UIManager.SetItemShowerText("");
                }


            }

        }
    }
}
