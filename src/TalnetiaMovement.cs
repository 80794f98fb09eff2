/*
 * Moves the player sideways from keyboard or touch input, and places it on the bed, at its wake
 * spot or at a saved position. Update turns input into xVelocity, FixedUpdate applies it to the
 * Rigidbody2D, and TalnetiaAnimation reads it for the walk animation. Input counts only while both
 * GameManager.gm.playerMove and playerMoveDialog are true, and UIManager clears playerMoveDialog
 * while a dialog or the item shower is open. Awake registers this object as GameManager.player.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TalnetiaMovement : MonoBehaviour
{
    [Header("移动参数")]
    public float speed = 2.5f;

    [Header("状态")]

    public float xVelocity;

    public Vector2 bedPosition = new Vector2(-4.42f, 1.13f);

    public Vector2 wakePosition = new Vector2(-2.2f, 0);

    Rigidbody2D rb;
    BoxCollider2D coll;

    float screenH, screenW;

    void Awake()
    {
        GameManager.player = gameObject;
    }

    // Start is called before the first frame update
    void Start()
    {
        // rb must be fetched before CreatePlayer, which writes rb.position.
        rb = GetComponent<Rigidbody2D>();
        coll = GetComponent<BoxCollider2D>();

        screenH = Screen.height;
        screenW = Screen.width;

        CreatePlayer();
    }

    // Update is called once per frame
    void Update()
    {
        if (!GameManager.gm.playerMove||!GameManager.gm.playerMoveDialog)
        {
            return;
        }

        
        xVelocity = Input.GetAxis("Horizontal");

        // A touch that is not over UI and not ending overrides the axis: with screenW 1080, a
        // touch at x 700 is past 540 and gives 1, and any x up to 540 gives -1.
        if (Input.touchCount>0)
        {
            Touch touch = Input.GetTouch(0);
            if (!EventSystem.current.IsPointerOverGameObject(touch.fingerId)&&touch.phase!=TouchPhase.Ended)
            {
                
                    if (touch.position.x > screenW / 2)
                    {
                        xVelocity = 1;
                    }
                    else
                        xVelocity = -1;
                
            }
        }

        
    }

    void FixedUpdate()
    {
        CtrlPlayer();
    }

    private void CtrlPlayer()
    {
        // Zeroing both velocity axes and xVelocity stops the body and lets the animation fall back
        // to idle while movement is blocked.
        if (!GameManager.gm.playerMove||!GameManager.gm.playerMoveDialog)
        {
            rb.velocity = new Vector2(0, 0);
            xVelocity = 0;
            return;
        }
        Movement();
    }

    private void Movement() 
    {
        // Vertical velocity is kept so gravity still acts.
        rb.velocity = new Vector2(xVelocity*speed, rb.velocity.y);
        FlipDirection();
    }

    //根据速度调整方向
    private void FlipDirection()
    {
        // At zero speed neither branch runs, so the last facing is kept.
        if (xVelocity < 0)
        {
            transform.localScale = new Vector2(-1, 1);
        }
        else if (xVelocity > 0)
        {
            transform.localScale = new Vector2(1, 1);
        }
    }

    //返回射线
    private RaycastHit2D Raycast(Vector2 offset, Vector2 rayDirection, float length, LayerMask layer)
    {
        Vector2 origin = transform.position;
        RaycastHit2D hit = Physics2D.Raycast(origin + offset, rayDirection, length, layer);
        Color color = hit ? Color.red : Color.white;
        Debug.DrawRay(origin + offset, rayDirection * length, color);
        return hit;
    }

    public void SleepOnBed()
    {
        Transform t = gameObject.transform;
        t.position = new Vector3(bedPosition.x, bedPosition.y, 0);
        // Turning 90 degrees about z lays the body flat, and the scale is reset to face right.
        t.rotation = Quaternion.AngleAxis(90f,Vector3.forward);
        t.localScale = new Vector3(1,1,1);
    }

    public void WakeUp()
    {
        Transform t = gameObject.transform;
        t.position = new Vector3(wakePosition.x, wakePosition.y, 0);
        t.rotation = Quaternion.AngleAxis(0, Vector3.forward);
    }

    public void WakeUpOnBed()
    {
        //播放心跳
        AudiaoManager.PlayHeartBeat();
        //开启动画
        GameManager.gm.wakeUp = true;
    }

    public void LayDown()
    {
        AudiaoManager.StopHeartBeat();
        GameManager.gm.wakeUp = false;
    }

    //根据读取的游戏进度给周摆位置
    private void CreatePlayer()
    {
        Vector2 pos= DataManager.dm.playerPosition;
        // The scene position is kept only when both coordinates equal -100.
        if (pos.x!=-100||pos.y!=-100)
        {
            rb.position = new Vector3(pos.x,pos.y,0);
        }
    }
}
