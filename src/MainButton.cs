/*
 * Runs the main menu buttons. Each click plays the button sound, replays a slide tween on that
 * button's image and, 0.6 seconds later, loads a scene or quits. Start builds the four tweens once
 * and pauses them, and relabels the start button when the PlayerPrefs value firstIn is 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using TMPro;

public class MainButton : MonoBehaviour
{

    public GameObject startImage;
    public GameObject SettingImage;
    public GameObject exitImage;
    public GameObject aboutImage;
    public TextMeshProUGUI startText;
    private Tweener startT;
    private Tweener settingT;
    private Tweener exitT;
    private Tweener aboutT;
    private void Start()
    {
        // Each tween moves to local x -135 over 0.3 s, and with two Yoyo loops it comes back, so a
        // full play takes 0.6 s, which matches the Invoke delays below.
        startT = startImage.transform.DOLocalMoveX(-135, 0.3f);
        // Auto-kill is off so the tween survives its first completion and DORestart can replay it
        // on every click.
        startT.SetAutoKill(false);
        startT.SetLoops(2, LoopType.Yoyo);
        startT.Pause();

        settingT = SettingImage.transform.DOLocalMoveX(-135, 0.3f);
        settingT.SetAutoKill(false);
        settingT.SetLoops(2, LoopType.Yoyo);
        settingT.Pause();

        exitT = exitImage.transform.DOLocalMoveX(-135, 0.3f);
        exitT.SetAutoKill(false);
        exitT.SetLoops(2, LoopType.Yoyo);
        exitT.Pause();

        aboutT = aboutImage.transform.DOLocalMoveX(-135, 0.3f);
        aboutT.SetAutoKill(false);
        aboutT.SetLoops(2, LoopType.Yoyo);
        aboutT.Pause();
        // firstIn defaults to 1, so the label changes only after a 0 has been stored under that
        // key.
        if (PlayerPrefs.GetInt("firstIn", 1) == 0)
            startText.text = "继续";
    }
    public void StartClick()
    {
        AudiaoManager.PlayButton();
        startImage.transform.DORestart();
        // Invoke finds the target by its name string, so renaming StartClickOn or the other
        // targets breaks these calls without a compile error.
        Invoke("StartClickOn", 0.6f);
    }
    void StartClickOn()
    {
        SceneManager.LoadScene(1);
    }
    public void ExitClick()
    {
        AudiaoManager.PlayButton();
        exitImage.transform.DORestart();
        Invoke("ExitClickOn", 0.6f);
    }
    void ExitClickOn()
    {
        Application.Quit();
    }
    public void AboutClick()
    {
        AudiaoManager.PlayButton();
        aboutImage.transform.DORestart();
        Invoke("AboutClickOn", 0.6f);
    }
    void AboutClickOn()
    {
        // Build indices 1, 5 and 6 used by these loaders must match the scene order in the build
        // settings.
        SceneManager.LoadScene(5);
    }
    public void SettingClick()
    {
        AudiaoManager.PlayButton();
        SettingImage.transform.DORestart();
        Invoke("SettingClickOn", 0.6f);
    }
    void SettingClickOn()
    {
        SceneManager.LoadScene(6);
    }
}
