/*
 * Counts a coin label up or down toward the player's coin balance, and can fly an item icon into
 * the label before counting. Update reads the shown number back from the label text each frame, so
 * the text is the only record of what is displayed. A balance change starts a run: a gain waits
 * 0.7 seconds via Invoke while a particle burst scaled to the gain plays, and a loss counts at
 * once. The run ends when the text matches the balance, which resets the flags and restores the
 * particle attractor 3 seconds later. runGetAnimation drives a separate _getState sequence: a
 * wait, an eased flight, then a scale pop.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Update current amount of coin the player have
/// </summary>
public partial class CoinUpdater : MonoBehaviour
{
    private Text _text;
    public Text plusCoinsText;
    private int _frame;
    private bool _updating;
    public Utils.Currency currency;
    private bool _runningGetAnimation;
    public GameObject itemToGet;
    public GameObject itemImage;
    private float _getTimer;
    private float _getWaitTime = 0.2f;
    private float _getRunTime = 0.5f;
    /// <summary>
    /// 0 idle, 1 waiting, 2 flying the item, 3 popping the item image; states 1 and 2 run only
    /// while _runningGetAnimation is set.
    /// </summary>
    private int _getState;
    private float _itemPopAnimationTime = 0.3f;
    private float _itemStartScale = 1;
    private Vector3 _getItemStartPosition;
    [HideInInspector] public int getAmount = 1;
    private bool _overrideAmount;
    private bool _hasShownPlusCoins;
    private bool _hasStarted;
    public Transform _flyingCoins;
    private ParticleSystem _particles;
    private ParticleAttraction _particleAttraction;
    public Transform coinImage; // Coin icon for ducking
    public RectTransform bg;
    public Transform IAPButton;
    public float baseWidth = 50;
    public float coinAmountMultiplier = 2.5f;
    public float coinLargeAmountLimiter = 5;

    private void Start()
    {
        ReScaleCoinBar();
        if (_flyingCoins != null)
        {
            _particles = _flyingCoins.GetComponent<ParticleSystem>();
            _particleAttraction = _flyingCoins.GetComponent<ParticleAttraction>();
        }

        // runGetAnimation sets _overrideAmount and writes its own text, so this setup is skipped
        // once it has run.
        if (!_overrideAmount)
        {
            _text = GetComponent<Text>();
            if (currency == Utils.Currency.Coins)
            {
                // A mission reward is held back from the label so that Update counts it up from
                // the old balance; the stored reward is cleared after use.
                if (SingletonBase<GameManager>.Instance.coinsAwardedFromMission != 0)
                {
                    _text.text =
                        (SingletonBase<GameManager>.Instance.PlayerData.coins -
                         SingletonBase<GameManager>.Instance.coinsAwardedFromMission).ToString();
                    SingletonBase<GameManager>.Instance.coinsAwardedFromMission = 0;
                }
                else
                {
                    _text.text = SingletonBase<GameManager>.Instance.PlayerData.coins.ToString();
                }
            }
        }
    }

    private void Update()
    {
        if (SingletonBase<GameManager>.Instance.PlayerData == null || _text == null)
            return;

        if (!_runningGetAnimation)
        {
            // The label text is parsed as an integer every frame, so it has to hold a plain
            // number.
            int textCoin = int.Parse(_text.text);
            int playerCoin = 0;

            // Only Coins reads a balance; for any other currency playerCoin stays 0.
            if (currency == Utils.Currency.Coins)
                playerCoin = SingletonBase<GameManager>.Instance.PlayerData.coins;

            // _hasStarted keeps a run from being started again before it finishes.
            if (playerCoin != textCoin && !_updating && !_hasStarted)
            {
                ReScaleCoinBar();
                _hasStarted = true;
                if (playerCoin > textCoin)
                {
                    Invoke("StartUpdating", 0.7f);

                    if (_flyingCoins != null)
                    {
                        var amount = playerCoin - textCoin;
                        var adjustedCoinAmountToSpawn = (int) (amount * coinAmountMultiplier);
                        // Above 100, the spawn count grows with the square root of the excess: 400
                        // coins at 2.5 give 1000, then 100 + sqrt(900) * 5 = 250. The result is
                        // then clamped to 5..400.
                        if (adjustedCoinAmountToSpawn > 100)
                        {
                            adjustedCoinAmountToSpawn =
                                (int) (100 + Mathf.Sqrt(adjustedCoinAmountToSpawn - 100) * coinLargeAmountLimiter);
                        }

                        adjustedCoinAmountToSpawn = Mathf.Clamp(adjustedCoinAmountToSpawn, 5, 400);
                        print(adjustedCoinAmountToSpawn);
                        var em = _particles.emission;
                        var rate = em.rate;
                        rate.constantMax = adjustedCoinAmountToSpawn;
                        em.rate = rate;

                        _particles.Play();
                        if (SingletonBase<GameManager>.Instance.activeScene == Utils.Scenes.Menu)
                            SingletonBase<AudioManager>.Instance.FXPlayOneShot("MoneyBang", true);
                    }
                }
                else
                {
                    StartUpdating();
                }
            }

            // Keys skip the start step and count whenever they are not already counting.
            if (currency == Utils.Currency.Keys && !_updating)
            {
                _updating = true;
            }

            if (_updating)
            {
                // The "+N" label and the coin shake fire once per run, and only for a gain.
                if ((plusCoinsText != null) && !_hasShownPlusCoins)
                {
                    var valueDiff = playerCoin - textCoin;

                    if (valueDiff > 0)
                    {
                        if (coinImage != null)
                            coinImage.GetComponent<CoinAnimation>().StartShaking();
                        if (plusCoinsText)
                        {
                            plusCoinsText.GetComponent<ShowCoinUpdate>().Show(playerCoin - textCoin);
                        }
                    }

                    _hasShownPlusCoins = true;
                }

                var difference = Mathf.Abs(textCoin - playerCoin);
                // Same step rule as the counter: a 26th of the gap each frame, at least 1.
                var amountToAdd = Mathf.Max(difference / 26, 1);

                if (playerCoin > textCoin)
                {
                    _text.text = (textCoin + amountToAdd).ToString();
                }
                else if (playerCoin < textCoin)
                {
                    _text.text = (textCoin - amountToAdd).ToString();
                }
                else
                {
                    // Text matches the balance: reset the run flags so the next change can start a
                    // new run.
                    _updating = false;
                    _hasShownPlusCoins = false;
                    _hasStarted = false;
                    Invoke("RestoreParticleSystem", 3);
                }
            }

            _frame++;

            // After the flight, over 0.3 seconds the image grows to 1.5 times its start scale at
            // the midpoint and shrinks back.
            if (_getState == 3)
            {
                _getTimer += Time.deltaTime;
                if (_getTimer >= _itemPopAnimationTime)
                {
                    _getTimer = _itemPopAnimationTime;
                    _getState = 0;
                }

                var scaleValue = 1 + Mathf.PingPong(_getTimer, _itemPopAnimationTime * 0.5f) /
                                 (_itemPopAnimationTime * 0.5f) * 0.5f;
                itemImage.transform.localScale =
                    new Vector3(scaleValue * _itemStartScale, scaleValue * _itemStartScale, 1);
            }
        }
        else
        {
            // State 1 waits _getWaitTime, then state 2 moves the item over _getRunTime.
            if (_getState == 1)
            {
                _getTimer -= Time.deltaTime;
                if (_getTimer <= 0)
                {
                    _getTimer = _getRunTime;
                    _getState = 2;
                }
            }
            else if (_getState == 2)
            {
                _getTimer -= Time.deltaTime;
                if (_getTimer <= 0)
                {
                    // On arrival the item is hidden, the image's current scale is kept as the base
                    // for the pop, and Update returns to counting.
                    _getState = 3;
                    _runningGetAnimation = false;
                    _getTimer = 0;
                    _itemStartScale = itemImage.transform.localScale.x;
                    itemToGet.SetActive(false);
                }

                var targetPos = GetComponent<RectTransform>().position;

                var t = 1 - _getTimer / _getRunTime; // get progress in 0 to 1.
                // Cosine easing makes the flight start and end slowly: t 0.5 stays 0.5, while t
                // 0.25 becomes about 0.15.
                t = 0.5f - Mathf.Cos(t * Mathf.PI) * 0.5f;
                itemToGet.GetComponent<RectTransform>().position = new Vector2(
                    Mathf.Lerp(_getItemStartPosition.x, targetPos.x, t),
                    Mathf.Lerp(_getItemStartPosition.y, targetPos.y, t));
            }
        }
    }

    private void ReScaleCoinBar()
    {
        if (IAPButton == null || bg == null)
            return;

        // Same steps as the counter bar: baseWidth 50 with 500 coins gives width 50 at x -53.
        var startPos = -(baseWidth + 3);
        var pos = Vector3.zero;

        var size = new Vector2(60, 15);
        var coinValue = SingletonBase<GameManager>.Instance.PlayerData.coins;

        if (coinValue < 1000)
        {
            size.x = baseWidth;
            pos.x = startPos;
        }
        else if (coinValue < 10000)
        {
            size.x = baseWidth + 10;
            pos.x = startPos - 10;
        }
        else if (coinValue < 100000)
        {
            size.x = baseWidth + 20;
            pos.x = startPos - 20;
        }
        else if (coinValue < 1000000)
        {
            size.x = baseWidth + 30;
            pos.x = startPos - 30;
        }
        else
        {
            size.x = baseWidth + 40;
            pos.x = startPos - 40;
        }

        bg.sizeDelta = size;
        IAPButton.localPosition = pos;
    }

    private void StopShaking()
    {
        coinImage.GetComponent<CoinAnimation>().SetShaking(false);
    }

    /// <summary>
    /// Invoked by name 3 seconds after a run ends.
    /// </summary>
    private void RestoreParticleSystem()
    {
        if (_flyingCoins)
        {
            _particleAttraction.RestoreDefaultPosition();
        }
    }

    private void StartUpdating()
    {
        _updating = true;
    }

    /// <summary>
    /// Starts the item flight from startPosition after a 1.2 second wait; for coins, the label
    /// shows the balance minus getAmount, so the later count adds it back.
    /// </summary>
    public void runGetAnimation(Vector2 startPosition)
    {
        _runningGetAnimation = true;
        _getRunTime = 0.5f;
        _getWaitTime = 1.2f;
        _getTimer = _getWaitTime;
        _getState = 1;
        itemToGet.GetComponent<RectTransform>().position = startPosition;
        _getItemStartPosition = itemToGet.GetComponent<RectTransform>().position;
        itemToGet.SetActive(true);
        if (_text == null)
        {
            _text = GetComponent<Text>();
        }

        if (currency == Utils.Currency.Coins)
        {
            _text.text = (SingletonBase<GameManager>.Instance.PlayerData.coins - getAmount).ToString();
        }

        _overrideAmount = true;
    }
}
