/*
 * Moves this object left in three steps. After a 2-second lead-in from PrependInterval, it makes
 * three 0.2-second moves of 1.5 local units, 2 seconds apart: 4.5 units over 6.6 seconds.
 */
using UnityEngine;
using DG.Tweening;
public class Nightmare : MonoBehaviour
{
    Transform trans;
    private void Start()
    {
        var sequence = DOTween.Sequence();
        trans = GetComponent<Transform>();
        var tween1 = trans.DOBlendableLocalMoveBy(new Vector3(-1.5f, 0), 0.2f);
        var tween2 = trans.DOBlendableLocalMoveBy(new Vector3(-1.5f, 0), 0.2f);
        var tween3 = trans.DOBlendableLocalMoveBy(new Vector3(-1.5f, 0), 0.2f);
        sequence.Append(tween1);
        sequence.AppendInterval(2);
        sequence.Append(tween2);
        sequence.AppendInterval(2);
        sequence.Append(tween3);
        sequence.PrependInterval(2);
    }
}
