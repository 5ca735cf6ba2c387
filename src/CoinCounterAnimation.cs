/*
 * Animates an on-screen coin or ticket counter toward the player's balance held by the GameManager
 * singleton. PlayCoins sets the shown value back by a gained amount and starts a flying-coin
 * particle burst. After a 0.7 second Invoke delay, StartUpdating switches state so that Update
 * counts the text up frame by frame. CounterState gates Update: while particles play the text is
 * left alone, during counting it steps toward the balance, and when idle it snaps to any change.
 * ReScaleCoinBar widens a background and shifts a button in steps at 1,000, 10,000, 100,000 and
 * 1,000,000.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Update current amount of coin the player have
/// </summary>
public class CoinCounterAnimation : MonoBehaviour
{
    private Text _text;
    public Text plusCoinsText;
    private int _frame;
    private int _currencyValue;
    private CounterState _state;
    private bool _updating;
    private bool _overrideAmount;
    private bool _hasStarted;
    public Transform _flyingCoins;
    private ParticleSystem _particles;
    private ParticleAttraction _particleAttraction;
    public Transform coinImage;
    public bool useTickets;
    public RectTransform bg;
    public Transform IAPButton;
    private int _amount;

    private int _amountFromplayCall;

    /// <summary>
    /// Number shown in the text; -1 means it has not yet been read from player data, which
    /// PlayCoins checks before using it.
    /// </summary>
    private int _currentValue = -1;
    public float baseWidth = 30;

    public float coinAmountMultiplier = 1.25f;
    public float coinLargeAmountLimiter = 5;
    private bool _isRunning = true;

    private void Awake()
    {
    }

    private void Start()
    {
        if (_flyingCoins != null)
        {
            _particles = _flyingCoins.GetComponent<ParticleSystem>();
            _particleAttraction = _flyingCoins.GetComponent<ParticleAttraction>();
        }

        _text = GetComponent<Text>();
        ReScaleCoinBar();
        // On a fresh counter, the coin balance goes into _currencyValue, and with useTickets the
        // ticket count becomes the shown value.
        if (_state == CounterState.NotStarted)
        {
            _currencyValue = SingletonBase<GameManager>.Instance.PlayerData.coins;
            if (useTickets)
                _currentValue = SingletonBase<GameManager>.Instance.PlayerData.tickets;
        }

        UpdateText();
    }

    private void UpdateText()
    {
        if (_text != null)
        {
            _text.text = _currentValue.ToString();
        }
    }

    /// <summary>
    /// A nonzero amount sets the display to the balance minus amount, so the count can climb back;
    /// a zero amount is derived as the gap between the balance and the display. Example: with 500
    /// coins, PlayCoins(100) shows 400 and, after the delay, counts up to 500.
    /// </summary>
    public void PlayCoins(int amount = 0, bool showCoins = true)
    {
        if (_currentValue == -1)
        {
            _currentValue = SingletonBase<GameManager>.Instance.PlayerData.coins;
            if (useTickets)
                _currentValue = SingletonBase<GameManager>.Instance.PlayerData.tickets;
        }

        if (amount != 0)
        {
            _currentValue = SingletonBase<GameManager>.Instance.PlayerData.coins - amount;
            if (useTickets)
                _currentValue = SingletonBase<GameManager>.Instance.PlayerData.tickets - amount;
        }
        else
        {
            amount = SingletonBase<GameManager>.Instance.PlayerData.coins - _currentValue;
            if (useTickets)
                amount = SingletonBase<GameManager>.Instance.PlayerData.tickets - _currentValue;
        }

        ReScaleCoinBar();
        UpdateText();

        // Only a positive gain with showCoins plays particles and delays counting by 0.7 seconds;
        // otherwise counting starts on the next Update.
        if (amount > 0 && showCoins)
        {
            plusCoinsText.GetComponent<ShowCoinUpdate>().Reset(); // just in case.
            _amount = amount;
            _amountFromplayCall = _amount;
            Invoke("StartUpdating", 0.7f);

            _state = CounterState.ParticlesStarted;

            StartCoins(amount);
        }
        else
        {
            _state = CounterState.CounterStarted;
        }
    }

    private void Update()
    {
        _currencyValue = SingletonBase<GameManager>.Instance.PlayerData.coins;
        if (useTickets)
            _currencyValue = SingletonBase<GameManager>.Instance.PlayerData.tickets;

        if (_state == CounterState.CounterStarted)
        {
            // The step is a 26th of the remaining gap, but at least 1, so the count closes quickly
            // and then slows: a gap of 260 moves 10, then 9 (250/26), and ends in steps of 1.
            var difference = Mathf.Abs(_currentValue - _currencyValue);
            var amountToAdd = Mathf.Max(difference / 26, 1);
            if (_currencyValue > _currentValue)
            {
                _currentValue += amountToAdd;
            }
            else if (_currencyValue < _currentValue)
            {
                _currentValue -= amountToAdd;
            }
            else
            {
                _state = CounterState.NotStarted;
            }

            UpdateText();
        }
        else if (_state == CounterState.NotStarted && _currentValue != _currencyValue)
        {
            _currentValue = _currencyValue;

            ReScaleCoinBar();
            UpdateText();
        }
    }

    private void ReScaleCoinBar()
    {
        if (IAPButton == null || bg == null)
            return;

        // Width grows by 10 for each threshold passed and the button moves left by the same 10,
        // starting 3 units beyond baseWidth. Example: baseWidth 30 and 12,000 coins give width 50
        // and x -53.
        var startPos = -(baseWidth + 3);
        var pos = Vector3.zero;

        var size = new Vector2(20, 15);
        var coinValue = SingletonBase<GameManager>.Instance.PlayerData.coins;
        if (useTickets)
            coinValue = SingletonBase<GameManager>.Instance.PlayerData.tickets;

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
    /// Invoked by name from PlayCoins; enters counting, shakes the coin image and shows the
    /// "+amount" label through ShowCoinUpdate, then clears both stored amounts.
    /// </summary>
    private void StartUpdating()
    {
        _state = CounterState.CounterStarted;
        if (_amount != 0)
        {
            if (coinImage != null)
                coinImage.GetComponent<CoinAnimation>().StartShaking();
            if (plusCoinsText && _amountFromplayCall == 0)
            {
                plusCoinsText.GetComponent<ShowCoinUpdate>().Show(_amount);
            }

            _amount = 0;
        }

        if (_amountFromplayCall != 0 && plusCoinsText.gameObject.activeInHierarchy)
            plusCoinsText.GetComponent<ShowCoinUpdate>().Show(_amountFromplayCall);

        _amountFromplayCall = 0;

        plusCoinsText.color = new Color(255f / 255f, 242f / 255f, 183f / 255f, 1);
    }

    private void StartCoins(int amount)
    {
        if (_flyingCoins != null)
        {
            if (SingletonBase<GameManager>.Instance.activeScene == Utils.Scenes.Menu)
            {
            }

            // The maximum emission rate is amount times coinAmountMultiplier, truncated: 100 coins
            // at 1.25 gives 125.
            var adjustedCoinAmountToSpawn = (int) (amount * coinAmountMultiplier);
            var em = _particles.emission;
            var rate = em.rate;
            rate.constantMax = adjustedCoinAmountToSpawn;
            em.rate = rate;
            _particles.Play();
        }
    }

    /// <summary>
    /// ParticlesStarted keeps Update from touching the text until StartUpdating switches to
    /// CounterStarted.
    /// </summary>
    private enum CounterState
    {
        NotStarted = 0,
        ParticlesStarted = 1,
        CounterStarted = 2
    }
}
