/*
 * Binds an Item to its UI Image; Show copies the item's sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class Slot : MonoBehaviour
{
    public Item item;
    public Image itemImgae;
    public void Show()
    {
        itemImgae.sprite = item.itemImage;
    }
}
