/*
 * Decides the direction and strength of the impulse given to the ball when the ball stops touching
 * this collider. Start works out which side the car plays from the sign of its x scale, reads the
 * AI settings from GameManager, and stores the goal on the opposite half, raised 50 units, as the
 * aim point. Each collision exit with a "Football"-tagged object first makes sure the parent car
 * behaviour and its force values are cached. A ball behind the car then gets a small upward
 * dribble impulse. A ball in front is kicked with a force scaled by the car's shoot charge, and
 * that charge is then reset to zero.
 */
using UnityEngine;

public partial class AimBot : MonoBehaviour
{
    // Additional Force to use on the ball.
    [SerializeField]
    private float _additionalForce;

    // How charged up the charge bar needs to be.
    [SerializeField]
    private float _chargedUp = 0.8f;

    // Variable used for a custom force to use on the ball.
    [SerializeField]
    private float _baseForce = 20000f;

    // Variable used to dribble the ball.
    [SerializeField]
    private float _dribbleForce = 20000f;

    // Charge needed to push the ball forwards instead of away from the player.
    [SerializeField]
    private float _startXAim = 0.4f;

    /// <summary>
    /// Set in Start to 1 or 2 from the sign of the x scale; every side-dependent branch below tests
    /// this value.
    /// </summary>
    public int player = 1;
    [SerializeField] private SecretSoccerCarBehaviour _cb;
    /// <summary>
    /// Only true when Start found a goal on the opposing half; without it a full charge cannot aim
    /// at the goal and falls through to the later branches.
    /// </summary>
    bool _hasGoalTarget;
    private Vector3 _goalPosition;
    /// <summary>
    /// True only for an AI-controlled side whose tournament difficulty value is below 1000; when
    /// false, that AI side pushes the ball straight away from the car.
    /// </summary>
    [SerializeField] private bool aiAiming = false;

    void Start()
    {
        // Player 2's car is mirrored with a negative x scale, so a scale x of -1 gives player 2
        // and any scale x of 0 or more gives player 1.
        if (transform.localScale.x < 0)
        {
            player = 2;
        }
        else
        {
            player = 1;
        }
        
        GameManager gameManager = SingletonBase<GameManager>.Instance;
        if(player == 1 && gameManager.matchSettings.p1AIOn)
        {
            aiAiming = gameManager.PlayerData.AIDifficultyTournament < 1000;
        }
        else if(player == 2 && gameManager.matchSettings.p2AIOn)
        {
            aiAiming = gameManager.PlayerData.AIDifficultyTournament < 1000;
        }

        // If several goals lie on the same half, the last one in the array wins; a goal at (30, 0,
        // 0) gives an aim point of (30, 50, 0).
        GameObject[] _goals = GameObject.FindGameObjectsWithTag("FootballGoal");
        Vector3 aimAdjust = new Vector3(0, 50f, 0);

        for(int i = 0; i< _goals.Length; i++)
        {
            if(player == 1)
            {
                if(_goals[i].transform.position.x > 0)
                {
                    _goalPosition = _goals[i].transform.position + aimAdjust;
                    _hasGoalTarget = true;
                }
            }

            if(player == 2)
            {
                if(_goals[i].transform.position.x < 0)
                {
                    _goalPosition = _goals[i].transform.position + aimAdjust;
                    _hasGoalTarget = true;
                }
            }
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        // Force values are copied from the parent car on the first exit that finds one; when none
        // is found the exit is ignored and the lookup is retried on the next one.
        if(_cb == null)
        {
            _cb = GetComponentInParent<SecretSoccerCarBehaviour>();

            if(_cb != null)
            {
                _additionalForce = _cb.ChargeBonus;
                _baseForce = _cb.BaseForce;
                _dribbleForce = _cb.DribbleForce;
            }
            else 
            {
                return; 
            }
        }

        bool _ballTouchedByPlayer = false;

        if(collision.gameObject.tag.Equals("Football"))
        {
            GameObject football = collision.gameObject;

            Rigidbody2D footballBody = football.GetComponent<Rigidbody2D>();
            SuperSoccerFootball ss = football.GetComponent<SuperSoccerFootball>();
                
            // The vector of the direction of where we want the ball to go.
            Vector2 moveDirection = Vector2.zero;
            bool ballBehindPlayer = false;

            // For player 1, a ball at a smaller x than the car is behind it; it is stopped and
            // marked for a near-vertical lift with a slight forward lean.
            if(player == 1)
            {
                if(football.transform.position.x < transform.position.x)
                { 
                    footballBody.velocity = Vector2.zero;
                    moveDirection = new Vector2(0.2f, 1f);
                    ballBehindPlayer = true;
                }
            }

            if(player == 2)
            {
                if(football.transform.position.x > transform.position.x)
                {
                    moveDirection = new Vector2(-0.2f, 1f);
                    footballBody.velocity = Vector2.zero;
                    ballBehindPlayer = true;
                }
            }

            if (!ballBehindPlayer)
            {
                // The ball's velocity is cleared so the kick impulse alone sets its new motion.
                footballBody.velocity = Vector2.zero;

                _ballTouchedByPlayer = true;

                if(ss != null)
                {
                    if(ss.IsSuperCharged)
                    {
                        // A ball that is still supercharged from an earlier shot knocks this car
                        // back, along the direction from the ball to the car.
                        _cb.ReceiveKnockback(-(football.transform.position - transform.position).normalized);
                    }

                    // This test is strictly greater, while the aim test below uses
                    // greater-or-equal, so a charge of exactly 0.8 aims at the goal without
                    // setting the supercharged flag.
                    if(_cb.ShootCharge > _chargedUp)
                    {
                        ss.IsSuperCharged = true;
                    }
                    else
                    {
                        ss.IsSuperCharged = false;
                    }
                }
                    
                // Aim at the goal when fully charged
                if(_hasGoalTarget && _cb.ShootCharge >= _chargedUp)
                {
                    moveDirection = (_goalPosition - transform.position).normalized;
                }
                // If player is 1 
                else if (player == 1 && SingletonBase<GameManager>.Instance.matchSettings.p1AIOn && !aiAiming)
                {
                    moveDirection = (football.transform.position - transform.position).normalized;                    
                }                
                // If player is 2
                else if (player == 2 && SingletonBase<GameManager>.Instance.matchSettings.p2AIOn && !aiAiming)
                {
                    moveDirection = (football.transform.position - transform.position).normalized;                    
                }
                // Partly charged: push the ball forwards and slightly upwards, as if kicking it.
                else if(_cb.ShootCharge >= _startXAim)
                {
                    moveDirection = player == 1 ? 
                    new Vector2(1f, 0.25f) : new Vector2(-1f, 0.25f);
                }
                else
                {
                    // With a low charge, the ball is pushed along the line from the car's centre
                    // through the ball.
                    moveDirection = (football.transform.position - transform.position).normalized;
                }
            }


            // Adding force after all of that.
            if (_ballTouchedByPlayer)
            {
                // The extra force grows linearly with the charge; with 10000 extra force and a
                // charge of 0.5 it adds 5000 to the base force.
                float target = _additionalForce * _cb._shootCharge;
                if(_cb._shootCharge >= _chargedUp)
                {
                    SingletonBase<GameManager>.Instance.StartSloMo(0.8f);
                }

                footballBody.AddForce(
                    new Vector2(moveDirection.x, moveDirection.y) * (_baseForce + target),
                    ForceMode2D.Impulse);               
                // The kick spends the shoot charge.
                _cb._shootCharge = 0f;
            }
            // Force to control the football while we are dribbling
            else
            { 
                // Reached only for a ball behind the car, so the direction here is the (±0.2, 1)
                // upward push set above.
                footballBody.AddForce(
                    new Vector2(moveDirection.x, moveDirection.y) * _dribbleForce, ForceMode2D.Impulse);
            }
        }
    }
}
