/*
 * Runs as a persistent singleton for the day/night cycle, sleeping, the night nightmare, the
 * random night sound and scene loading by door id. Start takes isDay from DataManager, then
 * applies day or night lighting, post effects and flashlight. Each Update plays the night sound
 * timer, advances the sleep timer (20 seconds asleep at night brings morning) and then runs the
 * nightmare logic. The static helpers used by beds, doors and the jewel slot go through gm and the
 * static player object, so both must be set before those helpers run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Cinemachine;
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; later copies destroy themselves, so every static helper reaches the
    /// one surviving instance across scene loads.
    /// </summary>
    public static GameManager gm;
    public static int playerLayer;
    /// <summary>
    /// Dereferenced by OnDay, OnNight, SavePlayerFlashOnScene and the sleep helpers, so it must
    /// hold the player before any of them runs.
    /// </summary>
    public static GameObject player;

    //游戏时间与游戏时间段
    public float gameTime;
    /// <summary>
    /// Flipped only by OnDay and OnNight here; the sleep timer, nightmare logic and night sound all
    /// check it.
    /// </summary>
    public bool isDay;

    [Header("怪物逻辑数据")]
    private float secondsCount;
    private int ghostSeconds;
    public bool ghostAppear;//怪物是否出现
    public float ghostProbability;
    public int ghostPerProb=3;
    public float ghostAppearTime;//怪物出现时间
    public float ghostAppearTimeMax=4;
    public bool ghostAppearNow;

    //人在睡着后，未到第二天之前会突然出现噩梦概率，无法和噩梦交互直接死去
    public GameObject nightmarePrefab;
    /// <summary>
    /// The live nightmare instance; destroyed when the player is alert in bed or when day comes.
    /// </summary>
    GameObject nightmare;
    /// <summary>
    /// Percent chance on a 1 to 100 roll. It grows by nightmarePerProb at each roll while asleep,
    /// and falls by 4 per second while alert; for example, three rolls at 3 each give 9, so a roll
    /// succeeds on values up to 9.
    /// </summary>
    public float nightmareProbability;
    public int nightmarePerProb=3;
    public bool nightmareAppear;
    private float secondsCount2;
    /// <summary>
    /// Sleep-seconds threshold for the next roll; raised by 2 at each roll, so rolls happen about
    /// every 2 seconds asleep.
    /// </summary>
    private int nightmareSeconds;
    /// <summary>
    /// Seconds the nightmare has been present; once it reaches nightmareAppearTimeMax (7 by
    /// default), the player dies.
    /// </summary>
    public float nightmareAppearTime;
    public float nightmareAppearTimeMax=7;
    /// <summary>
    /// Set when the nightmare kills, so GameOver and the game-over post effect are triggered once.
    /// </summary>
    public bool nightmareAppearNow;

    [Header("睡觉数据")]
    //睡觉后进入后半夜阶段
    public bool sleeping;
    /// <summary>
    /// While sleeping, true stops the sleep timer and makes Ghost lower nightmareProbability and
    /// remove the nightmare.
    /// </summary>
    public bool wakeUp;
    /// <summary>
    /// True during the 2-second delay after sleeping by day; PlayerWake returns early while it is
    /// set.
    /// </summary>
    public bool sleepOnDay;

    //场景物件数据交换
    public BlueJewelSlot blueJewelSlot;//已获得蓝宝石时应打开书柜

    //震动源
    private CinemachineImpulseSource  impulseSource;

    //玩家是否可以移动
    public bool playerMove = true;
    public bool playerMoveDialog = true;

    public void Awake()
    {
        if(gm!=null)
        {
            Destroy(gameObject);
            return;
        }
        playerLayer = LayerMask.NameToLayer("Player");
        gm = this;
        DontDestroyOnLoad(gameObject);
    }
    private void Start()
    {
        impulseSource = GetComponent<CinemachineImpulseSource>();
        // The phase comes from DataManager, not from this object's own serialized value.
        isDay = DataManager.dm.isDay;
        FirstInEvent();
        if (isDay)
            OnDay();
        else
            OnNight();
    }
    /// <summary>
    /// 通过场景内的门的ID切换场景
    /// </summary>
    /// <param name="index"></param>
    public static void LoadSceneByDoorId(int index)
    {
        // Flashlight power and on/off state are written to DataManager before the scene changes.
        gm.SavePlayerFlashOnScene();
        int targetIndex = 0;
        // Ids 0, 2 and 4 load build indices 2, 3 and 4, and ids 1, 3 and 5 all load index 1; an
        // unknown id throws before anything loads.
        switch (index)
        {
            case 0:
                targetIndex = 2;
                break;
            case 1:
                targetIndex = 1;
                break;
            case 2:
                targetIndex = 3;
                break;
            case 3:
                targetIndex = 1;
                break;
            case 4:
                targetIndex = 4;
                break;
            case 5:
                targetIndex = 1;
                break;
            default:
                throw new System.Exception("请检查门脚本的ID设置,你的ID无法对应: " + index);
        }
        SceneManager.LoadScene(targetIndex);
    }


    public static void GameOver(string dieReasonText)
    {
        UIManager.ShowGameOverPanel(dieReasonText);
    }
    private void Update()
    {
        PlayBGM();
        if (Input.GetButtonDown("OpenItem"))
        {
            UIManager.SwitchItemPanel();
        }
        // The timer runs only at night, asleep and not alert; for example, after 10 seconds the
        // bar shows 10/20 = 0.5.
        if (sleeping == true && isDay == false
            &&wakeUp==false)
        {
            if (gameTime < 20)
            {
                gameTime += Time.deltaTime;
                UIManager.SetPrograss(gameTime / 20);
            }
            else
            {
                // OnDay runs first so that isDay is already true inside PlayerWake and the night
                // light is not applied; gameTime is then reset for the next night.
                OnDay();
                PlayerWake();
                gameTime = 0;
                DataManager.dm.batteryBuild = true;
            }
        }
        Ghost();
    }
    private void OnDay()
    {
        PostManager.DayPost();
        UIManager.ClosePrograss();
        isDay = true;
        LightManager.OnDayLight();
        UIManager.SwitchFlashButton();
        player.GetComponent<FlashLight>().CloseFlash();
        player.GetComponent<FlashLight>().flashLightP.enabled = false;
    }
    private void OnNight()
    {
        CheckDiary();
        PostManager.NightPost();
        UIManager.ShowPrograss();
        isDay = false;
        // A night that begins while sleeping, as in SleepOnDay, gets the dim sleep light instead
        // of full dark.
        if (sleeping == true)
        {
            LightManager.SleepLight();
        }
        else
        {
            LightManager.OnNightLight();
        }
        player.GetComponent<FlashLight>().OpenFlash();
        player.GetComponent<FlashLight>().flashLightP.enabled = true;
        UIManager.SwitchFlashButton();
        FirstNightEvent();
    }
    private void SavePlayerFlashOnScene()
    {
        DataManager.dm.flashPower = player.GetComponent<FlashLight>().flashPower;
        DataManager.dm.open = player.GetComponent<FlashLight>().open;
    }
    #region 怪物行为
    /// <summary>
    /// Runs every frame. At night, while asleep and not alert, it rolls for a nightmare and, once
    /// one exists, counts down to death. Being alert, or daytime, removes the nightmare and resets
    /// its timer.
    /// </summary>
    private void Ghost()
    {
        if (!isDay)
        {
            if (sleeping)
            {
                if (wakeUp)
                {
                    if (nightmareProbability > 0)
                        nightmareProbability -= 4 * Time.deltaTime;
                    nightmareAppear = false;
                    if (nightmare != null)
                        Destroy(nightmare);
                    nightmareAppearTime = 0;
                }
                else
                {
                    if (!nightmareAppear)
                    {
                        // Both counters start at 0, so the first roll happens on the first
                        // qualifying frame.
                        if (secondsCount2 >= nightmareSeconds)
                        {
                            nightmareSeconds += 2;
                            nightmareProbability += nightmarePerProb;
                            // Random.Range with int bounds returns 0 to 99, so adding 1 gives 1 to
                            // 100 and the chance is nightmareProbability percent.
                            if (Random.Range(0, 100) + 1 <= nightmareProbability)
                            {
                                nightmareAppear = true;
                                nightmare = Instantiate(nightmarePrefab);
                                impulseSource.GenerateImpulse();
                            }
                        }
                        secondsCount2 += Time.deltaTime;
                    }
                    else
                    {
                        if (!nightmareAppearNow)
                        {
                            if (nightmareAppearTime < nightmareAppearTimeMax)
                                nightmareAppearTime += Time.deltaTime;
                            else
                            {
                                nightmareAppearNow = true;
                                // GameOver is called once here and then the game-over post effect
                                // is applied.
                                GameOver("你死于睡梦之中,那一定是个噩梦");
                                PostManager.GameOverPost();
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // Only the spawned nightmare and its timer are cleared by day; nightmareProbability
            // keeps its value.
            if (nightmareAppear)
            {
                if (nightmare != null)
                    Destroy(nightmare);
                nightmareAppear = false;
                nightmareAppearTime = 0;
            }
        }
    }
    #endregion
    #region 玩家睡觉
    /// <summary>
    /// 玩家睡觉将躺在床上，并改变画面效果
    /// </summary>
    public static void PlayerSleep()
    {
        // SaveGame runs before any sleep flags change.
        DataManager.SaveGame();
        gm.playerMove = false;
        player.GetComponent<TalnetiaMovement>().SleepOnBed();
        if (gm.isDay)
        {
            gm.sleepOnDay = true;
            // Sleeping by day waits 2 seconds, then SleepOnDay turns to night and wakes the
            // player; until then sleepOnDay makes PlayerWake return early.
            gm.Invoke("SleepOnDay", 2);
        }
        else
            LightManager.SleepLight();
        gm.sleeping = true;
        UIManager.ShowCollectButton("警觉");

    }
    //白日睡觉
    private void SleepOnDay()
    {
        // Must be cleared before PlayerWake, which otherwise returns without waking the player.
        sleepOnDay = false;
        OnNight();
        PlayerWake();
    }
    /// <summary>
    /// 玩家起床或切换场景后改变画面效果
    /// </summary>
    public static void PlayerWake()
    {
        // Ignores wake requests during the daytime sleep delay, so a bed click cannot cut it
        // short.
        if (gm.sleepOnDay)
            return;
        gm.playerMove = true;
        gm.sleeping = false;
        gm.wakeUp = false;
        player.GetComponent<TalnetiaMovement>().WakeUp();
        if (gm.isDay == false)
        {
            // By day the global light is left as OnDay set it.
            LightManager.OnNightLight();
        }
        UIManager.CloseCollectButton();
    }
    public static void PlayerWakeOnBed()
    {
        if (gm.sleeping)
        {
            player.GetComponent<TalnetiaMovement>().WakeUpOnBed();
        }
        UIManager.ShowCollectButton("睡觉");
    }
    public static void PlayerLayOnBed()
    {
        if(gm.sleeping)
            player.GetComponent<TalnetiaMovement>().LayDown();
        UIManager.ShowCollectButton("警觉");
    }
    #endregion
    public void FinishGame()
    {
        impulseSource.GenerateImpulse();
        UIManager.ShowFinishPanel();
    }
    
    private void FirstInEvent()
    {
        
        // A value of 1 means the intro has not been shown; it is set to 0 first so the intro plays
        // once.
        if (DataManager.dm.firstIn == 1)
        {
            DataManager.dm.firstIn = 0;
            UIManager.ShowDialog(new string[] {"", "我已经一周没有看到我的朋友了,他失踪了整整一周","我找来了他家", "希望可以找到些什么线索" }, 3);
        }
    }
    private void FirstNightEvent()
    {
        if(DataManager.dm.firstNight==1)
        {
            DataManager.dm.firstNight = 0;
            UIManager.ShowTeachPanel("通过睡觉，你可以到达白天，但是有些物品只能在夜晚收集，手电筒可以为你提供光照，上方进度条显示了你的手电筒电量，进度条为0后将会更换电池，电池在固定位置按规律刷新。");
        }
    }
    /// <summary>
    /// 这是个检查日记合法性的函数，如果检测到了错误，则重置日记状态，让它可以在夜晚生成
    /// </summary>
    void CheckDiary()
    {
        // Checks in order and fixes only the first gap: for example, diary0Num 1 with diary1Num 0
        // resets diary1Build to 0 and returns without checking the later diaries.
        if (DataManager.dm.diary0Num == 1 && DataManager.dm.diary1Num == 0)
        {
            DataManager.dm.diary1Build = 0;
            return;
        }
        if (DataManager.dm.diary1Num == 1 && DataManager.dm.diary2Num == 0)
        {
            DataManager.dm.diary2Build = 0;
            return;
        }
        if (DataManager.dm.diary2Num == 1 && DataManager.dm.diary3Num == 0)
        {
            DataManager.dm.diary3Build = 0;
        }
    }

    public static void RegisterJewel(BlueJewelSlot slot)
    {
        gm.blueJewelSlot = slot;
    }

    /// <summary>
    /// Counts up to 5 seconds at night; each time it passes, a 1 in 9 roll (Random.Range(0,9) gives
    /// 0 to 8) plays the background sound.
    /// </summary>
    float bgmTime = 0;
    private void PlayBGM()
    {
        // By day the counter is paused rather than reset.
        if (isDay)
            return;
        if(bgmTime<5)
        {
            bgmTime += Time.deltaTime;
            return;
        }
        else
            bgmTime = 0;
        if(Random.Range(0,9)==0)
        {
            AudiaoManager.PlayBGM();
        }
    }
}
