/*
 * Keeps the game's persistent state in a single object that survives scene loads: item counts,
 * door flags, pickup and event flags, flashlight charge, day or night, and the player's position.
 * It copies that state to and from PlayerPrefs. Awake stores the first instance in the static dm,
 * keeps it across scene loads and calls LoadGame, which reads the keys and then loads either the
 * saved scene or build index 1. SaveGame first pulls live values from GameManager's player and its
 * FlashLight. SetNumByID, RemoveItemWithID, SetItemBuild and AppendDiray all map the same integer
 * item IDs onto fields, so the numbering must match across them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class DataManager : MonoBehaviour
{
    /// <summary>
    /// Static handle used by every static method here and by other scripts. It is assigned only in
    /// Awake, so the static methods must not run before the first instance has woken.
    /// </summary>
    public static DataManager dm;
    [Header("玩家的位置")]
    public float playerX;
    public float playerY;
    /// <summary>
    /// Arrival position handed to the next scene. Awake starts it at (-100,-100), LoadGame rebuilds
    /// it from the saved coordinates, and DoorManager.SavePosition overwrites it with a DOOR_n
    /// constant just before a door changes scene.
    /// </summary>
    public Vector2 playerPosition;
    /// <summary>
    /// Build index of the saved scene. After LoadGame, -1 means no save was found, and LoadGame
    /// then opens build index 1.
    /// </summary>
    public int sceneIndex;

    /// <summary>
    /// Item counts that SetNumByID adds to by item ID: 0 is kitchenNum, 1 bedRoom1Key, 2 creedNum,
    /// 3 bedRoom2Key and 4 batteryNum.
    /// </summary>
    [Header("持有数据")]
    public int kitchenNum;
    public int bedRoom1Key;
    public int bedRoom2Key;
    public int creedNum;
    public int batteryNum;

    /// <summary>
    /// SetNumByID maps IDs 8 to 11 to diary0Num through diary3Num, 13 to blueJewel, 14 to huoChai,
    /// and 15 to 17 to tl_1 through tl_3.
    /// </summary>
    public int diary0Num;
    public int diary1Num;
    public int diary2Num;
    public int diary3Num;
    public int blueJewel;
    public int huoChai;
    public int tl_1;
    public int tl_2;
    public int tl_3;

    /// <summary>
    /// IDs 5 to 7 add to code1 through code3, and ID 12 adds to dirayNum.
    /// </summary>
    public int code1;
    public int code2;
    public int code3;
    public int dirayNum;

    [Header("手电数据")]
    public float flashPower;
    //switch状态
    public bool open;


    [Header("游戏时间轴数据")]
    public float gameTime;
    /// <summary>
    /// SaveGame refreshes this from GameManager.gm.isDay and stores it as an int where 0 means day
    /// and 1 means night.
    /// </summary>
    public bool isDay;

  
    [Header("每个门的位置")]
    public static Vector2 DOOR_0 = new Vector2(4.4f, -0.3f);
    public static Vector2 DOOR_1 = new Vector2(13.85f, 0);
    public static Vector2 DOOR_2 = new Vector2(4.24f, 0);
    public static Vector2 DOOR_3 = new Vector2(-1.6f, 0);
    public static Vector2 DOOR_4 = new Vector2(-2.65f, 0);
    public static Vector2 DOOR_5 = new Vector2(8.2f, 0);
    [Header("门是否是打开的")]
    public bool door0;
    public bool door1;
    public bool door2;
    public bool door3;
    public bool door4;
    public bool door5;

    //内部多功能变量
    //判断是否刷新一次         
    [Header("用于判断是否刷新物品")]
    public int code1Build;//密码1
    public int code2Build;//密码2
    public int code3Build;//密码3
    public int diary0Build;//日记本1
    public int diary1Build;//日记本2
    public int diary2Build;//日记本3
    public int diary3Build;//日记本4
    public int jewelBuild;//蓝色宝石
    public int creed3Build;//烛光

    /// <summary>
    /// One-off progress flags kept as ints and saved under their own field names. firstIn and
    /// firstNight default to 1 in LoadGame, and the rest default to 0.
    /// </summary>
    public int handEvent;
    public int firstIn;
    public int firstNight;
    public int tvEvent;

    public int lightEvent;

    public int refrigeratorOpen;
    public int boxOpen;
    public int strongBoxOpen;
    public int jewelIn;
    public int news;
    public int creed4;
    public int diary1In;
    public int creed5Read;
    public int gaoNengMode;

    /// <summary>
    /// Diary pages keyed by page number. The SortedDictionary keeps them in key order whatever
    /// order AppendDiray adds them in. Awake creates it empty, and SaveGame does not persist it.
    /// </summary>
    public SortedDictionary<int, string> dirayList;
    public int dirayPage;

    //测试用
    public bool testMode_clearSave;

    void Start()
    {
        
    }
    /// <summary>
    /// A later copy of this object destroys itself before it can touch dm. The surviving instance
    /// then sets its starting values and loads the save.
    /// </summary>
    void Awake()
    {
        if (dm != null)
        {
            //如果检测到第二个，那么自动销毁自己
            Destroy(gameObject);
            // Returning here stops the duplicate from overwriting dm and from running LoadGame,
            // which would load a scene a second time.
            return;
        }
        dm = this;
        DontDestroyOnLoad(gameObject);
        playerPosition = new Vector2(-100, -100);
        dirayList = new SortedDictionary<int, string>(); 
        // LoadGame relies on dm being assigned above, and it ends with SceneManager.LoadScene, so
        // the first instance's Awake always triggers a scene load.
        LoadGame();
    }


    #region 保存角色游戏数据
    /// <summary>
    /// Writes the current state to PlayerPrefs. GameManager.player must have a Rigidbody2D and a
    /// FlashLight. Position, scene index, day flag and flash power are read fresh from the scene
    /// first; every other value is written as it currently stands in dm.
    /// </summary>
    public static void SaveGame()
    {
        //PlayerPrefs是unity的API可以用来保存一些小数估的数据，比如保存角色状态
        
        //角色位置
        Rigidbody2D p = GameManager.player.GetComponent<Rigidbody2D>();
        dm.playerX = p.position.x;
        dm.playerY = p.position.y;
        PlayerPrefs.SetFloat("playerX", dm.playerX);//数据存在硬盘里
        PlayerPrefs.SetFloat("playerY", dm.playerY);//数据存在硬盘里
        // LoadGame later passes this build index straight to SceneManager.LoadScene.
        dm.sceneIndex = SceneManager.GetActiveScene().buildIndex;
        PlayerPrefs.SetInt("sceneIndex", dm.sceneIndex);

        //持有物品                                 
        PlayerPrefs.SetInt("kitchenNum", dm.kitchenNum);
        PlayerPrefs.SetInt("bedRoom1Key", dm.bedRoom1Key);
        PlayerPrefs.SetInt("bedRoom2Key", dm.bedRoom2Key);
        PlayerPrefs.SetInt("creedNum", dm.creedNum);
        PlayerPrefs.SetInt("batteryNum", dm.batteryNum);
        PlayerPrefs.SetInt("code1", dm.code1);
        PlayerPrefs.SetInt("code2", dm.code2);
        PlayerPrefs.SetInt("code3", dm.code3);
        dm.isDay = GameManager.gm.isDay;
        // Day is stored as 0 and night as 1. LoadGame converts it back by comparing with 0, so a
        // missing key reads as day.
        if (dm.isDay == true)
        {
            PlayerPrefs.SetInt("isDay", 0);
        }
        else
        {
            PlayerPrefs.SetInt("isDay", 1);
        }
        // PlayerPrefs has no bool type, so bools are written as 1 for true and 0 for false.
        PlayerPrefs.SetInt("batteryBuild", dm.batteryBuild ? 1 : 0);
       
        dm.flashPower = GameManager.player.GetComponent<FlashLight>().flashPower;
        PlayerPrefs.SetFloat("flashPower", dm.flashPower);                           //浮点类型

        PlayerPrefs.SetInt("door1", dm.door1 ? 1 : 0);
        PlayerPrefs.SetInt("door2", dm.door2 ? 1 : 0);
        PlayerPrefs.SetInt("door3", dm.door3 ? 1 : 0);
        PlayerPrefs.SetInt("door4", dm.door4 ? 1 : 0);
        PlayerPrefs.SetInt("door5", dm.door5 ? 1 : 0);
        PlayerPrefs.SetInt("door0", dm.door0 ? 1 : 0);
        PlayerPrefs.SetInt("code1Build", dm.code1Build);
        PlayerPrefs.SetInt("code2Build", dm.code2Build);
        PlayerPrefs.SetInt("code3Build", dm.code3Build);

        PlayerPrefs.SetInt("diary0Num", dm.diary0Num);
        PlayerPrefs.SetInt("diary0Build", dm.diary0Build);

        PlayerPrefs.SetInt("diary1Num", dm.diary1Num);
        PlayerPrefs.SetInt("diary1Build", dm.diary1Build);

        PlayerPrefs.SetInt("diary2Num", dm.diary2Num);
        PlayerPrefs.SetInt("diary2Build", dm.diary2Build);

        PlayerPrefs.SetInt("diary2Num", dm.diary2Num);
        PlayerPrefs.SetInt("diary2Build", dm.diary2Build);

        PlayerPrefs.SetInt("diary3Num", dm.diary3Num);
        PlayerPrefs.SetInt("diary3Build", dm.diary3Build);

        PlayerPrefs.SetInt("boxOpen", dm.boxOpen);

        PlayerPrefs.SetInt("handEvent", dm.handEvent);

        PlayerPrefs.SetInt("firstIn", dm.firstIn);
        PlayerPrefs.SetInt("firstNight", dm.firstNight);

        PlayerPrefs.SetInt("dirayNum", dm.dirayNum);
        PlayerPrefs.SetInt("tvEvent", dm.tvEvent);

        PlayerPrefs.SetInt("blueJewel", dm.blueJewel);
        PlayerPrefs.SetInt("jewelBuild", dm.jewelBuild);
        PlayerPrefs.SetInt("jewelIn", dm.jewelIn);
        PlayerPrefs.SetInt("strongBoxOpen", dm.strongBoxOpen);

        PlayerPrefs.SetInt("huoChai", dm.huoChai);
        PlayerPrefs.SetInt("tl_1", dm.tl_1);
        PlayerPrefs.SetInt("tl_2", dm.tl_2);
        PlayerPrefs.SetInt("tl_3", dm.tl_3);
        PlayerPrefs.SetInt("creed3Build", dm.creed3Build);

        PlayerPrefs.SetInt("news", dm.news);
        PlayerPrefs.SetInt("lightEvent", dm.lightEvent);
        PlayerPrefs.SetInt("creed4", dm.creed4);
        PlayerPrefs.SetInt("diary1In", dm.diary1In);

        PlayerPrefs.SetInt("creed5Read", dm.creed5Read);

        PlayerPrefs.SetInt("refrigeratorOpen", dm.refrigeratorOpen);

        // Flushes the written keys to disk now instead of waiting for the application to quit.
        PlayerPrefs.Save();

    }
    #endregion
    #region 载入角色游戏数据
    /// <summary>
    /// Reads each field back, using a default when its key is missing, then loads a scene. The
    /// defaults describe a new game: no items, doors closed, position (-100,-100) and sceneIndex
    /// -1.
    /// </summary>
    public static void LoadGame()
    {
        // With testMode_clearSave ticked in the Inspector, every key is deleted first, so each
        // read below returns its default.
        if (dm.testMode_clearSave)
        {
            PlayerPrefs.DeleteAll();
        }
        //玩家的位置
        dm.playerX = PlayerPrefs.GetFloat("playerX", -100);
        dm.playerY = PlayerPrefs.GetFloat("playerY", -100);
        dm.playerPosition = new Vector2(dm.playerX, dm.playerY);
        dm.sceneIndex = PlayerPrefs.GetInt("sceneIndex", -1);
        //初始持有物品
        dm.kitchenNum = PlayerPrefs.GetInt("kitchenNum", 0);
        dm.bedRoom1Key = PlayerPrefs.GetInt("bedRoom1Key", 0);
        dm.bedRoom2Key = PlayerPrefs.GetInt("bedRoom2Key", 0);
        dm.creedNum = PlayerPrefs.GetInt("creedNum", 0);

        dm.batteryNum = PlayerPrefs.GetInt("batteryNum", 0);
        dm.code1 = PlayerPrefs.GetInt("code1",0);
        dm.code2 = PlayerPrefs.GetInt("code2", 0);
        dm.code3 = PlayerPrefs.GetInt("code3", 0);
        //bool类型不存在，把他变成int类型然后让int判断
        dm.isDay = PlayerPrefs.GetInt("isDay", 0) == 0;
        // The default of 1 makes a new game read true, the same as the field's initialiser.
        dm.batteryBuild = (PlayerPrefs.GetInt("batteryBuild", 1) == 1) ? true : false;

        dm.flashPower = PlayerPrefs.GetFloat("flashPower",0);//从DM读数据到flashPower，
                                                             //同时如果GetFloat没有如下名字的数据就生成一个0数据

        dm.door1 = (PlayerPrefs.GetInt("door1",0) == 1) ? true : false;
        dm.door2 = (PlayerPrefs.GetInt("door2",0) == 1) ? true : false;
        dm.door3 = (PlayerPrefs.GetInt("door3",0) == 1) ? true : false;
        dm.door4 = (PlayerPrefs.GetInt("door4",0) == 1) ? true : false;
        dm.door5 = (PlayerPrefs.GetInt("door5", 0) == 1) ? true : false;

        dm.door0 = (PlayerPrefs.GetInt("door0", 0) == 1) ? true : false;

        //判断是否刷新过物品
        dm.code1Build = PlayerPrefs.GetInt("code1Build", 0);
        dm.code2Build = PlayerPrefs.GetInt("code2Build", 0);
        dm.code3Build = PlayerPrefs.GetInt("code3Build", 0);

        dm.diary0Num = PlayerPrefs.GetInt("diary0Num", 0);
        dm.diary0Build = PlayerPrefs.GetInt("diary0Build", 0);

        dm.diary1Num = PlayerPrefs.GetInt("diary1Num", 0);
        dm.diary1Build = PlayerPrefs.GetInt("diary1Build", 1);

        dm.diary2Num = PlayerPrefs.GetInt("diary2Num", 0);
        dm.diary2Build = PlayerPrefs.GetInt("diary2Build", 1);

        dm.diary3Num = PlayerPrefs.GetInt("diary3Num", 0);
        dm.diary3Build = PlayerPrefs.GetInt("diary3Build", 1);

        dm.handEvent = PlayerPrefs.GetInt("handEvent", 0);
        dm.boxOpen = PlayerPrefs.GetInt("boxOpen", 0);

        dm.firstIn = PlayerPrefs.GetInt("firstIn", 1);
        dm.firstNight = PlayerPrefs.GetInt("firstNight", 1);

        dm.dirayNum = PlayerPrefs.GetInt("dirayNum", 0);
        dm.tvEvent = PlayerPrefs.GetInt("tvEvent", 0);

        dm.blueJewel = PlayerPrefs.GetInt("blueJewel", 0);
        dm.jewelBuild = PlayerPrefs.GetInt("jewelBuild", 0);
        dm.jewelIn = PlayerPrefs.GetInt("jewelIn", 0);
        // The default here is the field's own value, so with no key strongBoxOpen keeps whatever
        // it already holds, such as its Inspector value.
        dm.strongBoxOpen = PlayerPrefs.GetInt("strongBoxOpen", dm.strongBoxOpen);

        dm.huoChai = PlayerPrefs.GetInt("huoChai", 0);
        dm.tl_1 = PlayerPrefs.GetInt("tl_1", 0);
        dm.tl_2 = PlayerPrefs.GetInt("tl_2", 0);
        dm.tl_3 = PlayerPrefs.GetInt("tl_3", 0);

        dm.creed3Build = PlayerPrefs.GetInt("creed3Build", 0);

        dm.news = PlayerPrefs.GetInt("news", 0);
        dm.lightEvent = PlayerPrefs.GetInt("lightEvent", 0);

        dm.creed4 = PlayerPrefs.GetInt("creed4", 0);

        dm.diary1In = PlayerPrefs.GetInt("diary1In", 0);

        dm.creed5Read = PlayerPrefs.GetInt("creed5Read", 0);

        dm.refrigeratorOpen = PlayerPrefs.GetInt("refrigeratorOpen", 0);

        dm.gaoNengMode = PlayerPrefs.GetInt("gaoNengMode", 0);

        // sceneIndex is -1 only when nothing was saved or the save was cleared. A new game then
        // starts at build index 1; otherwise the saved scene is reloaded, so its objects start
        // again and read the values just loaded.
        if (DataManager.dm.sceneIndex == -1)
        {
            //这里还加载本级场景目的是为了解决载入此脚本时执行的start是初始化的问题，最终让相关数据都正常复原
            //并且是为了防止第一次加载游戏数据为空的时候，马上有个场景把角色传送到-100,-100，这样相关数据就会有问题
            SceneManager.LoadScene(1);
        }
        else
        {
            SceneManager.LoadScene(dm.sceneIndex);
        }
    }
    #endregion


    /// <summary>
    /// Adds num to the count for an item ID. A negative num takes items away, and the result is
    /// never clamped; for example, ID 4 with num 1 raises batteryNum from 2 to 3. An unknown ID
    /// throws, so every new item ID needs a case here.
    /// </summary>
    public static void SetNumByID(int id, int num)
    {
        switch (id)
        {
            case 0:
                dm.kitchenNum = dm.kitchenNum + num;
                break;
            case 1:
                dm.bedRoom1Key = dm.bedRoom1Key + num;
                break;
            case 2:
                dm.creedNum = dm.creedNum+ num;
                break;
            case 3:
                dm.bedRoom2Key = dm.bedRoom2Key + num;
                break;
            case 4:
                dm.batteryNum = dm.batteryNum + num;
                break;
            case 5:
                dm.code1 = dm.code1 + num;
                break;
            case 6:
                dm.code2 = dm.code2 + num;
                break;
            case 7:
                dm.code3 = dm.code3 + num;
                break;
            case 8:
                dm.diary0Num = dm.diary0Num + num; 
                break;
            case 9:
                dm.diary1Num = dm.diary1Num + num;
                break;
            case 10:
                dm.diary2Num = dm.diary2Num + num;
                break;
            case 11:
                dm.diary3Num = dm.diary3Num + num;
                break;
            case 12:
                // Besides adding to dirayNum, this case shows a tutorial panel every time it runs.
                dm.dirayNum = dm.dirayNum + num;
                UIManager.ShowTeachPanel("你可以在物品栏中点击物品以查看详细信息，后续收集到的日记页会被添加到[日记本]物品当中。");
                break;
            case 13:
                dm.blueJewel = dm.blueJewel + num;
                break;
            case 14:
                dm.huoChai = dm.huoChai + num;
                break;
            case 15:
                dm.tl_1 = dm.tl_1 + num;
                break;
            case 16:
                dm.tl_2 = dm.tl_2 + num;
                break;
            case 17:
                dm.tl_3 = dm.tl_3 + num;
                break;

            default:
                throw new System.Exception("你正在添加的物品ID: "+id+",在DataManager中没有对应的数据格式,请检查被添加的物品代码,或者更新DataManger数据格式.");
                
       
    }
    }

    /// <summary>
    /// Sets the count for a used-up item to 0 rather than subtracting one. IDs 2, 4, 5, 6, 7, 12
    /// and 14 have no case, so they only log a warning and their counts are left unchanged.
    /// </summary>
    public static void RemoveItemWithID(int id)
    {
        //切换场景时，由于物品脚本上没有挂载DontDestroyOnLoad,所以被刷新，物品栏消失，场景数据不保存的话，再次加载预制体的时候就不会移除掉这个物品
        switch (id)
        {
            case 0:
                dm.kitchenNum = 0;
                break;
            case 1:
                dm.bedRoom1Key = 0;
                break;
            case 3:
                dm.bedRoom2Key = 0;
                break;
            case 8:
                dm.diary0Num = 0;
                break;
            case 9:
                dm.diary1Num = 0;
                break;
            case 10:
                dm.diary2Num = 0;
                break;
            case 11:
                dm.diary3Num = 0;
                break;
            case 13:
                dm.blueJewel = 0;
                break;
            case 15:
                dm.tl_1 = 0;
                break;
            case 16:
                dm.tl_2 = 0;
                break;
            case 17:
                dm.tl_3 = 0;
                break;
            default:

                Debug.Log("Warning: 没有对应的物品");
                break;


        }
    }

    
    
    /// <summary>
    /// Marks a placed pickup as taken so that it is not spawned again. IDs 5 to 7 set their code
    /// flag in the if chain and then also reach the switch default, so they log as well. IDs 8 to
    /// 11 and 13 set their flags inside the switch.
    /// </summary>
    public static void SetItemBuild(int id)
    {
       
        //相当于注册已经拾取过这个物品了，
         //其相关数据就会更新
        if (id == 5)
        {
            dm.code1Build = 1;
        }
        else if (id == 6)
        {
            dm.code2Build = 1;
        }
        else if (id == 7)
        {
            dm.code3Build = 1;
        }
        switch (id)
        {
            case 8:
                dm.diary0Build = 1;
                break;

            case 9:
                dm.diary1Build = 1;
                break;

            case 10:
                dm.diary2Build = 1;
                break;

            case 11:
                dm.diary3Build = 1;
                break;

            case 13:
                dm.jewelBuild = 1;
                break;

            default:

                Debug.Log("传入的ID没有对应的刷新物品数据" + id);
                break;


        }
    }

    /// <summary>
    /// Saved and loaded as a 1 or 0 int like the other bools, and starts true both here and through
    /// LoadGame's default.
    /// </summary>
    public bool batteryBuild = true;

    /// <summary>
    /// Adds the diary pages for an item ID under fixed page keys: 12 adds pages 0 and 1, 8 adds 2,
    /// 9 adds 3 and 4, 10 adds 5 and 6, and 11 adds 7. SortedDictionary.Add throws
    /// ArgumentException when a key is already present, so each ID can be added only once per run.
    /// </summary>
    public static void AppendDiray(int id)
    {
        switch (id)
        {
            case 8:
                // Each page is a heading line joined to its text with Environment.NewLine.
                dm.dirayList.Add(2, "2020年4月1日" + System.Environment.NewLine + "无论人的灵魂是否真的存在，我都会去试着尝试一下，十年来我饱受思想折磨，且无法与任何人分担，我原本认为，时间会把一切冲淡，我会拥有一个正常的生活，但是现在我的状况显然不是这么回事。");
                break;
            case 9:
                dm.dirayList.Add(3, "2020年4月2日" + System.Environment.NewLine + "我怀疑我家里进了小偷，因为我准备的东西不见了！可是为什么我桌上的现金没有被带走？");
                dm.dirayList.Add(4, "2020年4月3日" + System.Environment.NewLine + "我在前段时间已经准备好了仪式需要的所有材料，我清楚的记得它们的位置，可是昨天我去拿的时候却怎么也找不到，当我晚上回家时，我看到它们就在原本的位置放着，也许是我白天没有认真的找。");
                break;
            case 10:
                dm.dirayList.Add(5, "2020年4月4日" + System.Environment.NewLine + "我在家设有一个秘密的用来悼念我父母的位置，因为我不想把这些吓人的东西摆在我的客厅！现在看来，那个地方是进行此仪式的最佳地点，不会担心被任何人打扰...");
                dm.dirayList.Add(6, "2020年4月5日" + System.Environment.NewLine + "我试过了，这一切都是假的，我就要搬家了，去一个没人认识我的地方，希望这能减轻我的罪恶感。");
                break;
            case 11:
                dm.dirayList.Add(7, "2020年4月10日" + System.Environment.NewLine + "我的父母告诉我，他们不怪我，他们说没有给我一个美好的童年，爸爸说他总是对着妈妈和我发脾气，他很不对，他希望我能好好的生活下去，忘掉我对他们做出的罪行。");
                break;
            case 12:
                dm.dirayList.Add(0, "2020年3月25日" + System.Environment.NewLine + "我有一个无法与任何人分享的秘密，它始终折磨着我，令我在夜晚始终感到不安。");
                dm.dirayList.Add(1, "2020年3月27日" + System.Environment.NewLine + "今天惠微笑着递给我一张纸条，我在回家之后看了里面的内容，我就知道，这一定不会是那种又老又土的情书。在她眼中，我就是个手上沾满血的人。");

                break;
            default:
                Debug.LogWarning("没有对应的日记物品id'");
                break;
        }
    }
}
