using UnityEngine;

/// <summary>
/// The coin icon of a counter: it ducks (squashes and stretches) while coins land on it.
/// </summary>
public class CoinAnimation : MonoBehaviour
{
    // How long StartShaking ducks the icon, in seconds.
    [SerializeField]
    private float _shakeTime = 1f;

    [SerializeField]
    private float _duckAmount = 0.2f;

    [SerializeField]
    private float _duckSpeed = 2f;

    private bool _shaking;
    private float _timer;
    private float _timeLeft;
    private Vector3 _origScale;

    private void Update()
    {
        if (!_shaking)
            return;

        _timer += Time.deltaTime;
        if (_timeLeft > 0)
        {
            _timeLeft -= Time.deltaTime;
            if (_timeLeft <= 0)
            {
                SetShaking(false);
                return;
            }
        }

        var duck = Mathf.PingPong(_timer * _duckSpeed, _duckAmount);
        transform.localScale = new Vector3(_origScale.x * (1 + duck), _origScale.y * (1 - duck), _origScale.z);
    }

    /// <summary>
    /// Ducks the icon for the shake time.
    /// </summary>
    public void StartShaking()
    {
        SetShaking(true);
        _timeLeft = _shakeTime;
    }

    /// <summary>
    /// Starts ducking until stopped, or stops it and puts the icon's scale back.
    /// </summary>
    public void SetShaking(bool shaking)
    {
        if (shaking && !_shaking)
        {
            _origScale = transform.localScale;
        }
        else if (!shaking && _shaking)
        {
            transform.localScale = _origScale;
        }

        _shaking = shaking;
        _timer = 0;
        _timeLeft = 0;
    }
}
