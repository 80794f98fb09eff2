/*
 * A toggleable fixture used for both the fridge and the toilet. A check press inside the trigger
 * plays the sound chosen by interaction, flips refrigerator2 on or off, and relabels the button to
 * the opposite action. For the fridge, the first press also shows a one-time dialog guarded by
 * refrigeratorOpen.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Refrigerator : MonoBehaviour
{
    public GameObject refrigerator2;
    public Interaction interaction;
    private bool triggerStay = false;

    public enum Interaction
    {
        refrigerator, toilet
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            triggerStay = true;
            string hitString;
            // The label names the next action, so an active refrigerator2 makes the prompt offer
            // closing.
            if (refrigerator2.activeSelf)
                hitString = "关闭";
            else
                hitString = "打开";
            UIManager.ShowCheckButton(hitString);
        }
    }
    void OnTriggerExit2D(Collider2D other)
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
                // OnPlay runs before the flip, so the sound plays on both opening and closing.
                OnPlay();
                refrigerator2.SetActive(!refrigerator2.activeSelf);
                if (refrigerator2.activeSelf)
                    UIManager.SetCheckButtonText("关闭");
                else
                    UIManager.SetCheckButtonText("打开");
            }
        }
    }

    private void OnPlay()
    {
        if (interaction == Interaction.toilet)
        {
            AudiaoManager.PlayToilet();

        }
        else if (interaction == Interaction.refrigerator)
        {
            AudiaoManager.PlayRefrigeSound();
            // refrigeratorOpen moves from 0 to 1 here once, so the dialog appears on the first
            // fridge press only, whichever way that press flips it.
            if (DataManager.dm.refrigeratorOpen == 0)
            {
                DataManager.dm.refrigeratorOpen = 1;
                UIManager.ShowDialog(new string[] { "我从未在他的冰箱里看见过酒。",
                    "很久以前陈就说过，他很讨厌酒。",
                "每次聚会，他都是喝碳酸饮料。" }, 3f, true);
            }
        }
    }
}
