/*
 * Switches a shower on and off. A check press inside the trigger plays or stops the particle
 * system and its audio together, and the button label offers the opposite of ps.isPlaying.
 */
using UnityEngine;

public class ShowerContorll : MonoBehaviour
{
    private bool triggerStay = false;
    public ParticleSystem ps;
    public AudioSource audioSource;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            triggerStay = true;
            if (ps.isPlaying)
                UIManager.ShowCheckButton("关闭");
            else
                UIManager.ShowCheckButton("打开");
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
                // The state is read from ps.isPlaying, not from the audio, and the two stay in
                // step because each press changes both.
                if (ps.isPlaying)
                {

                    audioSource.Stop();
                    ps.Stop();
                    UIManager.SetCheckButtonText("打开");
                }

                else
                {
                    audioSource.Play();
                    ps.Play();
                    UIManager.SetCheckButtonText("关闭");
                }
            }

        }
    }
}
