using UnityEngine;

public class TalnetiaAnimation : MonoBehaviour
{
    
    Animator anim;
    TalnetiaMovement movement;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();

        movement = GetComponentInParent<TalnetiaMovement>();
    }

    // Update is called once per frame
    void Update()
    {
        // Uses speed only. Facing comes from the scale flip in TalnetiaMovement. The parameter names
        // must match the Animator.
        anim.SetFloat("XVelocity", Mathf.Abs( movement.xVelocity));
        anim.SetBool("WakeUp", GameManager.gm.wakeUp);
    }

    public void PlayStep()
    {
        AudiaoManager.PlayStep();
    }
}
