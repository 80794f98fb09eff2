using System.Linq;
using Example;
using TMPro;
using UnityEngine;
using UnityStandIn;
using Xunit;

// Tests through the example host's scenes, driven as a player drives them.
public abstract class GameTest : StandInTest
{
    protected GameTest() => Scenes.RegisterAll();

    // A save as the game writes it: scene, player x, day or night, intro and first night done, and the values given.
    protected static void Save(int scene, float x, bool night, params (string key, int value)[] values)
    {
        PlayerPrefs.SetInt("sceneIndex", scene);
        PlayerPrefs.SetFloat("playerX", x);
        PlayerPrefs.SetFloat("playerY", 0);
        PlayerPrefs.SetInt("isDay", night ? 1 : 0);
        PlayerPrefs.SetInt("firstIn", 0);
        PlayerPrefs.SetInt("firstNight", 0);
        foreach (var (key, value) in values) PlayerPrefs.SetInt(key, value);
    }

    // From the main menu, as a player starts: a save is continued.
    protected static void Start()
    {
        Host.LoadScene(0);
        Assert.Null(Game.Click("StartButton"));
        Game.Wait(1);
    }

    // A fresh start of the program with that save (what happened before must have logged no exception).
    protected static void Play(int scene, float x, bool night, params (string key, int value)[] values)
    {
        Assert.Empty(Host.Errors);
        Host.Reset();
        Scenes.RegisterAll();
        Save(scene, x, night, values);
        Start();
    }

    protected static GameObject Find(string name) => Host.Find(name);
    protected static bool Shown(string name) => Host.Find(name) != null;
    protected static GameObject SlotOf(string item) => Host.Objects.First(g => g.GetComponent<Slot>()?.item.name == item);
    protected static string Label(string name) => Find(name).GetComponentInChildren<TextMeshProUGUI>().text;
    protected static string Dialog => UIManager.uiM.dialogPanel.activeSelf ? UIManager.uiM.dialog.text : null;
    protected static float X => Game.Player.transform.position.x;
    protected static DataManager Data => DataManager.dm;
    protected static bool Holds(int itemID) =>
        ItemManager.im.itemList.itemList.Any(i => i.itemID == itemID)
        && Host.Objects.Any(g => g.GetComponent<Slot>()?.item.itemID == itemID);

    protected static void WalkTo(string name) => Assert.Null(Game.Walk(Find(name).transform.position.x));
    protected static void Check(string at)
    {
        WalkTo(at);
        Assert.Null(Game.Click("CheckButton"));
    }
    protected static void Collect(string at)
    {
        WalkTo(at);
        Assert.Null(Game.Click("CollectButton"));
    }
}
