/*
 * Handles checking a trash can from inside its trigger. Before diary0Num is set it reports nothing
 * found, while creed3Build is 0 it reveals the creed3 object, and afterwards it shows a random
 * line from texts. ShowCreed sets creed3Build to 1 when that note is read, which ends the reveal
 * branch.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 垃圾桶
/// </summary>
public class Garbage : MonoBehaviour
{
    public GameObject creed3;
    private bool triggerStay = false;
    public string[] texts;
    void Start()
    {

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            triggerStay = true;
            UIManager.ShowCheckButton("垃圾桶");
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            triggerStay = false;
            UIManager.CloseCheckButton();
        }
    }

    private void Update()
    {
        if (triggerStay)
        {
            //点击或者按下Enter键都可以使用
            if (UIManager.CheckClick())
            {
                if (DataManager.dm.diary0Num == 0)//如果没有开始游戏
                {
                    UIManager.ShowDialog("没有找到什么有用的东西。", true);
                    return;
                }
                if (DataManager.dm.creed3Build == 0)
                {
                    UIManager.ShowDialog("有张纸条。", true);
                    // creed3Build is not changed here, so each check reactivates creed3 until the
                    // note itself is read.
                    creed3.SetActive(true);
                }
                else
                {
                    // Random.Range with ints excludes the upper bound, so with three texts num is
                    // 0, 1 or 2.
                    int num = Random.Range(0, texts.Length);
                    UIManager.ShowDialog(texts[num], true);
                }

            }

        }
    }
}
