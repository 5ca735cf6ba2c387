/*
 * Makes an object's scale oscillate between min and max with a coroutine while enabled, and
 * restores the scale saved in Start when disabled. With DoOnEnable set, pulsing starts in Start
 * and again on each later enable.
 */
using UnityEngine;
using System.Collections;
using Com.TorveNor.uChallenge;
using Com.TorveNor.uChallenge.Collections;


public class PulseButton : MonoBehaviour 
{
    public float max = 1.5f;  
    public float min = 1f;  
    public float stepSize = 0.2f;
    public bool DoOnEnable;

    private bool pulse = false;
    private Vector3 origVector = Vector3.zero;
    private Vector3 stepVector = Vector3.one;
    private bool grow = true;
    private bool started = false;
    private Vector3 scale = Vector3.one;

    IEnumerator Pulsate()  
    {  
        while (true)
        {
            if (grow)
            {
                // All axes change by stepSize per second and the direction flips only after a
                // bound is crossed, e.g. stepSize 0.2 starting from 1 takes about 2.5 s to pass
                // 1.5.
                scale += stepVector * Time.deltaTime;

                if (scale.x > max)
                {
                    grow = false;
                }
            }
            else
            {
                scale -= stepVector * Time.deltaTime;

                if (scale.x < min)
                {
                    grow = true;
                }
            }
            
            gameObject.transform.localScale = scale;
			
			yield return null;   
			
			// Checked after the yield, so once OnDisable clears pulse the coroutine ends before
			// touching the restored scale again.
			if(!pulse){  
				yield break;  
			}  
		}   		 
	}  

	void Start()
    {
        origVector = gameObject.transform.localScale;
        started = true;
        if (DoOnEnable)
        {
            Pulse();
        }
	}

    public void OnEnable()
    {
        // started keeps the first enable, which happens before Start, from starting a second
        // pulse.
        if (started && DoOnEnable)
        {
            Pulse();
        }
    }

    public void Pulse()
    {
        // Prevents a second coroutine from running alongside the first.
        if (pulse)
        {
            return;
        }

        pulse = true;
        stepVector = Vector3.one;
        stepVector *= stepSize;
        StartCoroutine(Pulsate());
    }

    public void OnDisable()
    {
        if (started)
        {
            gameObject.transform.localScale = origVector;
        }
        pulse = false;
    }
}
