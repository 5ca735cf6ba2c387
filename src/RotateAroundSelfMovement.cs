/*
 * Spins an object about its z axis, per frame in Update or per second in FixedUpdate, and with
 * limits reverses when the angle passes maxAngle or minAngle. Reversal is detected in Update in
 * both modes and resets the timer FixedUpdate uses to ramp speed back up.
 */
using UnityEngine;
using UnityEngine.Networking;

public class RotateAroundSelfMovement : MonoBehaviour
{
    public float speed = 5f;
    public bool rotateWhenPaused = true;
    public bool randomizeDirection = false;
    public bool useFixedUpdate = false;
    public bool UseLimits = false;
    public float minAngle = 0;
    public float maxAngle = 0;
    public bool smoothingForAngles = false;
    public float time = 0;
    private float currentTime = 0;

    private Transform _transform;

    private void Awake()
    {
        // Direction is randomized only when no networked client is active.
        if (!NetworkClient.active && randomizeDirection && Random.Range(0, 2) == 0)
        {
            speed = -speed;
        }

        currentTime = time / 2;
        _transform = GetComponent<Transform>();
    }

    private void Update()
    {
        if (UseLimits)
        {
            if (speed > 0)
            {
                if(_transform.localRotation.z > 0)
                {
                    if (_transform.localEulerAngles.z > maxAngle)
                    {
                        currentTime = 0;
                        speed = -speed;
                    }
                }
            }
            else
            {
                if (_transform.localRotation.z < 0)
                {
                    // localEulerAngles.z lies in 0 to 360, so subtracting 360 gives the negative
                    // angle, e.g. -40 degrees reads 320 and becomes -40, which is below a minAngle
                    // of -30.
                    if (_transform.localEulerAngles.z - 360 < minAngle)
                    {
                        currentTime = 0;
                        speed = -speed;
                    }
                }
            }
        }

        if (Time.timeScale == 0 && !rotateWhenPaused || useFixedUpdate)
        {
            return;
        }

        // Here speed is degrees per frame, not scaled by time.
        _transform.Rotate(0, 0, speed);
    }

    private void FixedUpdate()
    {
        if (!useFixedUpdate || Time.timeScale == 0 && !rotateWhenPaused)
        {
            return;
        }

        if (smoothingForAngles && UseLimits && time > 0)
        {
            currentTime += Time.fixedDeltaTime;
            if (speed > 0)
            {
                // After a reversal, speed ramps from half to full over time seconds, e.g. speed 40
                // and time 2 give 20, 30 and 40 degrees per second at 0, 1 and 2 s.
                _transform.Rotate(0, 0, (Mathf.Lerp(speed * 0.5f, speed, currentTime / time)) * Time.fixedDeltaTime);
            }
            else
            {
                _transform.Rotate(0, 0, -(Mathf.Lerp(-speed * 0.5f, -speed, currentTime / time)) * Time.fixedDeltaTime);
            }
        }
        else
        {
            _transform.Rotate(0, 0, speed * Time.fixedDeltaTime);
        }
    }
}
