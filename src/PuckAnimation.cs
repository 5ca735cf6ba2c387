/*
 * Plays a frame animation only while the attached Rigidbody2D moves faster than 350 units per
 * second and pauses it otherwise; pucksTouching is a counter written by PuckTrigger.
 */
using UnityEngine;
using Com.TorveNor.uChallenge.Collections;

public class PuckAnimation : MonoBehaviour
{
    public SimpleFrameAnimation anim;
    public int pucksTouching = 0;
    private bool onGround;

    void Start()
    {
        anim.Pause();
    }

    void FixedUpdate()
    {
        if(GetComponent<Rigidbody2D>().velocity.magnitude > 350)
        {
            anim.UnPause();
        }
        else
        {
            anim.Pause();
        }
    }
}
