/*
 * Lets the player pick up a world object while standing in its trigger. Entering shows the collect
 * button, and a collect press records the item in DataManager, and also adds it to the inventory
 * unless cancelShowInItem is set. The press then shows a dialog and destroys the object.
 * triggerStay is set by the trigger callbacks and gates the per-frame check in Update.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 日记收集物
/// </summary>
public class Collectable : MonoBehaviour
{
    public Item item;//描述物体

    /// <summary>
    /// Passed through to ShowDialog with whichever text ends up being shown.
    /// </summary>
    public bool isMove = false;
    public string showString;//显示的内容

    public string[] showStrings;//显示的内容数组

    public string[] showTexts;//显示的文本数组

    public bool cancelShowInItem = false;//取消显示到日记中

    /// <summary>
    /// True while the Player is inside the trigger; Update only polls for the collect press while
    /// it holds.
    /// </summary>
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
                //添加物体
                if (cancelShowInItem == true)
                {

                    CollectDiary();
                }
                else
                {

                    CollectItem();
                }
                //如果随机展示的显示数组不为空
                if (showStrings.Length != 0)
                {

                    // A random entry of showStrings replaces the inspector's showString; with
                    // three entries Random.Range(0, 3) picks index 0, 1 or 2.
                    showString = showStrings[Random.Range(0, showStrings.Length)];
                }
                //如果现实的数组不为空,那么就走数组,否则直走单个
                if (showTexts.Length != 0)
                {
                    // A non-empty showTexts is shown instead, with 2.5f passed alongside, and
                    // showString, including any random pick above, is then not used.
                    UIManager.ShowDialog(showTexts, 2.5f, isMove);
                }
                else
                    UIManager.ShowDialog(showString, isMove);

                //销毁游戏物体
                Destroy(gameObject);
            }

        }

    }

    private void CollectItem()
    {
        ItemManager.AddItem(item);//添加到背包中

        if (item.itemID == 4) //如果是电池
        {
            DataManager.dm.batteryBuild = false;
        }
        DataManager.AppendDiray(item.itemID);//添加到日记
        DataManager.SetItemBuild(item.itemID);//显示日记
        DataManager.SetNumByID(item.itemID, 1);//设置已经解锁该物品
    }//收集详解物品到物品清单中
    /// <summary>
    /// Unlike CollectItem, this records the diary entry and the unlock flag without adding to the
    /// inventory or touching batteryBuild.
    /// </summary>
    private void CollectDiary()
    {
        DataManager.SetItemBuild(item.itemID);//显示日记
        DataManager.AppendDiray(item.itemID);//添加到日记
        DataManager.SetNumByID(item.itemID, 1);//设置已经解锁该物品

    }//收集日记

}
