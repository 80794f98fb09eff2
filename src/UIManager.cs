/*
 * Holds one persistent set of HUD controls and exposes them through static methods that act on the
 * single instance uiM, so callers need its Awake to have run. Dialogs block player movement by
 * clearing GameManager.gm.playerMoveDialog. Update closes a dialog once its deadline passes and
 * also steps through queued multi-line text. Button presses arrive as public bool flags set by
 * pointer handlers such as PrePage, and the Click methods consume them one at a time. The other
 * methods show, hide or fill panels, the item shower and the progress masks, and replay the item
 * bar tween.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    [Header("UI状态")]
    public bool itemOpen;
    /// <summary>
    /// The Click methods below read and clear these flags, and PrePage sets prePagePress while its
    /// button is held.
    /// </summary>
    public bool checkPress, collectPress,flashPress,nextPagePress,prePagePress;

    [Header("single dialog show time,this value controlled by user")]
    public float dialogMaxTime = 2.5f;
    /// <summary>
    /// This is an absolute Time.time deadline after which Update closes the dialog, and
    /// dialogMaxTime is only its default length.
    /// </summary>
    private float dialogTime;//this value controlled by program

    [Header("UI控件")]

    public TextMeshProUGUI dialog;
    public GameObject dialogPanel;

    public GameObject itemShower;
    public GameObject itemImageShower;
    public GameObject itemTextShower;

    public GameObject itemTextShower3Panel;

    public GameObject pageButton;

    public GameObject checkButton;
    public GameObject collecButton;

    public GameObject cipherPanel;

    public GameObject itemButton;

    public GameObject flashButton;

    public GameObject itemsPanel;

    public GameObject prograssBar,powerPrograss;
    Mask prograssMask;
    public Mask powerPrograssMask;
    /// <summary>
    /// These full heights are captured in Start, and the progress setters scale them by a fraction.
    /// </summary>
    float maskHeight,powerMaskHeight;

    public GameObject gameOverPanel;
    public GameObject diedReson;
    public GameObject restartButton, mainMenuButton;

    public GameObject doorCipherPanel;
    public GameObject nextButton, preButton;

    public GameObject finishPanel;

    public GameObject TeachPanel;

    public GameObject gaoNeng;

    bool dialogShowing;

    public static UIManager uiM;

    /// <summary>
    /// These hold the queued lines of a multi-line dialog, the index of the next line to show and
    /// the seconds each line stays; texts is null when nothing is queued.
    /// </summary>
    string[] texts;
    int textC;
    float timeInterval;

    void Awake()
    {
        // A second UIManager, such as one in a scene loaded later, destroys itself, so uiM and the
        // static methods keep pointing at the first one, which survives scene loads.
        if (uiM!=null)
        {
            Destroy(gameObject);
            return;
        }
        uiM = this;
        DontDestroyOnLoad(gameObject);
    }


    // Start is called before the first frame update
    void Start()
    {
        // Both tweens are built once, paused and kept alive with SetAutoKill(false), so
        // SwitchItemPanel can replay them forward and backward; with auto-kill on, a tween is
        // removed after it completes and the reverse would have nothing to play.
        var itemsPanelTween =itemsPanel.GetComponent<RectTransform>().DOAnchorPosY(-55f, 0.3f, false);
        itemsPanelTween.SetAutoKill(false);
        itemsPanelTween.Pause();
        var itemButtonTween = itemButton.GetComponent<RectTransform>().DOAnchorPosY(-150f, 0.3f, false);
        itemButtonTween.SetAutoKill(false);
        itemButtonTween.Pause();
        itemButton.GetComponent<Button>().onClick.AddListener(SwitchItemPanel);

        // This replaces powerPrograssMask with the first Mask under powerPrograss, whatever the
        // Inspector held.
        prograssMask = prograssBar.GetComponentInChildren<Mask>();
        powerPrograssMask = powerPrograss.GetComponentInChildren<Mask>();
        maskHeight = prograssMask.rectTransform.rect.height;
        powerMaskHeight = powerPrograssMask.rectTransform.rect.height;
    }

    static void SetDialogText(string text)
    {
        uiM.dialog.text = text;
    }
    public static void CloseDialog()
    {
        uiM.dialogPanel.SetActive(false);
        GameManager.gm.playerMoveDialog = true;
    }
    public static void ShowDialog(string text)
    {
        // A new dialog drops the lines still queued from an earlier multi-text one.
        uiM.texts = null;
        SetDialogText(text);
        // This is the default deadline; the overloads below overwrite it, and playerMoveDialog
        // too, after calling this method.
        uiM.dialogTime = Time.time+uiM.dialogMaxTime;
        uiM.dialogShowing = true;
        uiM.dialogPanel.SetActive(true);
        GameManager.gm.playerMoveDialog = false;
    }
    public static void ShowDialog(string text, float time)
    {
        ShowDialog(text);
        uiM.dialogTime = Time.time + time;
    }
    public static void ShowDialog(string[] texts,float time)
    {
        // This expects at least one line. texts is assigned only after ShowDialog(texts[0])
        // because that call clears uiM.texts. The total time is the number of lines times the
        // interval, so three lines at 2 seconds give a 6 second dialog.
        ShowDialog(texts[0]);
        uiM.dialogTime = Time.time + texts.Length * time;
        uiM.texts = texts;
        uiM.timeInterval = time;
        uiM.textC = 0;
    }

    public static void ShowDialog(string[] texts, float time,bool ismove)
    {
        ShowDialog(texts, time);
        // This is set after the base call, which always clears it, so passing true lets the player
        // walk during the dialog.
        GameManager.gm.playerMoveDialog = ismove;
    }
    public static void ShowDialog(string text,bool isMove)
    {
        ShowDialog(text);
        GameManager.gm.playerMoveDialog = isMove;
    }


    #region 物品显示相关
    /// <summary>
    /// Unlike the other overloads, this one throws when the shower is already open instead of
    /// logging a warning.
    /// </summary>
    public static void ShowItemShower(Sprite sprite, string text)
    {
        if (uiM.itemShower.activeSelf)
        {
            throw new System.Exception("ItemShower已经在显示了,但是还在尝试显示,请检查逻辑");
        }
        uiM.itemShower.SetActive(true);
            
        uiM.itemImageShower.GetComponent<Image>().sprite = sprite;
        
        uiM.itemTextShower.GetComponent<TextMeshProUGUI>().text = text;
        GameManager.gm.playerMoveDialog = false;
    }

    
    public static void SetItemShowerText(string text)
    {
        // This writes the text child of itemImageShower, the same field the text-only
        // ShowItemShower fills, and PrePage uses it to change diary pages.
        uiM.itemImageShower.GetComponentInChildren<TextMeshProUGUI>().text = text;
    }

    public static void SetItemShowerTextSize(int size)
    {
        uiM.itemImageShower.GetComponentInChildren<TextMeshProUGUI>().fontSize = size ;
    }

    public static void ShowPageButton()
    {
        if (!uiM.pageButton.activeSelf)
        {
            uiM.pageButton.SetActive(true);
        }
    }

    public static void ClosePageButton()
    {
        if (uiM.pageButton.activeSelf)
        {
            uiM.pageButton.SetActive(false);
        }
    }

    public static void ShowItemShower(string text)
    {
        if (uiM.itemShower.activeSelf)
        {
            Debug.LogWarning( "ItemShower已经在显示了,但是还在尝试显示,请检查逻辑");
        }
        uiM.itemShower.SetActive(true);

        // The sprite and the name text are cleared so a previous item's image and name do not
        // remain.
        uiM.itemImageShower.GetComponent<Image>().sprite = null;

        uiM.itemTextShower.GetComponent<TextMeshProUGUI>().text = "";

        uiM.itemImageShower.GetComponentInChildren<TextMeshProUGUI>().text = text;
        GameManager.gm.playerMoveDialog = false;
    }

    public static void ShowItemShower(Sprite sprite, string text,bool isCenterText)
    {
        if (uiM.itemShower.activeSelf)
        {
            Debug.LogWarning("ItemShower已经在显示了,但是还在尝试显示,请检查逻辑");
        }
        uiM.itemShower.SetActive(true);

        uiM.itemImageShower.GetComponent<Image>().sprite = sprite;

        // The text goes to itemTextShower3Panel, and the two other text fields are emptied.
        uiM.itemTextShower3Panel.SetActive(true);

        uiM.itemTextShower3Panel.GetComponentInChildren<TextMeshProUGUI>().text = text;

        uiM.itemTextShower.GetComponent<TextMeshProUGUI>().text = "";
        uiM.itemImageShower.GetComponentInChildren<TextMeshProUGUI>().text = "";

        GameManager.gm.playerMoveDialog = false;
    }

    public static void ShowItemShower(Sprite sprite, string text,string name)
    {
        // The call above empties itemTextShower, so the name has to be written after it.
        ShowItemShower(sprite, text,true);
        uiM.itemTextShower.GetComponent<TextMeshProUGUI>().text = name;
    }
    #endregion

    void Update()
    {
        //到时间了关闭
        if (dialogShowing&&Time.time>dialogTime)
        {
            dialogShowing = false;
            CloseDialog();
        }

        //显示多重Dialog
        if (texts!=null)
        {
            if (Time.time> dialogTime- (texts.Length *timeInterval - textC * timeInterval))
            {
                SetDialogText(texts[textC]);
                textC++;
            }
            if (textC==texts.Length)
            {
                // Clearing texts right after the last line keeps textC from indexing past the
                // array, while the dialog itself still closes at dialogTime.
                texts = null;
            }
        }
    }

    #region 物品栏相关
    public static void SwitchItemPanel()
    {
        // itemOpen tracks the direction: forward moves the panel to -55 and the button to -150 on
        // Y over 0.3 seconds, and backward returns them.
        if (uiM.itemOpen)
        {
            uiM.itemsPanel.transform.DOPlayBackwards();
            uiM.itemOpen = false;
            uiM.itemButton.transform.DOPlayBackwards();
        }
        else
        {
            uiM.itemsPanel.transform.DOPlayForward();
            uiM.itemOpen = true;
            uiM.itemButton.transform.DOPlayForward();
            
        }
    }
    #endregion

    #region 检查按钮相关
    public static void ShowCheckButton(string text)
    {
        // A button that is already visible keeps its old text, so SetCheckButtonText is needed to
        // change it.
        if (uiM.checkButton.activeSelf)
        {
            Debug.Log("CheckButton已经显示出来了,但仍尝试显示,请检查逻辑");
            return;
        }
        uiM.checkButton.GetComponentInChildren<TextMeshProUGUI>().text = text;
        uiM.checkButton.SetActive(true);
    }

    public static void SetCheckButtonText(string text)
    {
        uiM.checkButton.GetComponentInChildren<TextMeshProUGUI>().text = text;
    }

    public static void CloseCheckButton()
    {
        // This only logs when the button is already closed and still deactivates it, whereas
        // CloseCollectButton throws in that case.
        if (!uiM.checkButton.activeSelf)
        {
            Debug.LogWarning("CheckButton已经关闭,但仍尝试关闭,请检查逻辑");
        }
        uiM.checkButton.SetActive(false);
    }
    #endregion

    #region 收集按钮相关
    public static void ShowCollectButton(string text)
    {
        // The text is written even when the button was already showing, since the early return
        // only leaves ShowCollectButton().
        ShowCollectButton();
        uiM.collecButton.GetComponentInChildren<TextMeshProUGUI>().text = text;
    }

    public static void ShowCollectButton()
    {
        if (uiM.collecButton.activeSelf)
        {
            Debug.Log("Collect已经显示出来了,但仍尝试显示");
            return;
        }
        uiM.collecButton.SetActive(true);
    }

    public static void CloseCollectButton()
    {
        if (!uiM.collecButton.activeSelf)
        {
            throw new System.Exception("Collect已经关闭,但仍尝试关闭,请检查逻辑");
        }
        uiM.collecButton.SetActive(false);
    }

    #endregion

    #region 按钮监测
    /// <summary>
    /// Each Click method returns true at most once per press, because a set flag is cleared as it
    /// is reported. While its button is hidden the method returns false and leaves the flag
    /// untouched, and CheckClick also returns false while a dialog is open.
    /// </summary>
    public static bool CheckClick()
    {
        if (!uiM.checkButton.activeSelf||uiM.dialogPanel.activeSelf)//对于电子闪存,防止弹出窗口时按键被自动识别为可点击影响游戏逻辑
        {
            return false;
        }
        bool isClick = uiM.checkPress;
        if (isClick)
        {
            uiM.checkPress = false;
        }
        return isClick;
    }
    public static bool CollectClick()
    {
        if (!uiM.collecButton.activeSelf)
        {
            return false;
        }
        bool isClick = uiM.collectPress;
        if (isClick)
        {
            uiM.collectPress = false;
        }
        return isClick;
    }

    public static bool NextClick()
    {
        if (!uiM.nextButton.activeSelf)
        {
            return false;
        }
        bool isClick = uiM.nextPagePress;
        if (isClick)
        {
            uiM.nextPagePress = false;
        }
        return isClick;
    }
    public static bool PreClick()
    {
        if (!uiM.preButton.activeSelf)
        {
            return false;
        }
        bool isClick = uiM.prePagePress;
        if (isClick)
        {
            uiM.prePagePress = false;
        }
        return isClick;
    }
    public static bool FlashClick()
    {
        if (!uiM.flashButton.activeSelf)
        {
            return false;
        }
        bool isClick = uiM.flashPress;
        if (isClick)
        {
            uiM.flashPress = false;
        }
        return isClick;
    }
    #endregion

    #region 电子键盘相关

    public static void OpenCiptherPanel()
    {
        uiM.cipherPanel.SetActive(true);
    }
    public static void CloseCiptherPanel()
    {
        uiM.cipherPanel.SetActive(false);
    }

    #endregion

    #region 手电筒相关
    public static void SwitchFlashButton()
    {
        if (GameManager.gm.isDay)
        {
            if (uiM.flashButton.activeSelf)
            {
                uiM.flashButton.SetActive(false);
            }
        }
        else
        {
            if (!uiM.flashButton.activeSelf)
            {
                uiM.flashButton.SetActive(true);
            }
        }
    }
    #endregion

    #region 进度条

    /// <summary>
    /// prograss is a fraction of the height read in Start and is not clamped: with maskHeight 200,
    /// a value of 0.25 gives 50 units.
    /// </summary>
    public static void SetPrograss(float prograss)
    {
        uiM.prograssMask.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, uiM.maskHeight * prograss);
    }

    public static void SetPowerPrograss(float prograss)
    {
        uiM.powerPrograssMask.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, uiM.powerMaskHeight * prograss);
    }

    public static void ShowPowerPrograss()
    {
        if (!uiM.powerPrograss.activeSelf)
        {
            uiM.powerPrograss.SetActive(true);
        }else
        Debug.Log("进度条存在");
    }
    
    /// <summary>
    /// This throws when the bar is already visible, while the other progress methods only log.
    /// </summary>
    public static void ShowPrograss()
    {
        if (!uiM.prograssBar.activeSelf)
        {
            uiM.prograssBar.SetActive(true);
        }
        else
            throw new System.Exception("进度条已经存在");
    }
    public static void ClosePowerPrograss()
    {
        if (uiM.powerPrograss.activeSelf)
        {
            uiM.powerPrograss.SetActive(false);
        }
        else
            Debug.Log("Warnning------------------进度条已经关闭");
    }
    public static void ClosePrograss()
    {
        if (uiM.prograssBar.activeSelf)
        {
            uiM.prograssBar.SetActive(false);
        }
        else
            Debug.Log("Warnning------------------进度条已经关闭");
    }

    #endregion

    #region 游戏结束面板
    public static void ShowGameOverPanel(string text)
    {
        if (uiM.gameOverPanel.activeSelf)
        {
            Debug.Log("GameOverPanel重复打开");
        }
        else
            uiM.gameOverPanel.SetActive(true);

        // The reason text is updated even when the panel was already open.
        uiM.diedReson.GetComponent<TextMeshProUGUI>().text = text;
    }

    public static void CloseGameOverPanel()
    {
        if (!uiM.gameOverPanel.activeSelf)
        {
            Debug.Log("GameOverPanel重复关闭");
        }
        else uiM.gameOverPanel.SetActive(false);
    }

    #endregion

    #region 门密码
    /// <summary>
    /// The panel changes only when isShow differs from its current state; otherwise the call just
    /// logs.
    /// </summary>
    public static void SetDoorCipherPanel(bool isShow)
    {
        if (uiM.doorCipherPanel.activeSelf!= isShow)
        {
            uiM.doorCipherPanel.SetActive(isShow);
        }
        else
        Debug.Log("DoorCipherPanel已经是" + isShow.ToString());
    }

    #endregion

    #region 结束界面

    public static void ShowFinishPanel()
    {
        uiM.finishPanel.SetActive(true);
        // The fade takes the panel image's alpha to 1 over 3 seconds, starting from whatever alpha
        // it had.
        uiM.finishPanel.GetComponent<Image>().DOFade(1, 3);
    }

    #endregion

    #region 教学面板
    public static void ShowTeachPanel(string text)
    {
        uiM.TeachPanel.GetComponentInChildren<TextMeshProUGUI>().text = text;
        uiM.TeachPanel.SetActive(true);
    }
    #endregion

    #region 高能表面板

    public static void ShowGaoNeng()
    {
        uiM.gaoNeng.SetActive(true);
    }

    public static void closeGaoNeng()
    {
        uiM.gaoNeng.SetActive(false);
    }




    #endregion
}
