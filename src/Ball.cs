/*
 * Drives a physics ball's visuals and super-shot state. Each frame it stretches the sprite and
 * shadow along the velocity when the ball moves fast, and otherwise fades the trail. A countdown
 * hides the explosion object and fades the shadow tint. SuperShot removes gravity and triggers the
 * explosion. The next collision sends the hit object's tag through OnBallHit and restores the
 * gravity scale captured in OnEnable, which must run first because it caches the Rigidbody2D that
 * every other method uses.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
    /// <summary>
    /// Static, so subscribers hear hits from every ball instance; the empty lambda gives the event
    /// a handler from the start.
    /// </summary>
    public static event Ball.DoOnBallEvent OnBallHit = (string tag) => { };

    [SerializeField]
    private GameObject _ballExplosion;

    [SerializeField]
    private SpriteRenderer _shadow;

    [SerializeField]
    private float _minTimeBetweenExplosions;

    [SerializeField]
    private Transform _sprite;

    [SerializeField]
    private float _stretchingVelocityThreshold = 400f;

    [SerializeField]
    private TrailRenderer _trail;

    [SerializeField]
    private float _trailFadeTime = 5f;

    [SerializeField]
    private bool _useStretching;

    /// <summary>
    /// Current trail time in seconds, clamped between 0 and trailTargetLength and written to the
    /// trail each frame.
    /// </summary>
    private float trailScalar;
    private float trailTargetLength;
    private bool superShotActive;
    private float explosionTimer;
    /// <summary>
    /// Gravity scale as first read from the body; collisions and re-enabling restore it, because
    /// SuperShot sets the live value to zero.
    /// </summary>
    private float RealGravityScale;
    private Rigidbody2D body;

    private void Start()
    {
        // The trail time set in the inspector becomes the full length that fast movement restores
        // and slow movement fades from.
        this.trailTargetLength = this._trail.time;
    }

    private void Update()
    {
        if (this._useStretching && this.body.velocity.magnitude >= this._stretchingVelocityThreshold)
        {
            this._sprite.up = this.body.velocity;
            this._sprite.localScale = new Vector3(0.6f, 1.4f, 1f);
            this._shadow.transform.localScale = this._sprite.localScale;
            this._shadow.transform.up = this.body.velocity;
            this.trailScalar = this.trailTargetLength;
            this._trail.time = this.trailScalar;
        }
        else
        {
            this._sprite.localScale = new Vector3(1f, 1f, 1f);
            this._shadow.transform.localScale = this._sprite.localScale;
            // Shortens by _trailFadeTime seconds of trail per second, e.g. a 5-second trail at the
            // default rate of 5 empties in one second.
            this.trailScalar -= Time.deltaTime * this._trailFadeTime;
            this.trailScalar = Mathf.Clamp(this.trailScalar, 0f, this.trailTargetLength);
            this._trail.time = this.trailScalar;
        }

        this.explosionTimer -= Time.deltaTime;

        if (this.explosionTimer < 0f)
        {
            this._ballExplosion.SetActive(false);
        }
        else
        {
            // Alpha falls linearly from 0.3 when the timer is full to 0 at 1.5 seconds left, e.g.
            // with _minTimeBetweenExplosions 3 and 2.25 seconds left, 0.3 * 0.75 / 1.5 = 0.15.
            this._shadow.color = new Color(0.1320755f, 0f, 0f, 0.3f * ((this.explosionTimer - 1.5f) / (this._minTimeBetweenExplosions - 1.5f)));
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (Ball.OnBallHit != null)
        {
            Ball.OnBallHit(collision.gameObject.tag);
        }
        // Any collision ends the super shot, so Explode does nothing until the next SuperShot.
        this.superShotActive = false;
        this.body.gravityScale = this.RealGravityScale;
    }

    private void OnEnable()
    {
        if ((UnityEngine.Object)this.body == (UnityEngine.Object)null)
        {
            this.body = this.GetComponent<Rigidbody2D>();
        }

        // Captures only while unset, so re-enabling after a super shot left gravity at zero keeps
        // the earlier real value.
        if ((double)this.RealGravityScale <= 0.0)
        {
            this.RealGravityScale = this.body.gravityScale;
        }

        // Zeroing the timer lets the first SuperShot after enabling explode at once.
        explosionTimer = 0.0f;
        this.superShotActive = false;
        this._ballExplosion.SetActive(false);
        this.body.gravityScale = this.RealGravityScale;
    }

    public void SuperShot()
    {
        this.superShotActive = true;
        this.body.gravityScale = 0.0f;
        this.Explode();
    }

    private void Explode()
    {
        // Explosions stay at least _minTimeBetweenExplosions apart and happen only during an
        // active super shot.
        if ((double)this.explosionTimer <= 0.0 && this.superShotActive)
        {
            this._ballExplosion.SetActive(true);
            this.explosionTimer = this._minTimeBetweenExplosions;
            this._shadow.color = new Color(0.1320755f, 0.0f, 0.0f, 0.3f);
        }
    }

    public delegate void DoOnBallEvent(string tag);
}
