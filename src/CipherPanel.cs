/*
 * Holds the three symbol dials of the box cipher and the sprites for each symbol. While the panel
 * is enabled, player movement is frozen. UnLock is called after every dial change and opens the
 * box when the dials read eye, heart, angle.
 */
using UnityEngine;
using UnityEngine.UI;
public class CipherPanel : MonoBehaviour
{
    /// <summary>
    /// Member order is the dial order: CiptherButton advances with ++ and wraps from cross back to
    /// eye, giving eye, angle, heart, drip, cross.
    /// </summary>
    public enum Cipther
    {
        eye,
        angle,
        heart,
        drip,
        cross
    }
    [Header("切换密码需要的图片资源")]
    public Sprite _eye;
    public Sprite _angle;
    public Sprite _heart;
    public Sprite _drip;
    public Sprite _cross;

    [Header("当前密码状况")]
    public Cipther num1=Cipther.eye;
    [Header("当前密码状况")]
    public Cipther num2 = Cipther.eye;
    [Header("当前密码状况")]
    public Cipther num3 = Cipther.eye;

    private void OnDisable()
    {
        GameManager.gm.playerMove = true;
    }
    private void OnEnable()
    {
        GameManager.gm.playerMove = false;
    }
    public void UnLock()
    {
        if (num1 == Cipther.eye && num2 == Cipther.heart && num3 == Cipther.angle)
        {
            UIManager.ShowDialog("我打开了这个箱子");
            // Any wrong combination leaves boxOpen unchanged; BoxCipther reads it on the next
            // check click.
            DataManager.dm.boxOpen = 1;
        }
    }
}
