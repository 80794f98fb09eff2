/*
 * Trigger between kitchen and toilet that moves the player to the other room on each entry.
 * inKitchen starts true and is not saved, so the first entry after loading goes to the toilet.
 * Each move teleports the player to the inspector coordinates at z 0, enables one virtual camera
 * and disables the other. Toilet music starts on entering at night and stops on leaving.
 */
using UnityEngine;
using Cinemachine;
public class ToiletCollider : MonoBehaviour
{
    public CinemachineVirtualCamera cm1;
    public CinemachineVirtualCamera cm2;
    Transform player;
    [Header("进入厕所和厨房进出的坐标")]
    public Vector2 kitchenPostion = new Vector2(0f, 0f);
    public Vector2 toiletPostion = new Vector2(0f, 0f);
    bool inKitchen = true;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            player = other.transform;
            if (inKitchen)
                EnterToilet();
            else
                EnterKitchen();
        }
    }
    /// <summary>
    /// 进入厕所，设定Toilet的相机为主第一摄像机
    /// </summary>
    void EnterToilet()
    {
        if (!GameManager.gm.isDay) AudiaoManager.PlayToiletBGM();
        inKitchen = false;
        player.position = new Vector3(toiletPostion.x, toiletPostion.y, 0);
        cm2.enabled = true;
        cm1.enabled = false;
    }
    /// <summary>
    /// 进入厨房，设定Kitchen的相机为主第一摄像机
    /// </summary>
    void EnterKitchen()
    {
        // StopToiletBGM checks isPlaying, so it does nothing when no music plays.
        AudiaoManager.StopToiletBGM();
        inKitchen = true;
        player.position = new Vector3(kitchenPostion.x, kitchenPostion.y, 0);
        cm1.enabled = true;
        cm2.enabled = false;
    }
}
