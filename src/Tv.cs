/*
 * A TV switched from its trigger. A check press stops or plays audioSource, relabels the button to
 * the opposite action, then flips screen, so an active screen means the set is on.
 */
using UnityEngine;

public class Tv : MonoBehaviour
{
    public AudioSource audioSource;
    public GameObject screen;

    private bool triggerStay = false;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            triggerStay = true;
            string hitString;
            if (screen.activeSelf)
                hitString = "关闭";
            else
                hitString = "打开";
            // The label names the next action, so an active screen makes the prompt offer
            // switching off.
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

                // Audio and label are chosen from the screen state before the flip at the end;
                // putting the SetActive above this test would invert both.
                if (screen.activeSelf)
                {
                    audioSource.Stop();
                    UIManager.SetCheckButtonText("打开");
                }

                else
                {
                    audioSource.Play();
                    UIManager.SetCheckButtonText("关闭");
                }
                screen.SetActive(!screen.activeSelf);
            }

        }
    }
}
