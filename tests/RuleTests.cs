using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

// Rules that the jobs rest on, through src/ on objects made in the test.
public class RuleTests : StandInTest
{
    /// <summary>
    /// Creates the GameObject with the extra component types already on it, then adds T and returns
    /// it, so T's references to those components can be set before it wakes.
    /// </summary>
    static T Make<T>(string name, params System.Type[] more) where T : Component =>
        new GameObject(name, more).AddComponent<T>();

    // DataManager, GameManager and a UIManager with its dialog, made as a scene would and woken together.
    static void Managers()
    {
        Host.Build(() =>
        {
            Make<DataManager>("DataManager");
            Make<GameManager>("GameManager");
            var ui = Make<UIManager>("Canvas");
            ui.dialogPanel = new GameObject("DialogPanel");
            ui.dialogPanel.SetActive(false);
            ui.dialog = Make<TextMeshProUGUI>("Dialog");
        });
    }

    [Fact]
    public void SaveThenLoadBringsEverySavedValueBack()
    {
        Managers();
        var player = new GameObject("Player", typeof(Rigidbody2D), typeof(FlashLight));
        GameManager.player = player;
        player.GetComponent<Rigidbody2D>().position = new Vector2(3.5f, 0);
        player.GetComponent<FlashLight>().flashPower = 12.5f;
        GameManager.gm.isDay = false;
        var dm = DataManager.dm;
        // Takes every public int field of DataManager except three; sceneIndex is checked on its
        // own below.
        var saved = typeof(DataManager).GetFields().Where(f => f.FieldType == typeof(int) && f.Name != "sceneIndex"
            && f.Name != "gaoNengMode" && f.Name != "dirayPage").ToList();
        // Gives each field its own nonzero value, starting at 2 for the first field, so a missed
        // or swapped field cannot pass the check after loading.
        for (int i = 0; i < saved.Count; i++) saved[i].SetValue(dm, i + 2);
        dm.door0 = dm.door3 = dm.door5 = true;
        dm.batteryBuild = false;

        DataManager.SaveGame();
        // With gm.isDay false, the save writes 1 under "isDay".
        Assert.Equal(1, PlayerPrefs.GetInt("isDay", -1));
        // Every saved value is overwritten with its opposite, so only LoadGame can bring it back.
        foreach (var f in saved) f.SetValue(dm, 0);
        dm.door0 = dm.door3 = dm.door5 = false;
        dm.batteryBuild = true;
        dm.isDay = true;
        dm.flashPower = 0;
        DataManager.LoadGame();

        // The expected value is the field's list index plus 2, matching the loop that set it.
        Assert.All(saved, f => Assert.Equal(saved.IndexOf(f) + 2, (int)f.GetValue(dm)));
        Assert.True(dm.door0 && dm.door3 && dm.door5);
        // door1, door2 and door4 were never set true, so they must load as false.
        Assert.False(dm.door1 || dm.door2 || dm.door4 || dm.batteryBuild || dm.isDay);
        // flashPower and position were set on the player's components, not on dm, so these checks
        // show that the save reads them from the player.
        Assert.Equal(12.5f, dm.flashPower);
        Assert.Equal(new Vector2(3.5f, 0), dm.playerPosition);
        Assert.Equal(-1, dm.sceneIndex);
        Assert.Equal(1, Host.PendingScene);
    }

    [Fact]
    public void LoadWithoutSaveAsksForSceneOneAndWithSaveForTheSavedScene()
    {
        Managers();
        // Waking the managers with no save already requests scene 1, with position (-100, -100)
        // and isDay true.
        Assert.Equal(1, Host.PendingScene);
        Assert.Equal(new Vector2(-100, -100), DataManager.dm.playerPosition);
        Assert.True(DataManager.dm.isDay);
        PlayerPrefs.SetInt("sceneIndex", 3);
        DataManager.LoadGame();
        Assert.Equal(3, Host.PendingScene);
    }

    (CipherPanel panel, CiptherButton[] buttons, Sprite[] symbols) CipherBox()
    {
        CipherPanel panel = null;
        var buttons = new CiptherButton[3];
        // The sprite order matches the panel slots set below: eye, angle, heart, drip, cross.
        var symbols = new[] { "eye", "angle", "heart", "drip", "cross" }.Select(n => new Sprite { name = n }).ToArray();
        Host.Build(() =>
        {
            panel = Make<CipherPanel>("CipherPanel");
            (panel._eye, panel._angle, panel._heart, panel._drip, panel._cross) = (symbols[0], symbols[1], symbols[2], symbols[3], symbols[4]);
            for (int i = 0; i < 3; i++)
            {
                buttons[i] = Make<CiptherButton>("Cipher" + i, typeof(RectTransform));
                buttons[i]._CipherId = i;
                buttons[i].spriteImage = buttons[i].gameObject.AddComponent<Image>();
                buttons[i].cipherPanel = panel;
            }
        });
        return (panel, buttons, symbols);
    }

    [Fact]
    public void CipherSymbolsCycleAndOnlyEyeHeartAngleOpensTheBox()
    {
        Managers();
        var (panel, buttons, symbols) = CipherBox();
        var seen = new List<Sprite>();
        // Five clicks from the starting eye show angle, heart, drip, cross, then eye again. A full
        // cycle leaves num1 at eye.
        for (int i = 0; i < 5; i++)
        {
            buttons[0].OnCipherClick();
            seen.Add(buttons[0].spriteImage.sprite);
        }
        Assert.Equal(new[] { symbols[1], symbols[2], symbols[3], symbols[4], symbols[0] }, seen);
        Assert.Equal(CipherPanel.Cipther.eye, panel.num1);

        // Starting from eye, one click on each of buttons 1 and 2 gives angle, angle. A second
        // click on button 1 gives heart, which completes eye, heart, angle.
        buttons[1].OnCipherClick();
        buttons[2].OnCipherClick();
        Assert.Equal(0, DataManager.dm.boxOpen);   // eye, angle, angle
        buttons[1].OnCipherClick();
        Assert.Equal(1, DataManager.dm.boxOpen);   // eye, heart, angle
        Assert.Equal("我打开了这个箱子", UIManager.uiM.dialog.text);
    }

    [Fact]
    public void CipherButtonWithAnUnknownCellThrows()
    {
        Managers();
        var (_, buttons, _) = CipherBox();
        // A cell id of 3 has no matching cell among the three buttons. Assert.Throws needs the
        // exact type System.Exception.
        buttons[2]._CipherId = 3;
        Assert.Throws<System.Exception>(() => buttons[2].OnCipherClick());
    }

    [Fact]
    public void StrongBoxOpensOnZeroSixZeroEightOnly()
    {
        Managers();
        StrongBox box = null;
        var dials = new SrrongBoxButton[4];
        Host.Build(() =>
        {
            box = Make<StrongBox>("StrongBox", typeof(SpriteRenderer));
            box.openSprite = new Sprite { name = "open" };
            box.jewelSlot = new GameObject("JewelSlot");
            // The jewel is registered as a prefab, so its spawned copy is named "Jewel(Clone)".
            box.jewelPrefab = Host.Prefab(new GameObject("Jewel"));
            var panel = Make<StrongBoxPanel>("StrongBoxPanel");
            panel.strongBox = box;
            for (int i = 0; i < 4; i++)
            {
                dials[i] = Make<SrrongBoxButton>("Dial" + i);
                dials[i].whichBut = i;
                dials[i].panel = panel;
                // The label is a child of the dial, and the test reads each dial's digit through
                // GetComponentInChildren.
                Make<TextMeshProUGUI>("Label" + i).transform.SetParent(dials[i].transform);
            }
        });
        void Dial(int which, int times) { for (int i = 0; i < times; i++) dials[which].ClickCode(); }
        UIManager.uiM.checkButton = new GameObject("CheckButton");   // shown, as at the box

        // The dials start at 0: six clicks set dial 1 to 6, and seven set dial 3 to 7.
        Dial(1, 6);
        Dial(3, 7);
        Assert.Equal(0, DataManager.dm.strongBoxOpen);   // 0 6 0 7
        Dial(2, 10);
        Assert.Equal("0", dials[2].GetComponentInChildren<TextMeshProUGUI>().text);   // 9 wraps to 0
        Assert.Equal(0, DataManager.dm.strongBoxOpen);
        Dial(3, 1);
        Assert.Equal(1, DataManager.dm.strongBoxOpen);   // 0 6 0 8
        Assert.Equal("open", box.GetComponent<SpriteRenderer>().sprite.name);
        // Exactly one jewel is spawned into the slot when the box opens.
        Assert.Equal("Jewel(Clone)", box.jewelSlot.transform.GetChild(0).name);
        Assert.Equal(1, box.jewelSlot.transform.childCount);
        Assert.False(UIManager.uiM.checkButton.activeSelf);
    }
}
