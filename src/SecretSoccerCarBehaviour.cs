using UnityEngine;

/// <summary>
/// A car in the SecretSoccer modes: builds up its shoot and jump charges and holds the kick forces.
/// A kick (AimBot) spends the shoot charge, the car's jump the jump charge.
/// </summary>
public class SecretSoccerCarBehaviour : MonoBehaviour
{
    #region Inspector

    // Extra kick force at full shoot charge.
    [SerializeField]
    private float _chargeBonus = 10000f;

    [SerializeField]
    private float _baseForce = 20000f;

    [SerializeField]
    private float _dribbleForce = 20000f;

    // Shoot charge gained per second (full at 1).
    [SerializeField]
    private float _shootChargeSpeed = 0.25f;

    // Jump charge gained per second (full at 100).
    [SerializeField]
    private float _jumpChargeSpeed = 20f;

    [SerializeField]
    private float _knockbackForce = 10000f;

    #endregion

    #region Member Variables

    // Shoot charge, 0 to 1.
    public float _shootCharge;

    // Jump charge, 0 to 100.
    public float _jumpCharge;

    private Rigidbody2D _body;

    #endregion

    public float ChargeBonus { get { return _chargeBonus; } }

    public float BaseForce { get { return _baseForce; } }

    public float DribbleForce { get { return _dribbleForce; } }

    public float ShootCharge { get { return _shootCharge; } }

    #region Monobehaviour

    private void Awake()
    {
        _body = GetComponent<Rigidbody2D>();
    }

    private void OnEnable()
    {
        Car.OnJump += OnCarJump;
    }

    private void OnDisable()
    {
        Car.OnJump -= OnCarJump;
    }

    /// <summary>
    /// Hands this car to the charge bars of its player; mirrored cars are player 2, as in AimBot.
    /// </summary>
    private void Start()
    {
        int player = transform.localScale.x < 0 ? 2 : 1;
        foreach (SecretSoccerBar bar in FindObjectsOfType<SecretSoccerBar>())
        {
            if (bar.Player == player)
            {
                bar.Init(this);
            }
        }
    }

    private void Update()
    {
        _shootCharge = Mathf.Clamp01(_shootCharge + _shootChargeSpeed * Time.deltaTime);
        _jumpCharge = Mathf.Clamp(_jumpCharge + _jumpChargeSpeed * Time.deltaTime, 0f, 100f);
    }

    #endregion

    private void OnCarJump(Car car, PlayerType player)
    {
        if (car.gameObject == gameObject)
        {
            _jumpCharge = 0f;
        }
    }

    /// <summary>
    /// Pushes the car's body along the direction.
    /// </summary>
    public void ReceiveKnockback(Vector3 direction)
    {
        _body.AddForce((Vector2)direction * _knockbackForce, ForceMode2D.Impulse);
    }
}
