/*
 * Checks the dialog group against the simulated Unity host. Each test resets the host and builds
 * the boot scene with Boot, which wires inactive prefabs made by Prefab into a DialogManager
 * together with a fade screen. The test then steps frames and reads the shown dialog, label texts,
 * fade alpha or saved player data back through fields named by string. UnityHost.Reset must come
 * before Boot, because Boot's own short run finishes start-up before any dialog is requested. The
 * cases cover the queue and back key, reward events, secret soccer dialogs, notification prompts
 * and scheduling, and the daily reward streak across restarts on one save path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The dialogs group: the dialog queue, reward pop-ups, secret soccer dialogs, notifications, daily reward.
public class DialogsTests
{
    // A dialog prefab (inactive) whose Text/Button fields point at children of its own.
    static T Prefab<T>(Transform extra = null) where T : Dialog
    {
        // Deactivating before AddComponent means the dialog's enable-time code can't run while its
        // fields are still empty.
        var go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        var d = go.AddComponent<T>();
        // DeclaredOnly with NonPublic takes only private or protected instance fields declared on
        // T itself, not inherited ones. AddComponent(f.FieldType) works only if each such field
        // has a Component type.
        foreach (var f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
            var child = new GameObject(f.Name);
            child.transform.SetParent(go.transform, false);
            f.SetValue(d, child.AddComponent(f.FieldType));
        }
        // The extra child is switched on under the still-inactive root, so it only becomes live
        // once the dialog itself is activated.
        if (extra != null)
        {
            extra.SetParent(go.transform, false);
            extra.gameObject.SetActive(true);
        }
        return d;
    }

    // The boot scene with the dialogs group; the Inits have run on return.
    static DialogManager Boot(bool canShow = true, Transform infoExtra = null)
    {
        // The one car's localization key resolves to "Win this skin in a tournament.", the car
        // text the reward assertions below expect.
        Scene.Boot(("_cars", new List<CarData> { new CarData { id = CarID.Taxi, localizationKey = "unlock_from_tournament" } }));
        var go = GameManager.Instance.gameObject;
        go.AddComponent<LocalizationManager>();
        go.AddComponent<ContentObserver>();
        go.AddComponent<ResourceManager>();
        var fadeGo = new GameObject("Fade");
        fadeGo.AddComponent<Image>();
        var fade = fadeGo.AddComponent<FadeScreen>();
        Dialog[] prefabs =
        {
            Prefab<OkDialog>(), Prefab<SkinGainedDialog>(), Prefab<UpgradePointGainedDialog>(), Prefab<CharacterPurchasedDialog>(),
            Prefab<LevelPurchasedDialog>(), Prefab<MaximumTicketsPurchasedDialog>(), Prefab<NotificationDialog>(), Prefab<SecretSoccerInfoDialog>(infoExtra)
        };
        // Each tuple sets a private field by name. _canShowDialog seeds whether queued dialogs may
        // appear at all.
        var dm = Scene.Add<DialogManager>("Dialogs", ("_dialogPrefabs", prefabs), ("_fadeScreen", fade),
            ("CloseAllDialogsButton", new GameObject("CloseAll")), ("_canShowDialog", canShow));
        // A tenth of a second of frames lets the Inits run before the caller starts showing
        // dialogs.
        UnityHost.Run(0.1f);
        return dm;
    }

    /// <summary>
    /// SingleOrDefault throws if two dialogs are children at once, so every call also asserts at
    /// most one dialog is on screen. It returns null when none is.
    /// </summary>
    static Dialog Active(DialogManager dm) => dm.GetComponentsInChildren<Dialog>().SingleOrDefault();
    static string Label(Component d, string field) => UnityHost.Get<Text>(d, field).text;
    /// <summary>
    /// Alpha 0 means no dimming; 0.4 is the level expected while any dialog is up.
    /// </summary>
    static float Fade(DialogManager dm) => UnityHost.Get<FadeScreen>(dm, "_fadeScreen").GetComponent<Image>().color.a;

    [Fact]
    public void DialogQueue_OneAtATimeBehindFade_NextOnClose_BackButton_CloseAll()
    {
        UnityHost.Reset();
        // With showing switched off, Show only queues: neither dialog appears during the following
        // second.
        var dm = Boot(canShow: false);
        var ok = dm.GetDialog<OkDialog>();
        ok.Show("unlock_from_tournament");
        var tickets = dm.GetDialog<MaximumTicketsPurchasedDialog>();
        tickets.Show(10);
        UnityHost.Run(1f);
        Assert.Null(Active(dm));

        // Once switched on, the first queued dialog shows, with its key localized and the fade at
        // 0.4.
        dm.CanShowDialog = true;
        UnityHost.Run(1f);
        Assert.Same(ok, Active(dm));
        Assert.Equal("Win this skin in a tournament.", Label(ok, "_messageLabel"));
        Assert.Equal(0.4f, Fade(dm));

        // For 60 frames the fade alpha must never drop below 0.4 while one dialog closes and the
        // next opens.
        Assert.True(dm.CloseDialogWithBackButton());
        for (int i = 0; i < 60; i++)
        {
            UnityHost.Frame();
            Assert.Equal(0.4f, Fade(dm)); // kept up between the two
        }
        // Unity's overloaded == reports a destroyed object as null, whereas Assert.Null would only
        // check the C# reference.
        Assert.True(ok == null);
        Assert.Same(tickets, Active(dm));
        Assert.Equal("10", Label(tickets, "_amountLabel"));

        // This dialog is still queued behind tickets when CloseAllDialogs runs, and must be
        // dropped without ever showing.
        var queued = dm.GetDialog<OkDialog>();
        queued.Show("x");
        dm.CloseAllDialogs();
        UnityHost.Run(1f);
        Assert.True(tickets == null && queued == null);
        Assert.Equal(0f, Fade(dm));
        Assert.False(dm.IsShowingDialog);
        // With nothing open, the back-button close reports false.
        Assert.False(dm.CloseDialogWithBackButton());
    }

    /// <summary>
    /// Holds Escape for exactly one frame, then runs a second so the close or menu transition can
    /// finish.
    /// </summary>
    static void PressBack()
    {
        UnityHost.SetKey(KeyCode.Escape, true);
        UnityHost.Frame();
        UnityHost.SetKey(KeyCode.Escape, false);
        UnityHost.Run(1f);
    }

    [Fact]
    public void BackKey_ClosesTheOpenDialog_WithNoneOpenGoesBackAMenu()
    {
        UnityHost.Reset();
        var dm = Boot();
        var canvas = new GameObject("Canvas");
        // The canvas stays inactive until every menu has its _menuType set, so the handler sees
        // them configured when it starts.
        canvas.SetActive(false);
        var menus = canvas.AddComponent<MenuHandler>();
        foreach (var id in new[] { Utils.Menus.MissionSelection, Utils.Menus.Casino })
            UnityHost.Set(Scene.Child(canvas, id.ToString()).AddComponent<PrizeMachineMenu>(), "_menuType", id);
        canvas.SetActive(true);
        UnityHost.Frame();
        menus.TransitionToNextScreen(Utils.Menus.Casino);
        var ok = dm.GetDialog<OkDialog>();
        ok.Show("x");
        UnityHost.Run(1f);

        // The first press is taken by the open dialog and leaves Casino showing. Only the second
        // press steps back to MissionSelection.
        PressBack();
        Assert.True(ok == null);
        Assert.True(canvas.transform.Find("Casino").gameObject.activeSelf);
        PressBack();
        Assert.True(canvas.transform.Find("MissionSelection").gameObject.activeSelf);
        Assert.False(canvas.transform.Find("Casino").gameObject.activeSelf);
    }

    [Fact]
    public void DialogQueue_SwitchedOffWhileShowing_CloseFadesOut_NextWaitsUntilSwitchedOn()
    {
        UnityHost.Reset();
        var dm = Boot();
        var first = dm.GetDialog<LevelPurchasedDialog>();
        first.Show(1);
        UnityHost.Run(1f);
        var next = dm.GetDialog<LevelPurchasedDialog>();
        next.Show(2);
        // Switching off while a dialog is up leaves it open, and next remains queued.
        dm.CanShowDialog = false;
        Assert.Same(first, Active(dm));

        // This close fades to alpha 0, unlike the back-button case where the fade stayed at 0.4
        // for a following dialog.
        dm.CloseDialog();
        UnityHost.Run(1f);
        Assert.Null(Active(dm));
        Assert.Equal(0f, Fade(dm));

        // Switching back on releases the held dialog with its data ("2") intact.
        dm.CanShowDialog = true;
        UnityHost.Run(1f);
        Assert.Same(next, Active(dm));
        Assert.Equal("2", Label(next, "_levelLabel"));
    }

    [Fact]
    public void RewardEvents_QueueTheirDialogs_WithTheEventData()
    {
        UnityHost.Reset();
        // Showing is off, so each event only adds to the queue and the queue can be read in order.
        var dm = Boot(canShow: false);
        DDSportsEventManager.AddSportsEvent(DDSportsEvents.Car_Gained, (int)CarID.Taxi);
        DDSportsEventManager.AddSportsEvent(DDSportsEvents.Level_Gained, 2);
        DDSportsEventManager.AddSportsEvent(DDSportsEvents.MaxTickets_Gained, 12);
        // One outfit event with a car name and a key yields three skin dialogs, for the Helmet,
        // Car and Effects groups.
        DDSportsEventManager.AddSportsEvent(DDSportsEvents.Car_Outfit_Gained, new[] { "Taxi", "get_guide_shop" });
        DDSportsEventManager.AddSportsEvent(DDSportsEvents.Car_Skin_Gained, new[] { "3", "gold", "Helmet" });
        DDSportsEventManager.AddSportsEvent(DDSportsEvents.Upgrade_Points_Gained, new[] { 3, 5 });

        // _dialogsToShow is a private Queue<Dialog>, and ToArray preserves the queue order.
        var q = UnityHost.Get<Queue<Dialog>>(dm, "_dialogsToShow").ToArray();
        Assert.Equal(new[] { "CharacterPurchasedDialog", "LevelPurchasedDialog", "MaximumTicketsPurchasedDialog", "SkinGainedDialog",
            "SkinGainedDialog", "SkinGainedDialog", "SkinGainedDialog", "UpgradePointGainedDialog" }, q.Select(d => d.GetType().Name));
        const string taxi = "Win this skin in a tournament.";
        Assert.Equal(taxi, Label(q[0], "_carLabel"));
        Assert.Equal("2", Label(q[1], "_levelLabel"));
        Assert.Equal("12", Label(q[2], "_amountLabel"));
        Assert.Equal(new[] { "Helmet", "Car", "Effects" }, q.Skip(3).Take(3).Select(d => Label(d, "_skinGroupLabel")));
        // Each of the three outfit dialogs shows the taxi text and the shop text from the key.
        Assert.True(q.Skip(3).Take(3).All(d => Label(d, "_carLabel") == taxi && Label(d, "_skinLabel") == "Get this skin in the shop."));
        Assert.Equal("gold", Label(q[6], "_skinLabel"));
        Assert.Equal("+5", Label(q[7], "_pointsLabel"));
        Assert.Equal(taxi, Label(q[7], "_carLabel"));
    }

    [Fact]
    public void SecretSoccer_InfoButtonOpensInfo_ClaimPrizeCloseRunsCallbackThenCloses()
    {
        UnityHost.Reset();
        // The close button is built inactive and handed to Boot as the info prefab's extra child,
        // so it goes live with the dialog.
        var closeGo = new GameObject("Close");
        closeGo.SetActive(false);
        closeGo.AddComponent<Button>();
        closeGo.AddComponent<SecretSoccerClaimPrizeDialogCloseButton>();
        var dm = Boot(infoExtra: closeGo.transform);
        var infoGo = new GameObject("Info");
        infoGo.AddComponent<Button>();
        infoGo.AddComponent<SecretSoccerInfoButton>();

        // Clicking the info button must queue and show the info dialog within a second.
        infoGo.GetComponent<Button>().onClick.Invoke();
        UnityHost.Run(1f);
        var info = Active(dm) as SecretSoccerInfoDialog;
        Assert.NotNull(info);

        var close = info.GetComponentInChildren<SecretSoccerClaimPrizeDialogCloseButton>();
        bool openAtCallback = false;
        // The callback records whether the dialog was still alive and active at the moment it ran.
        // The asserts then require that it was, and that the dialog is destroyed afterwards.
        close.SetOnCloseCallback(() => openAtCallback = info != null && info.gameObject.activeSelf);
        close.GetComponent<Button>().onClick.Invoke();
        UnityHost.Run(1f);
        Assert.True(openAtCallback);
        Assert.True(info == null);
        Assert.Null(Active(dm));
    }

    // The main menu starts: it asks for notifications.
    static NotificationDialog AskDialog(DialogManager dm)
    {
        // Each call adds a fresh MainMenu. A second of frames lets its start request and display
        // any prompt. A non-notification dialog, or none, gives null.
        Scene.Add<MainMenu>("MainMenu");
        UnityHost.Run(1f);
        return Active(dm) as NotificationDialog;
    }

    [Fact]
    public void Notifications_AskedOnlyUnderItsConditions_DeclineRecordsTheTime()
    {
        UnityHost.Reset();
        var dm = Boot();
        var data = GameManager.Instance.PlayerData;
        // A fresh save with the first-time flow not done never asks.
        Assert.Null(AskDialog(dm));
        data.FirstTimeFlowDone = true;
        // A UseNotifications pref of -1 blocks the prompt even after the first-time flow.
        PlayerPrefs.SetInt("UseNotifications", -1);
        Assert.Null(AskDialog(dm));
        PlayerPrefs.SetInt("UseNotifications", 1);
        // The two cases below put the turned-down threshold between 4.9 and 5.1 days in a release
        // build.
        Debug.isDebugBuild = false;
        data.pushNotificationTurnedDown = DateTime.Now.AddDays(-4.9);
        Assert.Null(AskDialog(dm));
        data.pushNotificationTurnedDown = DateTime.Now.AddDays(-5.1);
        var dialog = AskDialog(dm);
        Assert.Equal("Would you like a notice when your energy is full?", Label(dialog, "_textLabel"));

        // Declining stamps the turned-down time with now and leaves the permission flag false. It
        // schedules nothing, and the next start stays quiet because the decline is fresh.
        UnityHost.Get<Button>(dialog, "_noButton").onClick.Invoke();
        UnityHost.Run(1f);
        Assert.True(dialog == null);
        Assert.True((DateTime.Now - data.pushNotificationTurnedDown).TotalSeconds < 5);
        Assert.False(data.pushNotificationPermissionAsked);
        Assert.Empty(LocalNotification.PendingNotifications);
        Assert.Null(AskDialog(dm));
    }

    [Fact]
    public void Notifications_AcceptSchedulesRemindersWithFreshIds_CancelsOldOnes_AndSaves()
    {
        UnityHost.Reset();
        var dm = Boot();
        GameManager.Instance.PlayerData.FirstTimeFlowDone = true;
        var dialog = AskDialog(dm);
        // Accepting schedules immediately; no frames are run before the pending list is read.
        UnityHost.Get<Button>(dialog, "_yesButton").onClick.Invoke();

        var names = new Dictionary<string, string>
        {
            { "It has been a week. Your team misses you!", "week" }, { "Notifications are working!", "debug" },
            { "Your energy is full. Time to play!", "energy" }, { "A new season is waiting for you. Come back and play!", "month" }
        };
        // Messages are mapped to short names; delays are shown in whole minutes by integer
        // division. 10080 minutes is 7 days, 120 is 2 hours and 43200 is 30 days. The ids run 0 to
        // 3 in scheduling order.
        Assert.Equal(new[] { "week 0 10080", "debug 1 1", "energy 2 120", "month 3 43200" },
            LocalNotification.PendingNotifications.Select(n => names[n.Message] + " " + n.Id + " " + n.DelayMs / 60000));

        // Scheduling again replaces every reminder; the week one (id 0) included.
        NotificationHandler.SetAllNotifications();
        // Four, not eight, shows the earlier ones were cancelled rather than added to.
        Assert.Equal(4, LocalNotification.PendingNotifications.Count);

        using (var file = File.OpenRead(Path.Combine(Application.persistentDataPath, "PlayerData.dat")))
        {
            // The save is read back with BinaryFormatter, so the accepted permission and the
            // energy id 2 must already be written to disk.
            var saved = (PlayerData)new BinaryFormatter().Deserialize(file);
            Assert.True(saved.pushNotificationPermissionAsked);
            Assert.Equal(2, saved.notificationIDs["energy"]);
        }
    }

    [Fact]
    public void Notifications_ReleaseBuild_NoDebugReminder_EnergyReminderWhenFull()
    {
        UnityHost.Reset();
        Boot();
        // In a release build the 1-minute debug reminder is left out. The energy reminder follows
        // energyFullTime, 45 minutes here.
        Debug.isDebugBuild = false;
        GameManager.Instance.PlayerData.pushNotificationPermissionAsked = true;
        GameManager.Instance.PlayerData.energyFullTime = DateTime.Now.AddMinutes(45);
        NotificationHandler.SetAllNotifications();
        Assert.Equal(new long[] { 10080, 45, 43200 }, LocalNotification.PendingNotifications.Select(n => n.DelayMs / 60000));
    }

    // A start on the save at the path: the boot scene and the main menu with its hidden daily reward pop-up.
    static DailyRewardPopup StartGame(string path)
    {
        // Reset clears the host, then the save path is restored so this session loads the file the
        // previous session wrote.
        UnityHost.Reset();
        Application.persistentDataPath = path;
        Boot();
        // The popup starts inactive. Its being active after one frame shows the main menu chose to
        // present a reward.
        var popup = Scene.Add<DailyRewardPopup>("Popup", ("_dayLabel", new GameObject("Day").AddComponent<Text>()),
            ("_nextRewardLabel", new GameObject("Next").AddComponent<Text>()));
        popup.gameObject.SetActive(false);
        Scene.Add<MainMenu>("MainMenu", ("_dailyRewardPopup", popup));
        UnityHost.Frame();
        return popup;
    }

    // Moves the saved reward back by days, as if the game starts that many days later.
    static void DaysLater(int days)
    {
        // Both dates move back together, so the gap between them is kept while "today" is
        // effectively later. SaveGame writes them for the next StartGame to load.
        var reward = GameManager.Instance.PlayerData.DailyReward;
        reward.previousRewardDate = reward.previousRewardDate.AddDays(-days);
        reward.nextRewardTime = reward.nextRewardTime.AddDays(-days);
        GameManager.Instance.SaveGame();
    }

    [Fact]
    public void DailyReward_OneADay_StreakKeptInTheSave_GrowsOnConsecutiveDays_RestartsAfterAGap_NoneOnFirstRun()
    {
        UnityHost.Reset();
        // The host's default path is captured once and reused, so every restart shares one save
        // file.
        var path = Application.persistentDataPath;
        // On the first run there is no save yet, so no reward is shown.
        Assert.False(StartGame(path).gameObject.activeSelf);
        GameManager.Instance.SaveGame();

        var popup = StartGame(path);
        // The first reward day is 1, and the next is due at midnight tomorrow. The label uses the
        // "g" general short date-and-time format.
        Assert.True(popup.gameObject.activeSelf);
        Assert.Equal(DateTime.Today.AddDays(1), GameManager.Instance.PlayerData.DailyReward.nextRewardTime);
        Assert.Equal("1", Label(popup, "_dayLabel"));
        Assert.Equal(DateTime.Today.AddDays(1).ToString("g"), Label(popup, "_nextRewardLabel"));
        // A restart on the same day shows nothing: one reward a day.
        Assert.False(StartGame(path).gameObject.activeSelf);

        DaysLater(1);
        popup = StartGame(path);
        Assert.True(popup.gameObject.activeSelf);
        Assert.Equal("2", Label(popup, "_dayLabel"));

        // Two more days back leaves a gap of a day with no reward, so the streak restarts at 1.
        DaysLater(2);
        Assert.Equal("1", Label(StartGame(path), "_dayLabel"));
    }
}
