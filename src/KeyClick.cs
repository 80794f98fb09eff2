/*
 * Lets the player pick up a key from its trigger. A collect press adds item to the inventory,
 * marks it unlocked in DataManager, shows a fixed dialog with 3.5f passed and destroys the object.
 * Unlike Collectable, it adds no diary entry.
 */
using UnityEngine;

public class KeyClick : MonoBehaviour
{
    public Item item;
    private bool triggerStay = false;


    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            triggerStay = true;
            // Uses the overload with no argument, so no label is passed for the button.
            UIManager.ShowCollectButton();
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
                //添加物体
                CollectItem();
                UIManager.ShowDialog("一把钥匙,我得试试它能开哪扇门,这是老套的游戏的惯用套路", 3.5f);
                //销毁游戏物体
                Destroy(gameObject);
            }

        }

    }

    private void CollectItem()
    {
        ItemManager.AddItem(item);//添加到背包中
        DataManager.SetNumByID(item.itemID, 1);//设置已经解锁该物品
    }
}
