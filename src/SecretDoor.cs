/*
 * Lets the player use the check button at a door to move within the same scene. A door0 instance
 * teleports the player to secretPos and raises the virtual camera's priority to 11. A door1
 * instance teleports to room2Pos and lowers it to 9.
 */
using UnityEngine;
using Cinemachine;
public class SecretDoor : MonoBehaviour
{
    public enum DoorType
    {
        door0,
        door1
    }
    public DoorType door;
    public Vector2 secretPos;
    public Vector2 room2Pos;
    private bool triggerStay;
    public CinemachineVirtualCamera virtualCamera;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            triggerStay = true;
            UIManager.ShowCheckButton("进入");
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
            if (UIManager.CheckClick())
            {
                if (door == DoorType.door0)
                    EnterSecretRoom();
                else
                    EnterRoom2();
            }
        }
    }
    void EnterSecretRoom()
    {
        // Only x and y come from the inspector; z is forced to 0.
        GameManager.player.transform.position = new Vector3(secretPos.x, secretPos.y, 0);
        // Cinemachine follows the highest-priority virtual camera, so 11 makes this one take over
        // from cameras below 11, and 9 hands control to any camera at 10 or above.
        virtualCamera.Priority = 11;
    }
    void EnterRoom2()
    {
        GameManager.player.transform.position = new Vector3(room2Pos.x, room2Pos.y, 0);
        virtualCamera.Priority = 9;
    }
}
