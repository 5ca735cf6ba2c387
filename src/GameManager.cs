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

    [SerializeField]
    private List<CarData> _cars = new List<CarData>();

    public PlayerData PlayerData;

    /// <summary>
    /// True when no save existed at start.
    /// </summary>
    public bool FirstRun;

    public MatchSettings matchSettings = new MatchSettings();

    /// <summary>
    /// The player's A/B test group; None matches every group.
    /// </summary>
    public TestGroup TestGroup;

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
    /// The device's clock (no time server here).
    /// </summary>
    public System.DateTime GetServerOrDeviceTime()
    {
        return System.DateTime.Now;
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
