/*
 * Lets the player pick up a creed item from its trigger. The collect button appears while the
 * Player overlaps it, and a press adds the item to the inventory, marks it unlocked, shows a fixed
 * message in the item shower and destroys the object.
 */
using UnityEngine.EventSystems;
using UnityEngine;

/// <summary>
/// 信念物品收集
/// </summary>
public class Creed : MonoBehaviour
{

    public Item creed;//描述物体
    private bool triggerStay = false;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            triggerStay = true;
            UIManager.ShowCollectButton("拾取");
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
                // The size is set before CollectItem so that the message shown there uses it.
                UIManager.SetItemShowerTextSize(20);
                CollectItem();

            }

        }

    }

    private void CollectItem()
    {
        ItemManager.AddItem(creed);//添加到背包中
        DataManager.SetNumByID(creed.itemID, 1);//设置已经解锁该物品
        UIManager.ShowItemShower("我成功了,但是我却不敢面对结果.");
        //销毁游戏物体
        Destroy(gameObject);
    }
}
