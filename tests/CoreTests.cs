/*
 * Most tests begin with UnityHost.Reset, boot the game manager scene with Scene.Boot, and advance
 * the host with UnityHost.Run. Run's argument acts as elapsed seconds, as the tutorial and ball
 * timings show, and the 0.2 second runs let start-up finish before anything is checked. Events are
 * checked through the list that Scene.Listen fills, in the order they were raised and, for rank
 * events, with their values. Several tests reach singletons and static fields that outlive a
 * single test, so tests reset first and the assembly runs them one at a time.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Serializer;
using UnityEngine;
using Xunit;

// The core group: the start, the event hub, tournament stats, remote settings, save records, Android, LaunchTutorial.
public class CoreTests
{
    [Fact]
    public void Start_FirstRunCreatesData_InitsRunInOrder_NextRunLoadsTheSave()
    {
        UnityHost.Reset();
        // The static season name is set to preseason1 by reflection, yet after the first run the
        // only season key is preseason6, so start-up does not keep the preset name.
        typeof(TournamentSeasonManager).GetField("_currentSeasonName", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "preseason1");
        var gm = Scene.Boot();
        var seen = Scene.Listen("SeasonUpdated", "RemoteSettingsUpdated");
        // An update forced before start-up has run is held back, then delivered after
        // SeasonUpdated once the run completes.
        RemoteSettings.ForceUpdate();
        UnityHost.Run(0.2f);

        Assert.True(gm.FirstRun);
        Assert.Equal(new[] { "SeasonUpdated", "RemoteSettingsUpdated" }, seen);
        Assert.Equal(new[] { "preseason6" }, gm.PlayerData.SportsStatistics.seasonRank.Keys.ToArray());
        Assert.True(gm.PlayerData.SportsStatistics.seasonTrophies.ContainsKey("preseason6"));
        TournamentRankManager.Instance.UpdateWins(4);
        gm.SaveGame();

        // The save folder is kept across Reset, so the second boot loads the 4 wins saved above
        // and is not a first run.
        var path = Application.persistentDataPath;
        UnityHost.Reset();
        Application.persistentDataPath = path;
        gm = Scene.Boot();
        UnityHost.Run(0.2f);
        Assert.False(gm.FirstRun);
        Assert.Equal(4, TournamentRankManager.Instance.GetSeasonWins());
    }

    [Fact]
    public void EventHub_DeliversByStringOrEnum_AndEventsRaisedInAHandler()
    {
        UnityHost.Reset();
        Scene.Add<DDSportsEventManager>("Hub");
        var seen = new List<string>();
        // Observer a re-raises SeasonUpdated with 2 from inside its own handler. That nested event
        // is delivered before the later RemoteSettingsUpdated, and an event raised by its string
        // name reaches an observer registered by enum.
        DDSportsEventManager.AddObserver(() => "a", e =>
        {
            seen.Add(e.EventName + e.EventObject);
            if (e.EventObject is 1) DDSportsEventManager.AddSportsEvent(DDSportsTournamentEvents.SeasonUpdated, 2);
        }, DDSportsTournamentEvents.SeasonUpdated);
        DDSportsEventManager.AddObserver(() => "b", e => seen.Add(e.EventName), DDUnityEvents.RemoteSettingsUpdated);

        DDSportsEventManager.AddGenericEvent("SeasonUpdated", 1);
        DDEventManager<DDSportsEventManager>.AddGenericEvent(DDUnityEvents.RemoteSettingsUpdated);
        Assert.Equal(new[] { "SeasonUpdated1", "SeasonUpdated2", "RemoteSettingsUpdated" }, seen);
    }

    [Fact]
    public void EventHub_RemoveObserver_ByHandle_ByName_FromEveryEvent_AndWithNoHub()
    {
        UnityHost.Reset();
        Scene.Add<DDSportsEventManager>("Hub");
        var seen = new List<string>();
        // The same observer is added twice for X but hears X only once, and removing by handle
        // drops only g.
        var handle = DDSportsEventManager.AddObserver(() => "g", e => seen.Add("g" + e.EventName), "X");
        var obs = new DDEventManager<DDSportsEventManager>.GenericObserver(() => "o", e => seen.Add("o" + e.EventName));
        DDSportsEventManager.AddObserver(obs, "X");
        DDSportsEventManager.AddObserver(obs, "X");
        DDSportsEventManager.AddObserver(obs, DDSportsEvents.ItemBought);
        DDSportsEventManager.RemoveObserver(handle, "X");
        DDSportsEventManager.AddGenericEvent("X");
        DDSportsEventManager.AddSportsEvent(DDSportsEvents.ItemBought);
        Assert.Equal(new[] { "oX", "oItemBought" }, seen);

        // Removing an observer without naming an event takes it off every event, so the count
        // stays at 2.
        DDSportsEventManager.RemoveObserver(obs);
        DDSportsEventManager.AddGenericEvent("X");
        DDSportsEventManager.AddSportsEvent(DDSportsEvents.ItemBought);
        Assert.Equal(2, seen.Count);

        // After Reset there is no hub, and removal must still return without error.
        UnityHost.Reset();
        DDSportsEventManager.RemoveObserver(obs);
    }

    [Fact]
    public void RankStats_UpdatesAddToTheSeasonAndRaiseEvents_LifetimeSumsAllSeasons()
    {
        UnityHost.Reset();
        var gm = Scene.Boot();
        UnityHost.Run(0.2f);
        var rank = TournamentRankManager.Instance;
        var seen = Scene.Listen("RankPointsUpdated", "TournamentRoundWinsUpdated", "TournamentTrophiesUpdated");
        // Season points are 10 - 3 = 7, and each update raises its event with the delta. Lifetime
        // points add the stored preseason5 value: 7 + 4 = 11.
        rank.UpdateRankPoints(10);
        rank.UpdateRankPoints(-3);
        rank.UpdateWins(2);
        rank.UpdateTrophies(1);
        gm.PlayerData.SportsStatistics.seasonRank.Add("preseason5", 4);
        DDSportsEventManager.AddSportsEvent(DDSportsTournamentEvents.SeasonUpdated);

        Assert.Equal(new[] { "RankPointsUpdated:10", "RankPointsUpdated:-3", "TournamentRoundWinsUpdated:2", "TournamentTrophiesUpdated:1" }, seen);
        Assert.Equal(7, rank.GetSeasonRankPoints());
        Assert.Equal(11, rank.GetLifetimeRankPoints());
        Assert.Equal(2, rank.GetLifetimeWins());
        Assert.Equal(1, rank.GetSeasonTrophies());
        Assert.Equal(0, rank.SumIntData(new Dictionary<string, int>()));
    }

    [Fact]
    public void Season_NewPlayerAndHasPlayedChecks()
    {
        UnityHost.Reset();
        var gm = Scene.Boot();
        UnityHost.Run(0.2f);
        var stats = gm.PlayerData.SportsStatistics;
        var season = TournamentSeasonManager.Instance;
        Assert.True(TournamentSeasonManager.IsNewPlayer());
        Assert.False(season.HasPlayedSeason());

        // With 3 rounds in both counters the player still counts as new but has played this
        // season. Raising the total to 5 ends new-player status. A null current counter reads as a
        // new player who has not played.
        stats.CurrentTournamentRoundsStarted[1] = 3;
        stats.TotalTournamentRoundsStarted[1] = 3;
        Assert.True(TournamentSeasonManager.IsNewPlayer());
        Assert.True(season.HasPlayedSeason());
        stats.TotalTournamentRoundsStarted[1] = 5;
        Assert.False(TournamentSeasonManager.IsNewPlayer());

        stats.CurrentTournamentRoundsStarted = null;
        Assert.True(TournamentSeasonManager.IsNewPlayer());
        Assert.False(season.HasPlayedSeason());
    }

    [Fact]
    public void RemoteSettings_UpdatePassedOnOnlyOnceInitRan_InEitherOrder_DefaultsForAbsentKeys()
    {
        UnityHost.Reset();
        Scene.Boot();
        var seen = Scene.Listen("RemoteSettingsUpdated");
        // The forced update is held back before start-up and delivered once after it, and a later
        // update goes straight through. The last analytics event carries the server value.
        RemoteSettings.SetServerValue("TestVariable", "on");
        RemoteSettings.ForceUpdate();
        Assert.Empty(seen);
        UnityHost.Run(0.2f);
        Assert.Single(seen);
        RemoteSettings.ForceUpdate();
        Assert.Equal(2, seen.Count);
        Assert.Equal("on", AnalyticsController.Events.Last().Parameters["TestVariable"]);

        var remote = PribevikRemoteSettingsManager.Instance;
        Assert.Equal("on", remote.GetString("TestVariable", "off"));
        Assert.Equal("off", remote.GetString("Missing", "off"));
        Assert.True(remote.GetBool("Missing", true));
    }

    [Fact]
    public void Statistics_FavouriteCarAndNemesis_DropCarZeroAndKeepTheFirstOnTies()
    {
        UnityHost.Reset();
        Scene.Boot(("_cars", new List<CarData>
        {
            new CarData { id = CarID.Buggy, localizationKey = "car_buggy" },
            new CarData { id = CarID.Taxi, localizationKey = "car_taxi" }
        }));
        // Car 1 is played once and car 3 twice, so the favourite is car 3, which the boot's car
        // list names car_taxi.
        var stats = new Statistics();
        stats.IncreasePlayTimesToCar(1);
        stats.IncreasePlayTimesToCar(3);
        stats.IncreasePlayTimesToCar(3);
        Assert.Equal("car_taxi", stats.favoriteCar);

        // A kill on car 0 is not counted, so the nemesis stays empty. Cars 1 and 3 then tie at one
        // kill each and the first, car 1 (car_buggy), is kept. A null play dictionary gives -1.
        stats.AddKillToNemesis(0);
        Assert.Equal("", stats.deadliestNemesis);
        stats.AddKillToNemesis(1);
        stats.AddKillToNemesis(3);
        Assert.Equal("car_buggy", stats.deadliestNemesis);
        Assert.Equal(1, stats.WhoIsYourNemesis());
        stats.favoriteCarDict = null;
        Assert.Equal(-1, stats.WhichCarIsFavorite());
    }

    [Fact]
    public void Challenges_CopiesRunTheirInstantiationActionOnce_AndKeyById()
    {
        // The action does not run on the template (requirement 0). A copy runs it once (1), and a
        // copy of that copy does not run it again. The key joins the description key, the required
        // car id and two zeros with %.
        var template = DailyChallenge.ChallengeWithAction(c =>
        {
            c.descriptionKey = "win";
            c.requiredP1CarID = 2;
            c.instantiationAction = x => x.requirement++;
        });
        var copy = template.instantiatedChallenge();
        Assert.Equal(1, copy.requirement);
        Assert.Equal(0, template.requirement);
        Assert.Equal(1, copy.instantiatedChallenge().requirement);
        Assert.Equal("win%2%0%0", copy.IdKey());

        // The sports challenge keeps the same one-run rule, giving 3 after two copies, and its key
        // is just the description key.
        var sports = DailySportsChallenge.ChallengeWithAction(c =>
        {
            c.descriptionKey = "score";
            c.instantiationAction = x => x.requirement += 3;
        });
        Assert.Equal(3, sports.instantiatedChallenge().instantiatedChallenge().requirement);
        Assert.Equal("score", sports.IdKey());
    }

    [Fact]
    public void SkinSet_PartsDictionaryByPartName()
    {
        UnityHost.Reset();
        var set = ScriptableObject.CreateInstance<SkinSet>();
        var helmet = ScriptableObject.CreateInstance<SkinPart>();
        UnityHost.Set(set, "skinParts", new List<SkinSet.SkinPartGroup>
        {
            new SkinSet.SkinPartGroup { PartName = "Helmet", Parts = new List<SkinPart> { helmet } },
            new SkinSet.SkinPartGroup { PartName = "CarBody", Parts = new List<SkinPart>() }
        });
        // Each group becomes a key by its PartName, and an empty group still gets a key with an
        // empty list.
        var parts = set.GetSkinPartsAsDictionary();
        Assert.Same(helmet, parts["Helmet"].Single());
        Assert.Empty(parts["CarBody"]);
    }

    [Fact]
    public void Android_PackageInstalledAnswersFromTheDevice()
    {
        UnityHost.Reset();
        // The answer comes from the host's InstalledPackages list, so only names added to it count
        // as installed.
        AndroidJavaObject.InstalledPackages.Add("com.example.other");
        Assert.True(Utils.AndroidSpecific.IsAndroidPackageInstalled("com.example.other"));
        Assert.False(Utils.AndroidSpecific.IsAndroidPackageInstalled("com.example.missing"));
    }

    [Fact]
    public void LaunchTutorial_RaisesTheNameAfterItsDelay_UnlessCompleted()
    {
        UnityHost.Reset();
        var gm = Scene.Boot();
        var seen = Scene.Listen("FirstGoal", "FirstJump");
        // FirstJump is already completed, so it is never raised even with no delay. FirstGoal,
        // with a 2 second delay, is absent at 1.5 seconds and raised by 2.5.
        gm.PlayerData.CompletedTutorials.Add("FirstJump");
        Scene.Add<LaunchTutorial>("Launch", ("_tutorialName", "FirstGoal"), ("_delay", 2f));
        Scene.Add<LaunchTutorial>("Done", ("_tutorialName", "FirstJump"), ("_delay", 0f));
        UnityHost.Run(1.5f);
        Assert.Empty(seen);
        UnityHost.Run(1f);
        Assert.Equal(new[] { "FirstGoal" }, seen);
    }

    [Fact]
    public void Ball_SuperShotExplosionLastsItsMinimumTime()
    {
        UnityHost.Reset();
        var explosion = new GameObject("Explosion");
        var go = new GameObject("Ball");
        go.SetActive(false);
        go.AddComponent<Rigidbody2D>();
        var ball = go.AddComponent<Ball>();
        UnityHost.Set(ball, "_ballExplosion", explosion);
        UnityHost.Set(ball, "_shadow", Scene.Add<SpriteRenderer>("Shadow"));
        UnityHost.Set(ball, "_sprite", new GameObject("Sprite"));
        UnityHost.Set(ball, "_trail", Scene.Add<TrailRenderer>("Trail"));
        // With a 1 second minimum, the explosion that SuperShot shows is still active at 0.8
        // seconds and gone by 1.2.
        UnityHost.Set(ball, "_minTimeBetweenExplosions", 1f);
        go.SetActive(true);

        ball.SuperShot();
        UnityHost.Run(0.8f);
        Assert.True(explosion.activeSelf);
        UnityHost.Run(0.4f);
        Assert.False(explosion.activeSelf);
    }
}
