/*
 * Handles dragging and clicking an inventory slot. Starting a drag lifts the slot to its
 * grandparent so it draws outside the layout, makes it follow the pointer, and stops it blocking
 * raycasts. On release, the raycast therefore finds the object underneath rather than the slot
 * itself. OnEndDrag then acts on the hit object's name: a jewel panel, one of three cipher images,
 * another item to swap with, or anything else, which returns the slot to the inventory. Clicking
 * opens the item viewer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class ItemOnDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler ,IPointerClickHandler
{
    public Transform originalParent;
    public DoorCipher dc;
    private void Awake()
    {
        // FindWithTag returns the first active object tagged Items; every return to the inventory
        // reparents the slot here.
        originalParent = GameObject.FindWithTag("Items").transform;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        transform.SetParent(transform.parent.parent);
        transform.position = eventData.position;
        GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        GameObject target = eventData.pointerCurrentRaycast.gameObject;
        // This branch returns early, so raycast blocking is restored here as well as at the end.
        if (target == null)
        {
            //没有找到任何物体
            transform.SetParent(originalParent);
            GetComponent<CanvasGroup>().blocksRaycasts = true;
            return;
        }
        if (target.name.Equals("SlotPanel")) //搜到它上面是否有蓝宝石，有的话蓝宝石背景板
        {
            // Only the item with ID 13 is accepted; anything else goes back to the inventory.
            if (gameObject.GetComponent<Slot>().item.itemID == 13)
            {
                transform.SetParent(target.transform);
                transform.localPosition = Vector3.zero;
                RectTransform targetRect = target.GetComponent<RectTransform>();
                gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(targetRect.rect.width, targetRect.rect.height);
                // With raycastTarget off, the placed item no longer receives pointer events, so it
                // stays on the panel.
                transform.GetComponent<Image>().raycastTarget = false;
                GameManager.gm.blueJewelSlot.OpenBookShelf();
            }
            else
                transform.SetParent(originalParent);
        }
        else if (target != null && (target.name.Equals("Image1") || target.name.Equals("Image2") || target.name.Equals("Image3")))
        {//判断一下当前夹住的图片是否置换了物品，有的话丢掉被置换的物品
            // An item already in the cell goes back to the inventory before this one takes its
            // place, then the cipher is rechecked.
            ItemOnDrag replaced = target.GetComponentInChildren<ItemOnDrag>();
            if (replaced != null)
            {
                replaced.transform.SetParent(originalParent);
            }
            transform.SetParent(target.transform);
            transform.position = target.transform.position;
            dc = GameObject.FindWithTag("DoorCipher").GetComponent<DoorCipher>();
            dc.checkCipher();
        }
        else if (target != null && target.name.Equals("Item(Clone)"))
        {// 判断一下当前夹住的图片是否置换了物品，有的话替换它们的父物体
            // Swap: the dragged slot takes the target's parent and the target goes to the
            // inventory. Dropping A on B inside Image2 leaves A in Image2 and B in the bar.
            // Item(Clone) is the name Unity gives an instance of a prefab named Item.
            Transform targetParent = target.transform.parent;
            transform.SetParent(targetParent);
            target.transform.SetParent(originalParent);
            GameObject doorCipherPanel = GameObject.FindWithTag("DoorCipher");
            // Checked for null because a swap can happen with no cipher panel present.
            if (doorCipherPanel != null)
            {
                dc = doorCipherPanel.GetComponent<DoorCipher>();
                dc.checkCipher();
            }
        }
        else//什么都没找到
        {
            transform.SetParent(originalParent);
        }
        GetComponent<CanvasGroup>().blocksRaycasts = true;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Item item = gameObject.GetComponent<Slot>().item;
        if (item.itemID == 12)
        {
            // Opening the diary after diary0Num is set marks diary1In the first time.
            if (DataManager.dm.diary0Num != 0 && DataManager.dm.diary1In == 0) DataManager.dm.diary1In = 1;
            UIManager.SetItemShowerTextSize(16);
            // Shows the page of dirayList at dirayPage, with buttons for paging.
            UIManager.ShowItemShower(DataManager.dm.dirayList[DataManager.dm.dirayPage]);
            UIManager.ShowPageButton();
        }
        else
            UIManager.ShowItemShower(item.itemImage,item.itemInfo,item.itemName);
    }
}
