/*
 * Drives one player's car from input and the per-frame clock. The SportsInputManager jump button
 * for this car's player turns charging on and off. Update adds jump charge while the button is
 * held and fills the power shot all the time. Releasing the button jumps using the stored charge.
 * Both charges are clamped to the SuperSoccerCarData maxima, which must be set before the car
 * updates or jumps. The static events fire only when a clamped value actually changes.
 */
using UnityEngine;

/// <summary>
/// A player's car: holding its jump button charges the jump energy, releasing it jumps; the power
/// shot charges over time. Each change is raised as an event.
/// </summary>
public class Car : MonoBehaviour
{
    [SerializeField]
    private PlayerType _player;
    [SerializeField]
    private float _jumpForce = 10f;
    [SerializeField]
    private float _jumpChargeSpeed = 50f;
    [SerializeField]
    private float _shotChargeSpeed = 10f;

    public SuperSoccerCarData SuperSoccerCarData;

    private float _jumpCharge;
    private float _shotCharge;
    private bool _isChargingJump;
    private Rigidbody2D _body;

    public static event CarEvent OnJump = delegate { };
    public static event CarValueEvent OnJumpValueChanged = delegate { };
    public static event CarValueEvent OnPowerShotChanged = delegate { };

    // ************************** //
    #region BEHAVIOURS
    private void OnEnable()
    {
        _body = GetComponent<Rigidbody2D>();
        SubscribeToJumpButton(true);
    }

    private void OnDisable()
    {
        SubscribeToJumpButton(false);
    }

    private void Update()
    {
        if (_isChargingJump)
        {
            SetJumpCharge(_jumpCharge + _jumpChargeSpeed * Time.deltaTime);
        }

        SetShotCharge(_shotCharge + _shotChargeSpeed * Time.deltaTime);
    }
    #endregion

    // ************************** //
    #region METHODS
    private void SubscribeToJumpButton(bool subscribe)
    {
        // Removing the handler before adding it keeps at most one subscription. Any player other
        // than Player1 uses the second button's event.
        if (_player == PlayerType.Player1)
        {
            SportsInputManager.OnP1JumpButtonPressed -= OnJumpButtonPressed;
            if (subscribe)
            {
                SportsInputManager.OnP1JumpButtonPressed += OnJumpButtonPressed;
            }
        }
        else
        {
            SportsInputManager.OnP2JumpButtonPressed -= OnJumpButtonPressed;
            if (subscribe)
            {
                SportsInputManager.OnP2JumpButtonPressed += OnJumpButtonPressed;
            }
        }
    }

    /// <summary>
    /// A press only starts charging; the release stops charging and jumps.
    /// </summary>
    private void OnJumpButtonPressed(bool isPressed)
    {
        _isChargingJump = isPressed;
        if (!isPressed)
        {
            Jump();
        }
    }

    /// <summary>
    /// The impulse grows with the stored charge, up to double at a full charge, which is then spent.
    /// </summary>
    private void Jump()
    {
        // With a force of 10 and a charge of 25 out of a maximum of 50, the impulse is 10 * 1.5 =
        // 15, straight up.
        float force = _jumpForce * (1f + _jumpCharge / SuperSoccerCarData.MaxSuperJumpCharge);
        _body.AddForce(new Vector2(0f, force), ForceMode2D.Impulse);
        OnJump(this, _player);
        SetJumpCharge(0f);
    }

    private void SetJumpCharge(float value)
    {
        value = Mathf.Clamp(value, 0f, SuperSoccerCarData.MaxSuperJumpCharge);
        // An unchanged clamped value raises nothing, so a charge held at its maximum stops firing
        // the event every frame.
        if (value != _jumpCharge)
        {
            _jumpCharge = value;
            OnJumpValueChanged(this, _player, _jumpCharge);
        }
    }

    private void SetShotCharge(float value)
    {
        value = Mathf.Clamp(value, 0f, SuperSoccerCarData.MaxSuperShotCharge);
        if (value != _shotCharge)
        {
            _shotCharge = value;
            OnPowerShotChanged(this, _player, _shotCharge);
        }
    }
    #endregion

    public delegate void CarEvent(Car car, PlayerType player);
    public delegate void CarValueEvent(Car car, PlayerType player, float value);
}
