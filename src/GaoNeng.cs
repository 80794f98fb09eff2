/*
 * Shows the GaoNeng warning UI for three seconds when the player enters. Each frame, it removes
 * itself once the mode is off or once its event, chosen by type, has happened.
 */
using UnityEngine;

public class GaoNeng : MonoBehaviour
{
    public int type;
    private void Update()
    {
        if (DataManager.dm.gaoNengMode == 0) Destroy(gameObject);

        if (type == 0 && DataManager.dm.tvEvent == 1) Destroy(gameObject);
        else if (type == 1 && DataManager.dm.handEvent == 1) Destroy(gameObject);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            UIManager.ShowGaoNeng();
            Invoke("CloseGaoNeng", 3);
        }
    }
    void CloseGaoNeng()
    {
        UIManager.closeGaoNeng();
    }
    private void OnDestroy()
    {
        UIManager.closeGaoNeng();
    }
}
