/*
 * Checks the rules that the jobs rest on by driving the game as a player would, then asserting on
 * dialog text, labels, save fields and manager state. All but the last test begin with Play, which
 * requires that nothing before it logged an error, resets the host, writes the save and starts
 * from the menu; a second Play in one test starts over in another room. Two tests fix random
 * outcomes by seeding UnityEngine.Random. The last test runs the whole program on scripted console
 * input and reads the screens it prints.
 */
using System.IO;
using System.Linq;
using Cinemachine;
using Example;
using UnityEngine;
using UnityStandIn;
using Xunit;

// The rules, branches and error paths that the jobs rest on, in the example host's scenes.
public class GameRuleTests : GameTest
{
    [Fact]
    public void DialogsCloseOnTimeAndShowTheirLinesInTurn()
    {
        Play(1, 0, false);
        // With no duration given, the line still shows at 2.4 s and is gone by 2.6 s, and walking
        // is blocked until it closes.
        UIManager.ShowDialog("一");
        Assert.False(GameManager.gm.playerMoveDialog);
        Game.Wait(2.4f);
        Assert.Equal("一", Dialog);
        Game.Wait(0.2f);
        Assert.Null(Dialog);
        Assert.True(GameManager.gm.playerMoveDialog);

        // A 4 s duration: still shown at 3.9 s, gone at 4.1 s.
        UIManager.ShowDialog("二", 4);
        Game.Wait(3.9f);
        Assert.Equal("二", Dialog);
        Game.Wait(0.2f);
        Assert.Null(Dialog);

        // Three lines at 2 s each, and the third argument true keeps walking allowed. The lines
        // change at 2 s and 4 s, so the first, second and third show at 1.9, 3.9 and 5.9 s, and
        // the panel is closed by 6.1 s.
        UIManager.ShowDialog(new[] { "甲", "乙", "丙" }, 2, true);
        Assert.True(GameManager.gm.playerMoveDialog);
        Game.Wait(1.9f);
        Assert.Equal("甲", Dialog);
        Game.Wait(2);
        Assert.Equal("乙", Dialog);
        Game.Wait(2);
        Assert.Equal("丙", Dialog);
        Game.Wait(0.2f);
        Assert.Null(Dialog);
    }

    [Fact]
    public void APressIsReadOnceAndNotWhileADialogIsOpen()
    {
        Play(2, 3, false);
        // Setting checkPress directly stands in for a press: the first CheckClick reads it as
        // true, and the second reads false.
        UIManager.uiM.checkPress = true;
        Assert.True(UIManager.CheckClick());
        Assert.False(UIManager.CheckClick());
        UIManager.ShowDialog("一");
        // While a dialog is open, the check click leaves the fridge shut. After CloseDialog, the
        // same click opens it.
        Game.Click("CheckButton");
        Assert.False(Shown("RefrigeratorOpen"));
        UIManager.CloseDialog();
        Game.Click("CheckButton");
        Assert.True(Shown("RefrigeratorOpen"));

        UIManager.uiM.collectPress = true;
        Assert.False(UIManager.CollectClick());   // the collect button is hidden
        UIManager.ShowCollectButton("拾取");
        UIManager.uiM.collectPress = true;
        Assert.True(UIManager.CollectClick());
        Assert.False(UIManager.CollectClick());
        UIManager.CloseCollectButton();
        // Closing an already hidden collect button throws. Assert.Throws needs exactly
        // System.Exception here, not a subtype.
        Assert.Throws<System.Exception>(() => UIManager.CloseCollectButton());
    }

    [Fact]
    public void TheItemListFollowsTheSaveAndKeepsOneOfEach()
    {
        // Four save keys give three items, in the order 4, 5 and 14, each with one slot under
        // Items. Item 4 holds 2, the same as batteryNum.
        Play(1, 0, false, ("code1", 1), ("batteryNum", 2), ("huoChai", 1), ("diary0Num", 1));
        Assert.Equal(new[] { 4, 5, 14 }, ItemManager.im.itemList.itemList.Select(i => i.itemID));
        Assert.Equal(3, Find("Items").transform.childCount);
        Assert.Equal(2, Scenes.Items[4].itemHeld);
        // Adding an item that is already listed keeps three entries, one per ID.
        ItemManager.AddItem(Scenes.Items[5]);
        Assert.Equal(3, ItemManager.im.itemList.itemList.Count);
        // Removal is checked after 0.1 s of game time, in the list and in the slots alike, and the
        // slot count drops from 3 to 2.
        ItemManager.RemoveItem(5);
        Game.Wait(0.1f);
        Assert.False(Holds(5));
        Assert.Equal(2, Find("Items").transform.childCount);
    }

    [Fact]
    public void DiaryPagesGoIntoTheDiaryInDateOrder()
    {
        Play(2, -3.8f, true, ("dirayNum", 1));
        // With the diary held, collecting the doll raises diary0Num to 1 without putting item 8 in
        // the list, and the diary then has pages 0, 1 and 2.
        Collect("Doll(Clone)");
        Assert.Equal(1, Data.diary0Num);
        Assert.False(Holds(8));
        Assert.Equal(new[] { 0, 1, 2 }, Data.dirayList.Keys);
        Data.dirayPage = 0;
        Game.Click("diray");
        // From page 0, PreButton wraps round to the last page, 2020年4月1日, and reading it sets
        // diary1In.
        Game.Click("PreButton");
        Assert.StartsWith("2020年4月1日", Label("ItemImage"));
        Assert.Equal(1, Data.diary1In);
    }

    [Fact]
    public void TheNightmareComesAsItsOddsRiseAndGoesWhenThePlayerWakes()
    {
        Play(3, -2.8f, true);
        // The odds climb by nightmarePerProb: 50 just after going to bed, and 100 two seconds
        // later.
        GameManager.gm.nightmarePerProb = 50;
        // The seed is the first from 0 to 99 whose first System.Random draw from 0 to 99 is 50 or
        // more. The test expects that draw to miss at odds of 50, while at 100 the nightmare comes
        // anyway.
        Random.InitState(Enumerable.Range(0, 100).First(s => new System.Random(s).Next(0, 100) >= 50));
        Game.Click("CheckButton");
        Game.Wait(0.1f);
        Assert.Equal(50, GameManager.gm.nightmareProbability);
        Assert.False(Shown("Nightmare(Clone)"));
        Game.Wait(2);
        Assert.Equal(100, GameManager.gm.nightmareProbability);
        Assert.True(Shown("Nightmare(Clone)"));
        // Six seconds with the nightmare shown bring no game over yet, which leaves time to wake.
        Game.Wait(6);
        Assert.False(Shown("GameOverPanel"));
        // Waking with the collect button ends the nightmare, and no game over follows in the next
        // 2 s.
        Game.Click("CollectButton");
        Game.Wait(0.1f);
        Assert.False(GameManager.gm.nightmareAppear || Shown("Nightmare(Clone)"));
        Game.Wait(2);
        Assert.False(Shown("GameOverPanel"));
    }

    [Fact]
    public void WithoutPowerOrBatteryTheFlashlightStaysOff()
    {
        Play(1, 0, true);
        var flash = Game.Player.GetComponent<FlashLight>();
        // With no battery and no power, the click leaves the light off but shows the power bar.
        Game.Click("FlashButton");
        Assert.False(flash.flashLight.enabled || flash.open);
        Assert.True(Shown("PowerPrograss"));
        // With one battery, the click turns the light on, spends the battery and sets the power to
        // 30, checked to one decimal place.
        Data.batteryNum = 1;
        Game.Click("FlashButton");
        Assert.True(flash.flashLight.enabled);
        Assert.Equal(30, flash.flashPower, 1);
        Assert.Equal(0, Data.batteryNum);
    }

    [Fact]
    public void NoWalkingWhileAPanelOrTheViewerIsOpen()
    {
        Play(1, 0, false, ("code1", 1));
        // Three ways to block walking: the item viewer opened from a slot, the cipher panel and
        // the door cipher panel.
        foreach (var open in new System.Action[]
        {
            () => Game.Click("Code1"),
            () => UIManager.OpenCiptherPanel(),
            () => UIManager.SetDoorCipherPanel(true),
        })
        {
            open();
            // A touch at screen x 1500 walks right at about 2.5 units per second (Job06), so 0.3 s
            // would move about 0.75. An x still at 0 shows that walking is blocked.
            Game.Touch(1500, 0.3f);
            Assert.Equal(0, X);
            // Find gives null for objects that are not shown, so only the panel that is open gets
            // hidden before the next round.
            foreach (var panel in new[] { "ItemShower", "CipherPanel", "DoorCipherPanel" })
                Find(panel)?.SetActive(false);
        }
        UIManager.ShowDialog("一");
        Game.Touch(1500, 0.3f);
        Assert.Equal(0, X);
        UIManager.CloseDialog();
        // Once the dialog is closed, the same 0.3 s touch moves past 0.5.
        Game.Touch(1500, 0.3f);
        Assert.True(X > 0.5f);
    }

    [Fact]
    public void TheCipherDoorTakesOnlyTheRightOrderAndSwapsDroppedCodes()
    {
        Play(1, 8.2f, false, ("code1", 1), ("code2", 1), ("code3", 1));
        Game.Click("CheckButton");
        // The first three drags set the codes in the wrong order (2, 1, 3), so door4 stays shut.
        Game.Drag("Code2", "Image1");
        Game.Drag("Code1", "Image2");
        Game.Drag("Code3", "Image3");
        Assert.False(Data.door4);
        // Dropping code 1 on Image1, which holds code 2, swaps them: code 2 goes back to the Items
        // bar and Image2 is left free.
        Game.Drag("Code1", "Image1");
        Assert.Equal("Items", SlotOf("Code2").transform.parent.name);
        // A drop on something that is not a target leaves code 2 in the bar.
        Game.Drag("Code2", "none");
        Assert.Equal("Items", SlotOf("Code2").transform.parent.name);
        // Image1 to Image3 now hold codes 1, 2 and 3, and the door opens.
        Game.Drag("Code2", "Image2");
        Assert.True(Data.door4);
    }

    [Fact]
    public void TheBinFindsNothingThenTheNoteThenSomething()
    {
        Play(2, 1.6f, false);
        Game.Click("CheckButton");
        Assert.Equal("没有找到什么有用的东西。", Dialog);
        // After diary0Num is set and the first line has closed (2.6 s), the same check finds the
        // note.
        Data.diary0Num = 1;
        Game.Wait(2.6f);
        Game.Click("CheckButton");
        Assert.Equal("有张纸条。", Dialog);
        // Collecting the note sets creed3Build, removes it from the room and opens the item viewer
        // on its text.
        Collect("Creed3");
        Assert.Equal(1, Data.creed3Build);
        Assert.Equal("一张纸条。", Label("ItemImage"));
        Assert.False(Shown("Creed3"));
        Game.Click("CloseItemButton");
        Game.Wait(0.5f);
        Check("Garbage");
        // The plain bin line is picked at random, so either of the two lines passes.
        Assert.Contains(Dialog, new[] { "只有一些垃圾。", "一个空瓶子。" });
    }

    [Fact]
    public void TheRitualNeedsFireAndBothCandles()
    {
        Play(4, 31.4f, true, ("tl_1", 1), ("tl_2", 1), ("tl_3", 1));
        // With no matches, the check asks for fire and candle 1 stays unlit; the table then
        // refuses the ritual.
        Game.Click("CheckButton");
        Assert.Equal("我得想办法弄到火。", Dialog);
        Assert.False(Shown("Candle1Fire"));
        Game.Wait(2.6f);
        Check("TLTable");
        Assert.Equal("得先点燃蜡烛，才能进行仪式。", Dialog);
        Assert.False(Shown("TLOffering"));
    }

    [Fact]
    public void GaoNengObjectsGoWithModeOffOrTheirEventDone()
    {
        // In scene 1 the mode is on but tvEvent is done, so GaoNeng0 is absent. In scene 2,
        // GaoNeng1 shows while the mode is on and is gone within 0.1 s of the mode being turned
        // off.
        Play(1, 0, false, ("gaoNengMode", 1), ("tvEvent", 1));
        Assert.False(Shown("GaoNeng0"));
        Play(2, 0, false, ("gaoNengMode", 1));
        Assert.True(Shown("GaoNeng1"));
        Data.gaoNengMode = 0;
        Game.Wait(0.1f);
        Assert.False(Shown("GaoNeng1"));
    }

    [Fact]
    public void TheTvScareAndTheLampCrashComeOnceAtNight()
    {
        Play(1, 7, true, ("diary0Num", 1));
        // The seed is the first from 0 to 99 whose first System.Random draw from 0 to 3 is 0, the
        // outcome this test expects to bring the scare.
        Random.InitState(Enumerable.Range(0, 100).First(s => new System.Random(s).Next(0, 4) == 0));
        Game.Walk(9.6f);
        Assert.True(Shown("TvScare"));
        // 2.1 s later the scare and the screen are gone, snow shows and tvEvent is 1. A second
        // after that, lightEvent is 1 and TaiDeng is gone.
        Game.Wait(2.1f);
        Assert.False(Shown("TvScare") || Shown("TvScreen"));
        Assert.True(Shown("TvSnow"));
        Assert.Equal(1, Data.tvEvent);
        Game.Wait(1);
        Assert.Equal(1, Data.lightEvent);
        Assert.False(Shown("TaiDeng"));
    }

    [Fact]
    public void PicturesAndNewsReadOnceByType()
    {
        Play(1, 6.6f, false, ("dirayNum", 1), ("diary0Num", 1));
        Game.Click("diray");
        // The diary's news button gives one line before the paper is checked. Checking the paper
        // sets news to 1, and after that the button gives another line and sets news to 2.
        Game.Click("NewsButton");
        Assert.Equal("十年前，正好是他父母去世的那年。", Dialog);
        Game.Click("CloseItemButton");
        Game.Wait(9);
        Game.Click("CheckButton");
        Assert.Equal("一张旧报纸。", Label("ItemTextPanel"));
        Assert.Equal(1, Data.news);
        Game.Click("NewsButton");
        Assert.Equal("一则旧新闻。", Dialog);
        Assert.Equal(2, Data.news);
        Game.Click("CloseItemButton");
        Game.Wait(3);
        Check("Draw1");
        Assert.Equal("这幅画看起来很丑,但是也许它有什么含义?", Dialog);
        // In scene 4 at x -1.25, the check reads creed 5, sets creed5Read and removes its object.
        Play(4, -1.25f, false);
        Game.Click("CheckButton");
        Game.Wait(0.1f);
        Assert.Equal(1, Data.creed5Read);
        Assert.False(Shown("Creed5(Clone)"));
    }

    [Fact]
    public void TheTvAndTheDrawerOpenAndShut()
    {
        Play(1, 9.6f, false);
        // Successive checks toggle each thing: the TV's screen and sound go on and then off, and
        // the drawer opens and then shuts.
        Game.Click("CheckButton");
        Assert.True(Shown("TvScreen") && Find("Tv").GetComponent<AudioSource>().isPlaying);
        Game.Click("CheckButton");
        Assert.False(Shown("TvScreen") || Find("Tv").GetComponent<AudioSource>().isPlaying);
        Play(3, 2.84f, false);
        Game.Click("CheckButton");
        Assert.True(Shown("Drawer"));
        Game.Click("CheckButton");
        Assert.False(Shown("Drawer"));
    }

    [Fact]
    public void TheHostPrintsEachScreenOnceALoadedSceneHasStarted()
    {
        // A save at the kitchen door with the key, written out so that Program.Main finds it
        // through GAME_PREFS.
        Save(1, 13.85f, false, ("kitchenNum", 1));
        PlayerPrefs.Save();
        var (stdin, stdout, output) = (System.Console.In, System.Console.Out, new StringWriter());
        System.Environment.SetEnvironmentVariable("GAME_PREFS", PrefsPath);
        // Six commands: open About, wait, go back, start, wait, and check the door.
        System.Console.SetIn(new StringReader("click AboutButton\nwait 1\nclick BackButton\nclick StartButton\nwait 1\nclick CheckButton\n"));
        System.Console.SetOut(output);
        // The console and the variable are restored in finally, so later tests get the real
        // console even if Main throws.
        try { Program.Main(); }
        finally
        {
            System.Console.SetIn(stdin);
            System.Console.SetOut(stdout);
            System.Environment.SetEnvironmentVariable("GAME_PREFS", null);
        }
        // Text before the first marker is dropped, which leaves seven screens: one at start and
        // one after each command. Screen 3 follows BackButton (scene 0), and screen 6 follows the
        // door check (scene 2, x 4.40 as in Job10).
        var screens = output.ToString().Split("== scene ").Skip(1).ToArray();
        Assert.Equal(7, screens.Length);
        Assert.Contains("StartText: 继续", screens[0]);
        Assert.StartsWith("0 ", screens[3]);
        Assert.StartsWith("2 ", screens[6]);
        Assert.Contains("player x 4.40", screens[6]);
    }
}
