/*
 * A safe in the scene. Once diary2Num is nonzero, the check button appears while the safe is
 * unopened, and a check press opens StrongBoxPanel for code entry. StrongBoxPanel calls OpenBox
 * when the code matches; OpenBox records the open state, hides the prompt, and shows the open
 * sprite plus a jewel if jewelBuild is 0. Start restores the open look on scene load from
 * strongBoxOpen.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class StrongBox : MonoBehaviour
{
    public GameObject StrongBoxPanel;
    public Sprite openSprite;
    public GameObject jewelSlot;
    public GameObject jewelPrefab;

    private bool triggerStay = false;

    private void Start()
    {
        //如果保险箱已经被打开,则显示出物品和打开状态
        if (DataManager.dm.strongBoxOpen == 1)
            ShowOpen();
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            triggerStay = true;
            //如果保险箱没有被打开,并且包含了日记2
            if (DataManager.dm.strongBoxOpen == 0 && DataManager.dm.diary2Num != 0)
                UIManager.ShowCheckButton("检查");
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            triggerStay = true;
            //如果保险箱没有被打开,并且包含了日记2  且检查按钮没有显示
            if (DataManager.dm.strongBoxOpen == 0 && DataManager.dm.diary2Num != 0 && !UIManager.uiM.checkButton.activeSelf)
                UIManager.ShowCheckButton("检查");
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            triggerStay = false;
            // Closes the button only under the same condition that showed it, so once the box is
            // open, exiting leaves the check button as it is.
            if (DataManager.dm.strongBoxOpen == 0 && DataManager.dm.diary2Num != 0)
                UIManager.CloseCheckButton();
        }
    }


    void Update()
    {
        if (triggerStay)
        {
            //点击或者按下Enter键都可以使用
            if (UIManager.CheckClick())
            {
                StrongBoxPanel.SetActive(true);
            }
        }
    }

    public void OpenBox()
    {
        DataManager.dm.strongBoxOpen = 1;
        UIManager.CloseCheckButton();

        ShowOpen();
    }
    private void ShowOpen()
    {
        //如果保险箱已经被打开,并且没有获取物品
        if (DataManager.dm.strongBoxOpen == 1 && DataManager.dm.jewelBuild==0)
        {
            // The jewel is spawned fresh under jewelSlot at its local origin; a nonzero jewelBuild
            // skips the spawn.
            GameObject jewel = Instantiate(jewelPrefab);
            jewel.transform.SetParent(jewelSlot.transform);
            jewel.transform.localPosition = Vector3.zero;
        }
        // The sprite switches whether or not a jewel spawned, so an emptied safe still looks open.
        GetComponent<SpriteRenderer>().sprite = openSprite;
    }
}
