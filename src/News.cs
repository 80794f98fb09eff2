/*
 * Hooked to its Button in Awake, ReadNewsEvent plays one-time dialogs driven by DataManager flags:
 * diary1In from 1 to 2, then either news from 1 to 2 with texts or creed4 from 1 to 2 with texts2.
 * Draw2 sets news and creed4 to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class News : MonoBehaviour
{
    public string[] texts;
    public string[] texts2;
    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(ReadNewsEvent);
    }
    public void ReadNewsEvent()
    {
        if (DataManager.dm.diary1In == 1)//如果拿到了第一个物品
        {
            string[] diaryTexts = new string[] { "十年前，正好是他父母去世的那年。",
            "困扰陈的事情一定和他父母有关了。",
            "是什么原因让十年前的事情一直影响着陈？" };
            DataManager.dm.diary1In = 2;
            UIManager.ShowDialog(diaryTexts, 3f, true);
        }
        // Because of the else-if, when news and creed4 are both 1, only texts plays on this click
        // and creed4 waits for the next one.
        if (DataManager.dm.news == 1)
        {
            DataManager.dm.news = 2;
            UIManager.ShowDialog(texts, 3f, true);
        }
        else if (DataManager.dm.creed4 == 1)
        {
            DataManager.dm.creed4 = 2;
            UIManager.ShowDialog(texts2, 3f, true);
        }


    }
}
