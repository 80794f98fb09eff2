/*
 * Registers itself with GameManager on Awake. While the player stands in its trigger, it offers a
 * check button that opens the slot panel. OpenBookShelf slides the bookshelf, sets DataManager's
 * jewelIn to 1, asks the Bedroom2Manager to create its jewel event and removes item 13 from the
 * inventory.
 */
using UnityEngine;
using DG.Tweening;
public class BlueJewelSlot : MonoBehaviour
{
    public GameObject bookshelf;
    public GameObject SlotPanel;
    public Bedroom2Manager bed2M;
    private bool triggerStay;
    private void Awake()
    {
        GameManager.RegisterJewel(this);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            triggerStay = true;
            UIManager.ShowCheckButton("查看");
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        // Shows the button again if other code hid it while the player is still inside, so the
        // slot stays usable without leaving and re-entering.
        if (collision.gameObject.CompareTag("Player") && !UIManager.uiM.checkButton.activeSelf)
        {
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
            if (UIManager.CheckClick())
            {
                SlotPanel.SetActive(true);
            }
        }
    }
    public void OpenBookShelf()
    {
        // Moves the shelf 2 units along local x over 3 seconds; the blendable tween adds onto
        // other moves rather than replacing them.
        bookshelf.transform.DOBlendableLocalMoveBy(new Vector3(2, 0, 0), 3);
        // KitchenManager reads this flag to decide whether to spawn its huoChai item.
        DataManager.dm.jewelIn = 1;
        bed2M.CreateJewelEvent();
        DataManager.RemoveItemWithID(13);
    }
}
