using System;
using UnityEngine;

// The host: builds the boot scene as the Unity scene holds it, runs the player loop and prints a summary.
static class Program
{
    static void Main()
    {
        var boot = new GameObject("GameManager");
        boot.SetActive(false);
        var gm = boot.AddComponent<GameManager>();
        boot.AddComponent<DDSportsEventManager>();
        boot.AddComponent<TournamentSeasonManager>();
        boot.AddComponent<TournamentRankManager>();
        boot.AddComponent<PribevikRemoteSettingsManager>();
        boot.AddComponent<LocalizationManager>();
        boot.AddComponent<AnalyticsManager>();
        boot.AddComponent<AnalyticsManagerV2>();
        boot.AddComponent<AudioManager>();
        boot.AddComponent<SceneController>();
        boot.SetActive(true);

        // The remote settings service answers while the game starts.
        RemoteSettings.SetServerValue("TestVariable", "B");
        RemoteSettings.ForceUpdate();

        UnityHost.Run(3f);

        var rank = TournamentRankManager.Instance;
        Console.WriteLine();
        Console.WriteLine(gm.FirstRun ? "First run: new player data" : "Player data loaded from " + Application.persistentDataPath);
        Console.WriteLine("Season: " + TournamentSeasonManager.CurrentSeasonName + ", new player: " + TournamentSeasonManager.IsNewPlayer());
        Console.WriteLine("Season wins " + rank.GetSeasonWins() + ", lifetime wins " + rank.GetLifetimeWins());
        Console.WriteLine(LocalizationManager.Instance.GetString("unlock_from_tournament"));
    }
}
