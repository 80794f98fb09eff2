/*
 * Runs the cipher box. While DataManager.dm.boxOpen is 0, a check click hides the button and opens
 * the cipher panel, whose UnLock sets boxOpen to 1 on the right combination. After that, each
 * click toggles the box between closed and open, swapping its sprite, showing or hiding the key
 * slot and flipping the button label to the next action.
 */
using UnityEngine;
using UnityEngine.UI;
public class BoxCipther : MonoBehaviour
{
    bool triggerStay;
    public Sprite boxSprite1;
    public Sprite boxSprite2;
    public GameObject key2Slot;
    /// <summary>
    /// Decides both the label shown on entry and which way the next click toggles; public, so it
    /// can start either way.
    /// </summary>
    public bool open;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            triggerStay = true;
            // Label picked on entry: unlock while boxOpen is 0, otherwise close or open according
            // to the current state.
            if (DataManager.dm.boxOpen==0)
                UIManager.ShowCheckButton("解锁");
            else
            {
                if (open)
                    UIManager.ShowCheckButton("关闭");
                else
                    UIManager.ShowCheckButton("打开");
            }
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
                // Read on every click, so once UnLock sets boxOpen the next click toggles the lid
                // instead of opening the panel again.
                if (DataManager.dm.boxOpen == 1)
                {
                    AudiaoManager.PlayToilet();
                    var spRender = GetComponent<SpriteRenderer>();
                    if (open)
                    {
                        open = false;
                        spRender.sprite = boxSprite1;
                        key2Slot.SetActive(false);
                        UIManager.SetCheckButtonText("打开");
                    }
                    else
                    {
                        open = true;
                        spRender.sprite = boxSprite2;
                        key2Slot.SetActive(true);
                        UIManager.SetCheckButtonText("关闭");
                    }
                }
                else
                {
                    // Hides the button first so this path cannot be taken again while the panel is
                    // up; if the panel is somehow already active, it throws instead of opening a
                    // second time.
                    UIManager.CloseCheckButton();
                    if (UIManager.uiM.cipherPanel.activeSelf)
                        throw new System.Exception("密码箱已经为active,但仍试图开启它,此时不应有任何可以再次打开密码箱的方式开放");
                    UIManager.OpenCiptherPanel();
                }
            }

        }
    }
}
