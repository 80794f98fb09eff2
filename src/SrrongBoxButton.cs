/*
 * One digit wheel of the safe. Each click advances codeNow from 0 through 9 and back to 0, writes
 * it into the panel at whichBut, refreshes the label, and asks the panel to test the code.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class SrrongBoxButton : MonoBehaviour
{
    /// <summary>
    /// Indexes StrongBoxPanel's four-element codes array, so it must be 0 to 3.
    /// </summary>
    public int whichBut;
    public StrongBoxPanel panel;
    TextMeshProUGUI text;
    int codeNow;
    private void Awake()
    {
        text = GetComponentInChildren<TextMeshProUGUI>();
    }

    public void ClickCode()
    {
        if (codeNow == 9)
            codeNow = 0;
        else
            codeNow++;
        panel.SetCode(whichBut, codeNow);
        SetCode();
        panel.CheckCode();
    }
    void SetCode()
    {
        text.text = codeNow.ToString();

    }

}
