using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// The game's start: loads the player's save, then runs the Init routines of the managers in the
/// scene, in order.
/// </summary>
public class GameManager : SingletonBase<GameManager>
{
    private const string SaveFileName = "PlayerData.dat";
    private const float SloMoTimeScale = 0.3f;

    [SerializeField]
    private List<CarData> _cars = new List<CarData>();

    public PlayerData PlayerData;

    /// <summary>
    /// True when no save existed at start.
    /// </summary>
    public bool FirstRun;

    public MatchSettings matchSettings = new MatchSettings();

    public PromotionManager PromotionManager = new PromotionManager();

    public PlayfabManager PlayfabManager = new PlayfabManager();

    /// <summary>
    /// Set by a prize offer: the shop button opens the prize machine instead.
    /// </summary>
    public bool showPrizeInsteadOfShop;

    public string CrosspromoTitle;

    public string CrosspromoARTitle;

    public Dictionary<string, string> CrossPromoLinks = new Dictionary<string, string>();

    /// <summary>
    /// The player's A/B test group; None matches every group.
    /// </summary>
    public TestGroup TestGroup;

    /// <summary>
    /// The scene being played; coin counters play their sound only in the menu.
    /// </summary>
    public Utils.Scenes activeScene;

    /// <summary>
    /// Coins a mission just awarded; the coin counter shows them being earned once, then clears this.
    /// </summary>
    public int coinsAwardedFromMission;

    /// <summary>
    /// Menus the menu scene opens in order when it starts.
    /// </summary>
    public List<Utils.Menus> initialMenuOrder = new List<Utils.Menus>();

    /// <summary>
    /// Debug builds: rewarded ads grant their reward at once, with no ad shown.
    /// </summary>
    public bool skipAds;

    [SerializeField]
    private int _rewardMultiplier = 1;

    private string SavePath
    {
        get { return Path.Combine(Application.persistentDataPath, SaveFileName); }
    }

    /// <summary>
    /// The save is loaded in Awake, so it is there before any other component starts.
    /// </summary>
    protected override void OnAwake()
    {
        base.OnAwake();
        // Kept across scene loads, like the managers on its object.
        DontDestroyOnLoad(gameObject);
        LoadGame();
    }

    private IEnumerator Start()
    {
        // The event hub first: the managers after it raise and observe events.
        if (SingletonBase<DDEventManager<DDSportsEventManager>>.Instance != null)
        {
            yield return StartCoroutine(SingletonBase<DDEventManager<DDSportsEventManager>>.Instance.Init());
        }

        if (SingletonBase<DialogManager>.Instance != null)
        {
            yield return StartCoroutine(SingletonBase<DialogManager>.Instance.Init());
        }

        if (SingletonBase<ContentObserver>.Instance != null)
        {
            yield return StartCoroutine(SingletonBase<ContentObserver>.Instance.Init());
        }

        if (SingletonBase<TournamentSeasonManager>.Instance != null)
        {
            yield return StartCoroutine(SingletonBase<TournamentSeasonManager>.Instance.Init());
        }

        if (SingletonBase<TournamentRankManager>.Instance != null)
        {
            yield return StartCoroutine(SingletonBase<TournamentRankManager>.Instance.Init());
        }

        if (SingletonBase<PribevikRemoteSettingsManager>.Instance != null)
        {
            yield return StartCoroutine(SingletonBase<PribevikRemoteSettingsManager>.Instance.Init());
        }

        if (SingletonBase<AdsHelper>.Instance != null)
        {
            yield return StartCoroutine(SingletonBase<AdsHelper>.Instance.Initialize());
        }
    }

    private void LoadGame()
    {
        FirstRun = !File.Exists(SavePath);
        if (FirstRun)
        {
            PlayerData = new PlayerData();
            return;
        }

        using (FileStream stream = File.OpenRead(SavePath))
        {
            PlayerData = (PlayerData)new BinaryFormatter().Deserialize(stream);
        }
    }

    public void SaveGame()
    {
        using (FileStream stream = File.Create(SavePath))
        {
            new BinaryFormatter().Serialize(stream, PlayerData);
        }
    }

    /// <summary>
    /// The listed car with this id, or null.
    /// </summary>
    public CarData GetCar(int carId)
    {
        return _cars.Find(car => (int)car.id == carId);
    }

    /// <summary>
    /// True on screens narrower than 3:2, as tablets are.
    /// </summary>
    public bool IsTabletResolution()
    {
        return (float)Screen.width / Screen.height < 1.5f;
    }

    /// <summary>
    /// The device's clock (no time server here).
    /// </summary>
    public System.DateTime GetServerOrDeviceTime()
    {
        return System.DateTime.Now;
    }

    /// <summary>
    /// Slows the game down for this many seconds of real time.
    /// </summary>
    public void StartSloMo(float duration)
    {
        StartCoroutine(SloMo(duration));
    }

    private IEnumerator SloMo(float duration)
    {
        Time.timeScale = SloMoTimeScale;
        float end = Time.unscaledTime + duration;
        while (Time.unscaledTime < end)
        {
            yield return null;
        }
        Time.timeScale = 1f;
    }

    /// <summary>
    /// What ad coin rewards are multiplied by.
    /// </summary>
    public int GetRewardMultiplier()
    {
        return _rewardMultiplier;
    }

    /// <summary>
    /// Reports coins the player earned, and where from.
    /// </summary>
    public void GotIncomeFromSource(int amount, string source)
    {
        AnalyticsController.Event("Income", new[] { source }, new Dictionary<string, string> { { "Amount", amount.ToString() } });
    }
}
