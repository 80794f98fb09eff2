/*
 * Plays each job of the game from the menu or a written save, and asserts what a player would see:
 * the active scene, the player's x, dialog and label text, and the save and manager fields behind
 * them. Play requires that no error was logged, then resets the host, writes the save and starts.
 * Save with Start keeps the host as it is, and Host.LoadScene opens a menu scene directly. Times
 * passed to Game.Wait are game seconds, and a step wrapped in Assert.Null must return null.
 */
using System.IO;
using Cinemachine;
using Example;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

// One test for each job of shared/JOBS.md, from the example host's start.
public class JobTests : GameTest
{
    [Fact]
    public void Job01_StartANewGame()
    {
        // Starting with no Save call begins scene 1 by day at x 0, and the intro's first line
        // shows by 3 s.
        Start();
        Assert.Equal(1, Host.ActiveScene);
        Assert.True(GameManager.gm.isDay);
        Assert.Equal(0, X);
        Game.Wait(3);
        Assert.Equal("我已经一周没有看到我的朋友了,他失踪了整整一周", Dialog);
    }

    [Fact]
    public void Job02_MenuPages()
    {
        Host.LoadScene(0);
        // About opens scene 5 and Settings opens scene 6 after a second; Back returns to scene 0
        // within 0.1 s.
        foreach (var (button, scene) in new[] { ("AboutButton", 5), ("SettingButton", 6) })
        {
            Game.Click(button);
            Game.Wait(1);
            Assert.Equal(scene, Host.ActiveScene);
            Game.Click("BackButton");
            Game.Wait(0.1f);
            Assert.Equal(0, Host.ActiveScene);
        }
    }

    [Fact]
    public void Job03_Quit()
    {
        Host.LoadScene(0);
        PlayerPrefs.SetInt("gaoNengMode", 1);
        Game.Click("ExitButton");
        Game.Wait(1);
        Assert.True(Host.QuitRequested);
        // Quitting writes the preferences to PrefsPath, one key per line: name, type and value,
        // separated by tabs.
        Assert.Contains("gaoNengMode\tint\t1", File.ReadAllLines(PrefsPath));
    }

    [Fact]
    public void Job04_MasterVolume()
    {
        Scenes.Mixer.SetFloat("Master", -5);
        Host.LoadScene(6);
        Game.Wait(0.1f);
        // The slider reads the mixer's Master level (-5) when scene 6 loads, and sliding it writes
        // -20 back.
        Assert.Equal(-5, Find("VolumeSlider").GetComponent<Slider>().value);
        Assert.Null(Game.Slide("VolumeSlider", -20));
        Scenes.Mixer.GetFloat("Master", out float master);
        Assert.Equal(-20, master);
    }

    [Fact]
    public void Job05_GaoNengWarningMode()
    {
        Host.LoadScene(6);
        // Switching the mode on saves 1 and shows the ads panel, and switching it off saves 0.
        // Switching it on again does not show the panel.
        Game.Click("GaoNengToggle");
        Assert.Equal(1, PlayerPrefs.GetInt("gaoNengMode"));
        Assert.True(Shown("AdsPanel"));
        Game.Click("CloseAdsButton");
        Game.Click("GaoNengToggle");
        Assert.Equal(0, PlayerPrefs.GetInt("gaoNengMode"));
        Game.Click("GaoNengToggle");
        Assert.False(Shown("AdsPanel"));

        // Save and Start rather than Play, so there is no reset and the mode switched on above
        // holds in the game. Walking to x 9 brings the warning panel, which is gone within 3 s.
        Save(1, 7, false);
        Start();
        Game.Walk(9);
        Assert.True(Shown("GaoNengPanel"));
        Game.Wait(3);
        Assert.False(Shown("GaoNengPanel"));
    }

    [Fact]
    public void Job06_Walk()
    {
        Play(1, 0, false);
        // A touch at screen x 1500 for 1 s walks from 0 to 2.5, about 2.5 units per second. A
        // touch at 100 for 0.4 s walks back 1 unit to 1.5 and turns the player, so localScale.x is
        // -1.
        Game.Touch(1500, 1);
        Assert.Equal(2.5f, X, 1);
        Game.Touch(100, 0.4f);
        Assert.Equal(1.5f, X, 1);
        Assert.Equal(-1, Game.Player.transform.localScale.x);
        // The Horizontal axis also drives walking: at 1, XVelocity is 1 and the player faces right
        // again.
        Host.SetAxis("Horizontal", 1);
        Game.Wait(0.1f);
        Assert.Equal(1, Game.Player.GetComponentInChildren<Animator>().GetFloat("XVelocity"));
        Assert.Equal(1, Game.Player.transform.localScale.x);
        Host.SetAxis("Horizontal", 0);
        Game.Click("MenuButton");
        float x = X;
        // With the menu open, a touch does not move the player.
        Game.Touch(1500, 0.5f);
        Assert.Equal(x, X);
    }

    [Fact]
    public void Job07_InventoryPanel()
    {
        Play(1, 0, false);
        var panel = (RectTransform)Find("ItemsPanel").transform;
        var button = (RectTransform)Find("ItemButton").transform;
        Game.Key("OpenItem");
        Game.Wait(0.4f);
        // After 0.4 s the OpenItem key has moved the panel to y -55 and the button to -150,
        // checked to three decimal places. The button moves both back to 0.
        Assert.Equal(-55, panel.anchoredPosition.y, 3);
        Assert.Equal(-150, button.anchoredPosition.y, 3);
        Game.Click("ItemButton");
        Game.Wait(0.4f);
        Assert.Equal(0, panel.anchoredPosition.y, 3);
        Assert.Equal(0, button.anchoredPosition.y, 3);
    }

    [Fact]
    public void Job08_PickUpAKey()
    {
        Play(1, 0, false);
        // Collecting the key removes it from the room, sets kitchenNum, adds item 0 and shows its
        // pickup line.
        Collect("KitchenKey(Clone)");
        Game.Wait(0.1f);
        Assert.False(Shown("KitchenKey(Clone)"));
        Assert.Equal(1, Data.kitchenNum);
        Assert.True(Holds(0));
        Assert.Equal("一把钥匙,我得试试它能开哪扇门,这是老套的游戏的惯用套路", Dialog);

        // Picked up while the fridge's lines still run: the pickup's own line stays.
        Play(2, 3, false);
        Game.Click("CheckButton");
        Collect("Code2(Clone)");
        Game.Wait(1);
        Assert.Equal("一张写着密码的纸片。", Dialog);
    }

    [Fact]
    public void Job09_LookAtAnItemAndReadTheDiary()
    {
        Play(1, 0, false, ("code1", 1), ("dirayNum", 1), ("diary0Num", 1));
        Game.Click("Code1");
        Assert.Equal("密码一", Label("ItemName"));
        Assert.Equal("一张写着密码的纸片。", Label("ItemTextPanel"));
        Game.Click("CloseItemButton");
        // The diary hides the text panel and shows its first page, 2020年3月25日. NextButton steps
        // through the later dates and wraps to the first page, and PreButton from there wraps back
        // to the last page.
        Game.Click("diray");
        Assert.False(Shown("ItemTextPanel"));
        Assert.StartsWith("2020年3月25日", Label("ItemImage"));
        foreach (var date in new[] { "2020年3月27日", "2020年4月1日", "2020年3月25日" })
        {
            Game.Click("NextButton");
            Assert.StartsWith(date, Label("ItemImage"));
        }
        Game.Click("PreButton");
        Assert.StartsWith("2020年4月1日", Label("ItemImage"));
    }

    [Fact]
    public void Job10_Doors()
    {
        Play(1, 13.85f, false);
        // Checked without the key, the door at x 13.85 gives the locked line.
        Game.Click("CheckButton");
        Assert.Equal("我需要找到钥匙才能打开它", Dialog);
        Collect("KitchenKey(Clone)");
        // With the key, Door0 opens: the player arrives in scene 2 at x 4.4, door0 and door1 are
        // both set and item 0 is spent.
        Check("Door0");
        Assert.Equal("这扇门打开了", Dialog);
        Game.Wait(0.1f);
        Assert.Equal(2, Host.ActiveScene);
        Assert.Equal(4.4f, X, 2);
        Assert.True(Data.door0 && Data.door1);
        Assert.False(Holds(0));
        // After 2.5 s the check button reads 进入, and using it returns the player to scene 1 at x
        // 13.85.
        Game.Wait(2.5f);
        Assert.Equal("进入", Label("CheckButton"));
        Game.Click("CheckButton");
        Game.Wait(0.1f);
        Assert.Equal(1, Host.ActiveScene);
        Assert.Equal(13.85f, X, 2);
    }

    [Fact]
    public void Job11_CipherDoor()
    {
        Play(1, 8.2f, false, ("code1", 1), ("code2", 1), ("code3", 1));
        Game.Click("CheckButton");
        Assert.True(Shown("DoorCipherPanel"));
        // Codes 1, 2 and 3 in Image1, Image2 and Image3 set door4 and door5 and open Door4.
        Game.Drag("Code1", "Image1");
        Game.Drag("Code2", "Image2");
        Game.Drag("Code3", "Image3");
        Assert.Equal("没错!我做了一件正确的事儿", Dialog);
        Assert.True(Data.door4 && Data.door5);
        Assert.True(Find("Door4").GetComponent<DoorManager>().isOpen);
    }

    [Fact]
    public void Job12_CipherBox()
    {
        Play(1, 2.4f, false);
        Game.Click("CheckButton");
        // Cipher1 clicked twice and Cipher2 once open the box.
        foreach (var cell in new[] { "Cipher1", "Cipher1", "Cipher2" }) Game.Click(cell);
        Assert.Equal("我打开了这个箱子", Dialog);
        Game.Click("CloseCipherButton");
        // The player steps away to 1.6 and back to 2.4 before the check. Checking shows the
        // boxOpen sprite and turns the label from 打开 to 关闭.
        Game.Walk(1.6f);
        Game.Walk(2.4f);
        Assert.Equal("打开", Label("CheckButton"));
        Game.Click("CheckButton");
        Assert.Equal("关闭", Label("CheckButton"));
        Assert.Equal("boxOpen", Find("BoxCipther").GetComponent<SpriteRenderer>().sprite.name);
        Collect("Key2(Clone)");
        Assert.Equal(1, Data.bedRoom1Key);
    }

    [Fact]
    public void Job13_StrongBox()
    {
        Play(4, 1, false, ("diary2Num", 1), ("door4", 1), ("door5", 1));
        Game.Click("CheckButton");
        // Six presses on the first button and eight on the third open the strong box and show the
        // jewel. After the panel closes, the check button no longer shows there.
        for (int i = 0; i < 6; i++) Game.Click("StrongBoxButton1");
        for (int i = 0; i < 8; i++) Game.Click("StrongBoxButton3");
        Assert.Equal(1, Data.strongBoxOpen);
        Assert.True(Shown("Jewel(Clone)"));
        Game.Click("CloseStrongBoxButton");
        Assert.False(Shown("CheckButton"));
        // A trip through Door5 and back to scene 4 keeps the open sprite and the jewel.
        Check("Door5");
        Game.Wait(0.1f);
        Game.Click("CheckButton");
        Game.Wait(0.1f);
        Assert.Equal(4, Host.ActiveScene);
        Assert.Equal("strongBoxOpen", Find("StrongBox").GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Shown("Jewel(Clone)"));
    }

    [Fact]
    public void Job14_JewelAndSecretDoor()
    {
        Play(4, 4, false, ("blueJewel", 1));
        Game.Click("CheckButton");
        // The drag onto the slot panel must succeed. 3 s after the panel closes, the bookshelf is
        // at x 6 and jewelIn is 1.
        Assert.Null(Game.Drag("blueJewel", "SlotPanel"));
        Game.Click("CloseSlotPanelButton");
        Game.Wait(3);
        Assert.Equal(6, Find("BookShelf").transform.position.x, 2);
        Assert.Equal(1, Data.jewelIn);
        var camera = Find("SecretCamera").GetComponent<CinemachineVirtualCamera>();
        // Secret door 0 moves the player to x 30 and raises the secret camera's priority to 11.
        // Secret door 1 moves the player to 3.6 and lowers it to 9.
        Check("SecretDoor0");
        Game.Wait(0.1f);
        Assert.Equal(30, X, 1);
        Assert.Equal(11, camera.Priority);
        Check("SecretDoor1");
        Game.Wait(0.1f);
        Assert.Equal(3.6f, X, 1);
        Assert.Equal(9, camera.Priority);
    }

    [Fact]
    public void Job15_CandlesAndTheRitual()
    {
        Play(4, 31.4f, true, ("huoChai", 1), ("tl_1", 1), ("tl_2", 1), ("tl_3", 1), ("jewelIn", 1));
        // With matches, the first check lights candle 1 and the check at Candle2 lights the
        // second; the table then takes the offering.
        Game.Click("CheckButton");
        Check("Candle2");
        Assert.True(Shown("Candle1Fire") && Shown("Candle2Fire"));
        Check("TLTable");
        Assert.True(Shown("TLOffering"));
        // 8.1 s after the offering, both candles are out and the finish panel shows. Its alpha
        // reaches 1 three seconds later.
        Game.Wait(8.1f);
        Assert.False(Shown("Candle1Fire") || Shown("Candle2Fire"));
        Assert.True(Shown("FinishPanel"));
        Game.Wait(3);
        Assert.Equal(1, Find("FinishPanel").GetComponent<Image>().color.a, 2);
    }

    [Fact]
    public void Job16_SleepDayAndNight()
    {
        // The firstNight value given here overrides the 0 that Save writes first.
        Save(3, -2.8f, false, ("firstNight", 1));
        Start();
        // Odds of 0 keep the nightmare away.
        GameManager.gm.nightmarePerProb = 0;
        Game.Click("CheckButton");
        // Sleeping saves the scene index 3. 2.1 s later it is night, the player is awake, and the
        // bar, the flash button and the teaching panel show.
        Assert.True(GameManager.gm.sleeping);
        Assert.Equal(3, PlayerPrefs.GetInt("sceneIndex"));
        Game.Wait(2.1f);
        Assert.False(GameManager.gm.isDay || GameManager.gm.sleeping);
        Assert.True(Shown("PrograssBar") && Shown("FlashButton") && Shown("TeachPanel"));
        Game.Click("CheckButton");
        Game.Click("CheckButton");
        Assert.False(GameManager.gm.sleeping);
        // The third check plus a collect press set wakeUp and show 睡觉. A second collect press
        // shows 警觉, and after 20.1 s it is day again with batteryBuild set.
        Game.Click("CheckButton");
        Game.Click("CollectButton");
        Assert.Equal("睡觉", Label("CollectButton"));
        Assert.True(GameManager.gm.wakeUp);
        Game.Click("CollectButton");
        Assert.Equal("警觉", Label("CollectButton"));
        Game.Wait(20.1f);
        Assert.True(GameManager.gm.isDay);
        Assert.False(GameManager.gm.sleeping);
        Assert.True(Data.batteryBuild);
    }

    [Fact]
    public void Job17_NightmareAndGameOver()
    {
        Play(3, -2.8f, true);
        // Odds of 100 bring the nightmare within 0.1 s of the check, with one camera impulse. 7 s
        // later the game-over panel shows its reason and bl is active.
        GameManager.gm.nightmarePerProb = 100;
        Game.Click("CheckButton");
        Game.Wait(0.1f);
        Assert.True(Shown("Nightmare(Clone)"));
        Assert.Equal(1, GameManager.gm.GetComponent<CinemachineImpulseSource>().ImpulseCount);
        Game.Wait(7);
        Assert.True(Shown("GameOverPanel"));
        Assert.Equal("你死于睡梦之中,那一定是个噩梦", Label("DiedReson"));
        Assert.True(PostManager.pm.bl.active);
    }

    /// <summary>
    /// Meant for a player at the bed at night. The 7.2 s wait is past the 7 s that Job17 shows a
    /// game over takes.
    /// </summary>
    static void DieInBed()
    {
        GameManager.gm.nightmarePerProb = 100;
        Game.Click("CheckButton");
        Game.Wait(7.2f);
        Assert.True(Shown("GameOverPanel"));
    }

    [Fact]
    public void Job18_RestartOrLeaveAfterGameOver()
    {
        Play(3, -2.8f, true);
        DieInBed();
        // Restart reloads scene 3 at night, with no game-over panel, the global light at 0, and
        // the bar and flash button back.
        Game.Click("RestartButton");
        Game.Wait(0.5f);
        Assert.Equal(3, Host.ActiveScene);
        Assert.False(Shown("GameOverPanel") || GameManager.gm.isDay);
        Assert.Equal(0, LightManager.lm.gloabalLight.intensity);
        Assert.True(Shown("PrograssBar") && Shown("FlashButton"));

        Game.Click("MenuButton");   // the reward button starts and listens for ads
        Game.Click("CloseMenuButton");
        DieInBed();
        Game.Click("MainMenuButton");
        Game.Wait(0.1f);
        Assert.Equal(0, Host.ActiveScene);
        // The main menu leaves all three managers null. Start then continues the save into scene 3
        // with new ones.
        Assert.True(GameManager.gm == null && UIManager.uiM == null && DataManager.dm == null);
        Game.Click("StartButton");
        Game.Wait(1);
        Assert.Equal(3, Host.ActiveScene);
        Assert.True(Shown("Canvas") && GameManager.gm != null);
        // The left game's reward button is gone with its ad listener: one ad, one battery.
        Game.Click("MenuButton");
        Game.Click("AdButton");
        Assert.Equal(1, Data.batteryNum);
    }

    [Fact]
    public void Job19_SaveAndLoad()
    {
        Play(3, 1.44f, false, ("kitchenNum", 1), ("door0", 1));
        // Collecting at 1.44 and then sleeping in Bed1 is followed by a quit, a reset and a reload
        // of the prefs from PrefsPath.
        Game.Click("CollectButton");
        Check("Bed1");
        Application.Quit();
        Host.Reset();
        Host.LoadPrefs(PrefsPath);
        Scenes.RegisterAll();
        Host.LoadScene(0);
        Game.Wait(0.1f);
        // The menu offers 继续. The load puts the player at the bed's x of -2.8, not 1.44, by day,
        // with door0 and items 7 and 0, and the code does not come back.
        Assert.Equal("继续", Label("StartText"));
        Start();
        Assert.Equal(3, Host.ActiveScene);
        Assert.Equal(-2.8f, X, 1);
        Assert.True(GameManager.gm.isDay && Data.door0);
        Assert.True(Holds(7) && Holds(0));
        Assert.False(Shown("Code3(Clone)"));
    }

    [Fact]
    public void Job20_Flashlight()
    {
        // A night save with a battery and some power: the load keeps both.
        Save(3, -2.8f, true, ("batteryNum", 1));
        // Power 5 loads with the save, and the battery is item 4.
        PlayerPrefs.SetFloat("flashPower", 5);
        Start();
        var flash = Game.Player.GetComponent<FlashLight>();
        Assert.True(Holds(4));
        Assert.Equal(5, flash.flashPower);
        Game.Click("FlashButton");
        Assert.True(flash.flashLight.enabled && Shown("PowerPrograss"));
        Game.Click("FlashButton");
        Assert.False(flash.flashLight.enabled);
        // Turned on again, the 5 of power runs out near 5 s and the battery is spent. Power
        // refills to 30 less about half a second's use, so the check accepts 29 to 30.
        Game.Click("FlashButton");
        Game.Wait(5.5f);
        Assert.Equal(0, Data.batteryNum);
        Assert.False(Holds(4));
        Assert.InRange(flash.flashPower, 29, 30);
        // Mask height is BarHeight times power over 30; at 29.5 that is 29.5/30 of the bar,
        // compared to zero decimal places.
        Assert.Equal(Scenes.BarHeight * flash.flashPower / 30, ((RectTransform)Find("PowerMask").transform).sizeDelta.y, 0);
        // 30 s more use up the refill, and with no battery left the light goes off.
        Game.Wait(30);
        Assert.False(flash.flashLight.enabled || flash.open);
    }

    [Fact]
    public void Job21_PauseAndMenu()
    {
        Play(1, 0, false);
        Game.Click("PauseButton");
        float time = Time.time;
        // While paused, a 1 s wait leaves Time.time unchanged. Clicking the pause panel restores
        // timeScale 1.
        Game.Wait(1);
        Assert.Equal(time, Time.time);
        Game.Click("PausePanel");
        Assert.Equal(1, Time.timeScale);
        Game.Click("MenuButton");
        Game.Touch(1500, 0.5f);
        Assert.Equal(0, X);
        Game.Click("CloseMenuButton");
        // After the menu closes, a 0.5 s touch moves the player about 1.25, which is past 1.
        Game.Touch(1500, 0.5f);
        Assert.True(X > 1);
    }

    [Fact]
    public void Job22_RewardAd()
    {
        Play(1, 0, false);
        Game.Click("MenuButton");
        Game.Wait(0.1f);
        // The ad button is interactable after 0.1 s. A finished ad gives one battery (item 4), the
        // thank panel and its line, and the panel is gone within 3.1 s.
        Assert.True(Find("AdButton").GetComponent<Button>().interactable);
        Game.Click("AdButton");
        Assert.Equal(1, Data.batteryNum);
        Assert.True(Holds(4) && Shown("ThankPanel"));
        Assert.Equal("额外的电池已经放入了你的物品栏。", Dialog);
        Game.Wait(3.1f);
        Assert.False(Shown("ThankPanel"));
        // A skipped ad gives no battery, so the count stays at 1.
        Advertisement.Result = ShowResult.Skipped;
        Game.Click("AdButton");
        Assert.Equal(1, Data.batteryNum);
    }

    [Fact]
    public void Job23_FurnitureInTheKitchen()
    {
        Play(2, 3, false);
        Game.Click("CheckButton");
        Assert.True(Shown("RefrigeratorOpen"));
        Assert.Equal("我从未在他的冰箱里看见过酒。", Dialog);
        // The fridge's second line shows by 6.1 s. A check 3 s later shuts the fridge and resets
        // the label to 打开.
        Game.Wait(6.1f);
        Assert.Equal("每次聚会，他都是喝碳酸饮料。", Dialog);
        Game.Wait(3);
        Game.Click("CheckButton");
        Assert.False(Shown("RefrigeratorOpen"));
        Assert.Equal("打开", Label("CheckButton"));
        Game.Walk(-11);
        // Walking to -11 ends between -12.1 and -11.9, where the toilet camera is enabled and the
        // kitchen camera is not.
        Assert.InRange(X, -12.1f, -11.9f);
        Assert.False(Find("KitchenCamera").GetComponent<CinemachineVirtualCamera>().enabled);
        Assert.True(Find("ToiletCamera").GetComponent<CinemachineVirtualCamera>().enabled);
        // Checking the shower starts its particles and turns the label to 关闭.
        Check("Shower");
        Assert.True(Find("Shower").GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal("关闭", Label("CheckButton"));
    }

    [Fact]
    public void Job24_TheHandInTheToilet()
    {
        Play(2, -12, true);
        // Walking left from -12 at night brings the hand, with the hand camera at priority 12 and
        // touches moving nothing. 1.7 s later the camera drops to 8, the hand is gone and
        // handEvent is 1.
        Game.Touch(100, 0.5f);
        var camera = Find("HandCamera").GetComponent<CinemachineVirtualCamera>();
        Assert.True(Shown("Hand") && Shown("Toilet2"));
        Assert.Equal(12, camera.Priority);
        float x = X;
        Game.Touch(100, 1);
        Assert.Equal(x, X);
        Game.Wait(1.7f);
        Assert.Equal(8, camera.Priority);
        Assert.False(Shown("Hand"));
        Assert.Equal(1, Data.handEvent);
    }

    [Fact]
    public void Job25_RoomsFollowTheProgress()
    {
        Play(2, 0, true, ("code2Build", 1), ("jewelIn", 1), ("diary0Build", 1), ("diary1Num", 1), ("diary2Num", 1), ("diary2Build", 1));
        // Going by these progress keys, scene 2 leaves out the code and the doll and shows the
        // later items.
        Assert.False(Shown("Code2(Clone)") || Shown("Doll(Clone)"));
        Assert.True(Shown("Doll3(Clone)") && Shown("HuoChai(Clone)") && Shown("TL2(Clone)") && Shown("TL3(Clone)"));
    }

    [Fact]
    public void Job26_LightEffectsAndHints()
    {
        Play(3, -1.2f, false, ("firstNight", 1));
        // By day the global light is 1 and both post effects are off, and the collect press shows
        // the item hint.
        Assert.Equal(1, LightManager.lm.gloabalLight.intensity);
        Assert.False(PostManager.pm.fg.active || PostManager.pm.bl.active);
        Game.Click("CollectButton");
        Assert.StartsWith("你可以在物品栏中点击物品", Label("TeachPanel"));
        Game.Click("CloseTeachButton");
        GameManager.gm.nightmarePerProb = 0;
        Check("Bed1");
        // After sleeping into the night, the light is 0, fg is active and the sleep hint shows.
        // The next check sets the light to 0.1.
        Game.Wait(2.1f);
        Assert.Equal(0, LightManager.lm.gloabalLight.intensity);
        Assert.True(PostManager.pm.fg.active);
        Assert.StartsWith("通过睡觉，你可以到达白天", Label("TeachPanel"));
        Game.Click("CheckButton");
        Assert.Equal(0.1f, LightManager.lm.gloabalLight.intensity);
    }
}
