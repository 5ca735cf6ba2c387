using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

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
        boot.AddComponent<ContentObserver>();
        boot.AddComponent<ResourceManager>();
        boot.AddComponent<UnityAdNetwork>();
        boot.AddComponent<AdsHelper>();
        boot.SetActive(true);

        // The dialog canvas: the fade screen, the close-all button and a prefab per dialog.
        var canvas = new GameObject("DialogCanvas");
        canvas.SetActive(false);
        var dialogs = canvas.AddComponent<DialogManager>();
        var fade = new GameObject("FadeScreen");
        fade.AddComponent<Image>();
        UnityHost.Set(dialogs, "_fadeScreen", fade.AddComponent<FadeScreen>());
        UnityHost.Set(dialogs, "CloseAllDialogsButton", new GameObject("CloseAllDialogsButton"));
        UnityHost.Set(dialogs, "_canShowDialog", true);
        UnityHost.Set(dialogs, "_dialogPrefabs", new Dialog[]
        {
            DialogPrefab<OkDialog>(), DialogPrefab<OkWithDescDialog>(), DialogPrefab<SkinGainedDialog>(),
            DialogPrefab<UpgradePointGainedDialog>(), DialogPrefab<CharacterPurchasedDialog>(), DialogPrefab<LevelPurchasedDialog>(),
            DialogPrefab<MaximumTicketsPurchasedDialog>(), DialogPrefab<NotificationDialog>(), DialogPrefab<SecretSoccerInfoDialog>()
        });
        canvas.SetActive(true);

        // The remote settings service answers while the game starts.
        RemoteSettings.SetServerValue("TestVariable", "B");
        RemoteSettings.ForceUpdate();

        UnityHost.Run(3f);

        // A reward arrives: its pop-up shows behind the fade.
        DDSportsEventManager.AddSportsEvent(DDSportsEvents.MaxTickets_Gained, 10);
        UnityHost.Run(1f);
        var shown = canvas.GetComponentInChildren<MaximumTicketsPurchasedDialog>();
        Console.WriteLine("Dialog shown: " + shown.name + ", label " + UnityHost.Get<Text>(shown, "_amountLabel").text);

        // The player watches a rewarded ad to the end.
        AdsHelper.Instance.ShowRewardedAd("coins", Utils.AdRewardType.Coins, "MatchEnd", 50);
        UnityHost.Run(0.1f);
        Console.WriteLine("Coins after the rewarded ad: " + gm.PlayerData.coins);

        var rank = TournamentRankManager.Instance;
        Console.WriteLine();
        Console.WriteLine(gm.FirstRun ? "First run: new player data" : "Player data loaded from " + Application.persistentDataPath);
        Console.WriteLine("Season: " + TournamentSeasonManager.CurrentSeasonName + ", new player: " + TournamentSeasonManager.IsNewPlayer());
        Console.WriteLine("Season wins " + rank.GetSeasonWins() + ", lifetime wins " + rank.GetLifetimeWins());
        Console.WriteLine(LocalizationManager.Instance.GetString("unlock_from_tournament"));
    }

    // A dialog prefab (inactive) whose label and button fields point at children of its own.
    static T DialogPrefab<T>() where T : Dialog
    {
        var go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        var dialog = go.AddComponent<T>();
        foreach (var field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
            var child = new GameObject(field.Name);
            child.transform.SetParent(go.transform, false);
            field.SetValue(dialog, child.AddComponent(field.FieldType));
        }
        return dialog;
    }
}
