/*
 * Runs a one-time night scare on player entry while handEvent is 0. It shows the hand, raises its
 * virtual camera to priority 12 with an ease-in-out blend, freezes movement and plays a sound.
 * Three seconds later, OutEvent drops the priority to 8, switches to cut blends, restores movement
 * and hides the hand.
 */
using UnityEngine;
using Cinemachine;
public class HandEvent : MonoBehaviour
{
    public CinemachineVirtualCamera cinemachine;
    public GameObject toilet2;
    public GameObject hand;
    public CinemachineBrain brain;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && DataManager.dm.handEvent == 0 && !GameManager.gm.isDay)
        {
            // The flag is set first so the trigger cannot fire again.
            DataManager.dm.handEvent = 1;
            toilet2.SetActive(true);
            hand.SetActive(true);
            cinemachine.Priority = 12;
            brain.m_DefaultBlend.m_Style = CinemachineBlendDefinition.Style.EaseInOut;
            GameManager.gm.playerMove = false;
            AudiaoManager.PlayHandEvent();
            Invoke("OutEvent", 3);
        }
    }
    void OutEvent()
    {
        cinemachine.Priority = 8;
        brain.m_DefaultBlend.m_Style = CinemachineBlendDefinition.Style.Cut;
        GameManager.gm.playerMove = true;
        hand.SetActive(false);
    }
}
