/*
 * Keeps a UI element drifting and tilting around its starting pose. X and Y each ease between
 * random targets inside a square of side rectSize centred on the start position. The Y timer
 * starts half a period ahead, so the two axes change targets at different times. Rotation
 * ping-pongs through the curve between the start angle minus and plus maxRotation.
 */
using UnityEngine;

public partial class ConstantWiggleMovement : MonoBehaviour
{
    public AnimationCurve curve;
    public float rectSize = 10;
    public float maxRotation = 3;
    public float movementTime = 3f;
    public float rotationTime = 3.5f;
    private float _startRotation;
    private Vector3 _startPosition;

    private float _timer1;
    private float _timer2;
    private float _rotationTimer;
    private float _move1Target;
    private float _move2Target;
    private float _previous1Target;
    private float _previous2Target;
    private RectTransform _rt;

    private void Start()
    {
        Reset();
    }

    /// <summary>
    /// Captures the current pose as the centre, so calling it after the element has moved
    /// re-centres the wiggle.
    /// </summary>
    public void Reset()
    {
        _timer1 = 0;
        _timer2 = movementTime / 2;
        _rotationTimer = rotationTime / 2;
        _rt = GetComponent<RectTransform>();
        _startRotation = _rt.localEulerAngles.z;
        _startPosition = _rt.localPosition;
        NewMovementTarget(1);
        NewMovementTarget(2);

        _previous1Target = _startPosition.x;
        _previous2Target = _startPosition.y;
    }

    private void Update()
    {
        var delta = Time.deltaTime;
        _timer1 += delta;
        _timer2 += delta;
        _rotationTimer += delta;

        if (_timer1 > movementTime)
        {
            _timer1 -= movementTime;
            NewMovementTarget(1);
        }

        if (_timer2 > movementTime)
        {
            _timer2 -= movementTime;
            NewMovementTarget(2);
        }

        // The curve maps progress 0..1 to a blend from the previous target to the new one.
        var x = _previous1Target + (_move1Target - _previous1Target) * curve.Evaluate(_timer1 / movementTime);
        var y = _previous2Target + (_move2Target - _previous2Target) * curve.Evaluate(_timer2 / movementTime);
        _rt.localPosition = new Vector2(x, y);

        _rt.localEulerAngles = new Vector3(0, 0,
            _startRotation - maxRotation + maxRotation * 2 * curve.Evaluate(Mathf.PingPong(_rotationTimer / rotationTime, 1)));
    }

    private void NewMovementTarget(int direction)
    {
        if (direction == 1)
        {
            _previous1Target = _move1Target;
            // Targets are uniform in start ± rectSize/2: rectSize 10 around x 0 gives -5..5.
            _move1Target = _startPosition.x - rectSize / 2 + rectSize * Random.Range(0, 1f);
        }

        if (direction == 2)
        {
            _previous2Target = _move2Target;
            _move2Target = _startPosition.y - rectSize / 2 + rectSize * Random.Range(0, 1f);
        }
    }
}
