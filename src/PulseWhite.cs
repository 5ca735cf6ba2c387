/*
 * Flashes a white image and briefly enlarges its parent, then repeats a softer pulse until Stop.
 * Flash sets full alpha and puts the parent at 105% of its Start scale; Update fades both back,
 * waits 1.5 s, rises toward half alpha at double rate, jumps to full alpha and large scale, and
 * fades again. Stop freezes Update and clears the image until the next Flash.
 */
using UnityEngine;
using Com.TorveNor.uChallenge;
using Com.TorveNor.uChallenge.Collections;


public class PulseWhite : MonoBehaviour
{
    public UnityEngine.UI.Image flash;
    public float decreaseAmount = 1.2f;

    private bool pulse = false;
    private bool pulseToZero = false;
    private bool pulseToHalf = false;
    private float wait = 0;
    private float t = 0;
    private bool stopped = false;

    private Vector3 parentScale = Vector3.one;
    private Vector3 normalScale = Vector3.one;
    private Vector3 maxSize = Vector3.one;

    void Start()
    {
        flash.color = new Color(1, 1, 1, 0);
        t = 0;
        parentScale = transform.parent.localScale;
        maxSize = parentScale;
        normalScale = parentScale;
        maxSize *= 1.05f;
    }

    void Update()
    {
        if (stopped)
        {
            return;
        }

        if (pulse && wait <= 0)
        {
            // t grows by decreaseAmount per second and Mathf.Lerp clamps it at 1, so at the
            // default 1.2 a fade lasts about 0.83 s.
            t += decreaseAmount * Time.deltaTime;

            if (pulseToZero)
            {
                flash.color = new Color(1, 1, 1, Mathf.Lerp(1, 0, t));
                parentScale = Vector3.Lerp(maxSize, normalScale, t);
                transform.parent.localScale = parentScale;
            }

            if (pulseToHalf)
            {
                flash.color = new Color(1, 1, 1, Mathf.Lerp(0, 1, t));
            }

            if (pulseToHalf)
            {
                if (flash.color.a >= 0.5f)
                {
                    pulseToHalf = false;
                    pulseToZero = true;
                    t = 0;
                    wait = 0;
                    // Undoes the doubling made when the wait ended, e.g. 2.4 back to 1.2; the rise
                    // to 0.5 at 2.4 took about 0.21 s.
                    decreaseAmount = decreaseAmount / 2;

                    flash.color = new Color(1, 1, 1, 1);
                    parentScale = maxSize;
                    transform.parent.localScale = parentScale;
                }
            }

            // Alpha reaches 0 only at the end of a fade, since during a rise it is above 0 from
            // the first step.
            if (flash.color.a <= 0)
            {
                pulseToZero = false;
                t = 0;
                wait = 1.5f;
            }
        }

        if (wait > 0)
        {
            wait -= Time.deltaTime;

            if (wait <= 0)
            {
                pulseToHalf = true;
                decreaseAmount = 2 * decreaseAmount;
            }
        }
    }

    public void Flash()
    {
        pulse = true;
        flash.color = new Color(1, 1, 1, 1);
        pulseToZero = true;
        parentScale = maxSize;
        transform.parent.localScale = parentScale;
        stopped = false;
        // A rise toward half alpha that was still running ends, with its doubled rate.
        if (pulseToHalf)
        {
            pulseToHalf = false;
            decreaseAmount = decreaseAmount / 2;
        }
        wait = 0;
        t = 0;
    }

    public void Stop()
    {
        stopped = true;
        flash.color = new Color(1, 1, 1, 0);
        t = 0;
        transform.parent.localScale = normalScale;
        pulse = false;
    }
}
