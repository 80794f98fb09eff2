/*
 * A door trigger that either takes the player to another scene or, while closed, opens with a key
 * item or a cipher panel. Start copies the door's open flag from DataManager by doorID. The
 * trigger callbacks show the check button and keep triggerStay up to date, and Update acts on a
 * click only while triggerStay is true. Going through a door saves the arrival position for this
 * doorID, plays a sound and asks GameManager to load the target scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class DoorManager : MonoBehaviour
{
    [Header("开启这扇门需要的物品ID")]
    public int itemID;
    public int doorID;

    [Header("密码门")]
    public bool isCipher;//是否是密码门
    public bool isOpen; //刚开始是否是打开的

    // Start is called before the first frame update
    void Start()
    {
        // A doorID outside 0 to 5 matches no case, so isOpen keeps its Inspector value.
        switch (doorID)
        {
            case 0:
                isOpen = DataManager.dm.door0;
                break;
            case 1:
                isOpen = DataManager.dm.door1;
                break;
            case 2:
                isOpen = DataManager.dm.door2;
                break;
            case 3:
                isOpen = DataManager.dm.door3;
                break;
            case 4:
                isOpen = DataManager.dm.door4;
                break;
            case 5:
                isOpen = DataManager.dm.door5;
                break;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        
        // Only the object tagged Player brings up the button; the label depends on whether the
        // door is open.
        if (other.gameObject.CompareTag("Player"))
        {
            
            triggerStay = true;
            if (isOpen)
            {
                UIManager.ShowCheckButton("进入");
                
            }
            else
            {
               
                UIManager.ShowCheckButton("开门");
            }
        }
    }
    void OnTriggerStay2D(Collider2D collision)
    {
        //玩家关掉此按钮还在的话会重新打开

        if (collision.gameObject.CompareTag("Player"))
        {
            // Shows the button again only while it is hidden and the player is still inside, for
            // example after Update hid it.
            if (!UIManager.uiM.checkButton.activeSelf)
            {
                triggerStay = true;
                if (isOpen)
                {
                    UIManager.ShowCheckButton("进入");

                }
                else
                {

                    UIManager.ShowCheckButton("开门");
                }
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
             // Clearing triggerStay here stops Update from reacting to clicks once the player has
             // left.
             triggerStay = false;
            //按钮隐藏
            UIManager.CloseCheckButton();
        }

    }

    //开门用
    bool triggerStay;
    /// <summary>
    /// Runs its logic only while the player is inside and the check button is clicked. An open door
    /// is entered, a cipher door opens its panel, and any other closed door looks for its key in
    /// the inventory.
    /// </summary>
    void Update()
    {
        //触发之后可以调出密码面板或者做开门操作
        if (triggerStay)
        {
            if (UIManager.CheckClick())
            {
                if (isOpen == true)
                {
                    //前往对面的场景
                    EnterDoor();
                    // The return ends Update right after the scene load request, so nothing after
                    // it runs in this frame.
                    return;//如果不执行return,那么EnterDoor结束后面的代码执行
                          //这就导致,多场景切换,数据出现问题
                }
                else
                {
                  if (isCipher)
                    {
                        UIManager.SetDoorCipherPanel(true);
                    }
                    else
                    {
                        // The button is hidden before the search; OnTriggerStay2D shows it again
                        // later if the player stays.
                        UIManager.CloseCheckButton();
                        ItemList temp = ItemManager.im.itemList;
                        // The first inventory entry with the required itemID is used up, both in
                        // the inventory and in DataManager.
                        for (int j = 0; j < temp.itemList.Count; j++)
                        {
                            if (temp.itemList[j].itemID == itemID)
                            {
                                ItemManager.RemoveItem(itemID);
                                //用于清除数据//如果没有加载游戏登出新场景，
                                //加载游戏会带上保存的items数据，而这些数据是没有清除该物品
                                //的,所以必须提前清除物品的持有数值
                                
                                DataManager.RemoveItemWithID(itemID);
                               
                                OpenDoor();
                                
                                //钥匙没有对应的门，所以用钥匙能开的门进行对应赋值
                                switch(doorID)
                                {
                                    // A key marks both sides of a door pair as open: door 0 also
                                    // opens 1, door 2 also opens 3, and door 4 also opens 5. Other
                                    // door IDs set no saved flag here.
                                    case 0:
                                        DataManager.dm.door0 = true;
                                        DataManager.dm.door1 = true;
                                        break;
                                    case 2:
                                        DataManager.dm.door2 = true;
                                        DataManager.dm.door3 = true;
                                        break;
                                    case 4:
                                        DataManager.dm.door4 = true;
                                        DataManager.dm.door5 = true;
                                        break;
                                }
                                UIManager.ShowDialog("这扇门打开了",true);
                                EnterDoor();//用钥匙开门后直接进入房间
                                return;
                            }
                        }
                        // Reached only when no inventory entry matched itemID.
                        UIManager.ShowDialog("我需要找到钥匙才能打开它");
                    }
                }
               
            }
        }
    }

    /// <summary>
    /// SavePosition has to run before the load, so that the next scene finds the arrival point in
    /// DataManager.dm.playerPosition.
    /// </summary>
    void EnterDoor()
    {
        AudiaoManager.PlayDoorSound();
        SavePosition();//保存进门位置
        //前往对面的场景
        GameManager.LoadSceneByDoorId(doorID);
    }
    void SavePosition()
    {
        // For example, doorID 2 stores DOOR_2, which is (4.24, 0). IDs outside 0 to 5 leave the
        // earlier position in place.
        switch (doorID)
        {
            case 0:
                DataManager.dm.playerPosition = DataManager.DOOR_0;
                break;
            case 1:
                DataManager.dm.playerPosition = DataManager.DOOR_1;
                break;
            case 2:
                DataManager.dm.playerPosition = DataManager.DOOR_2;
                break;
            case 3:
                DataManager.dm.playerPosition = DataManager.DOOR_3;
                break;
            case 4:
                DataManager.dm.playerPosition = DataManager.DOOR_4;
                break;
            case 5:
                DataManager.dm.playerPosition = DataManager.DOOR_5;
                break;
        }
        
    }
    /// <summary>
    /// Changes only this instance; the caller sets the saved door flags separately.
    /// </summary>
    public void OpenDoor()
    {
        isOpen = true;
    }
}
