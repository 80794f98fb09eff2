/*
 * Holds the four entered digits, blocks player movement while visible, and calls strongBox.OpenBox
 * when the digits read 0, 6, 0, 8 in order.
 */
using UnityEngine;

public class StrongBoxPanel : MonoBehaviour
{
    /// <summary>
    /// All four digits start at zero, the same starting value as each button's codeNow.
    /// </summary>
    int[] codes = new int[4];
    public StrongBox strongBox;
    private void OnDisable()
    {
        GameManager.gm.playerMove = true;

    }
    private void OnEnable()
    {
        GameManager.gm.playerMove = false;
    }

    public void SetCode(int index, int code)
    {
        codes[index] = code;
    }
    public void CheckCode()
    {
        if (codes[0] == 0 && codes[1] == 6 && codes[2] == 0 && codes[3] == 8)
        {
            strongBox.OpenBox();
        }

    }

}
