/*
 * Handles one dial button of the cipher panel. Each click advances the button's own symbol and
 * writes it into the panel slot chosen by _CipherId. The click then updates the button image and
 * asks the panel to test the combination.
 */
using UnityEngine;
using UnityEngine.UI;

public class CiptherButton : MonoBehaviour
{
    [Header("当前的密码格")]
    public int _CipherId;//当前的密码格
    /// <summary>
    /// Starts at eye, the first enum member, the same default as the panel's three slots.
    /// </summary>
    CipherPanel.Cipther num;//当前的密码状态
    public Image spriteImage;
    public CipherPanel cipherPanel;
    public void OnCipherClick()
    {
        // Wraps after the last symbol: cross becomes eye, while drip++ gives cross.
        if (num == CipherPanel.Cipther.cross)
        {
            num = CipherPanel.Cipther.eye;
        }
        else
        {
            num++;
        }
        // The slot must be written before UnLock reads all three slots, or the newest symbol would
        // be missed.
        SwitchCipher();
        SwitchSprite();
        cipherPanel.UnLock();

    }
    void SwitchCipher()
    {
        // Only ids 0, 1 and 2 map to num1, num2 and num3; any other id throws on the first click.
        switch (_CipherId)
        {
            case 0:
                cipherPanel.num1 = num;
                break;
            case 1:
                cipherPanel.num2 = num;
                break;
            case 2:
                cipherPanel.num3 = num;
                break;
            default:
                throw new System.Exception("输入的密码格iD有误,最多只能是2,你的是:" + _CipherId);
        }
    }
    void SwitchSprite()
    {
        switch (num)
        {
            case CipherPanel.Cipther.eye:
                spriteImage.sprite = cipherPanel._eye;
                break;
            case CipherPanel.Cipther.angle:
                spriteImage.sprite = cipherPanel._angle;
                break;
            case CipherPanel.Cipther.heart:
                spriteImage.sprite = cipherPanel._heart;
                break;
            case CipherPanel.Cipther.drip:
                spriteImage.sprite = cipherPanel._drip;
                break;
            case CipherPanel.Cipther.cross:
                spriteImage.sprite = cipherPanel._cross;
                break;
            default:
                throw new System.Exception("当前密码数字不是任何一个对应密码: "+num);
        }
    }
}
