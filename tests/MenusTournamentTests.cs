/*
 * Drives the menu and tournament scripts on hand-built scenes: menu navigation with a back
 * history, a start-tournament button that queues menus across a scene load, customization buttons
 * with dialogs and analytics, a localized technique list, bracket logic with icons and win
 * effects, the debug tabs and test-group objects. Scenes are assembled inactive, their private
 * fields set through UnityHost.Set, then activated so each component starts configured. MenuScene
 * maps each menu id to its GameObject under one MenuHandler canvas, and Shown asserts that exactly
 * one of them is active. UnityHost.Frame and Run step frames and seconds between actions and
 * assertions.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Utils;
using Xunit;

// The menus and tournament group: menu transitions, customization buttons, special techniques, bracket, debug menu.
public class MenusTournamentTests
{
    // A menu scene: a Canvas with MenuHandler and one menu screen per id, each built as a Unity scene holds it.
    static Dictionary<Menus, GameObject> MenuScene(Menus start, params Menus[] ids)
    {
        // The canvas stays inactive until the start menu and every menu's _menuType are set, so
        // MenuHandler finds all screens configured when it starts.
        var canvas = new GameObject("Canvas");
        canvas.SetActive(false);
        UnityHost.Set(canvas.AddComponent<MenuHandler>(), "_startMenu", start);
        var menus = new Dictionary<Menus, GameObject>();
        foreach (var id in ids)
        {
            var go = new GameObject(id.ToString());
            go.transform.SetParent(canvas.transform);
            // SuperSoccerMenu gets a SuperSoccerModeMenu so its event can be observed; every other
            // id uses a PrizeMachineMenu as its screen.
            UnityHost.Set(id == Menus.SuperSoccerMenu ? (Component)go.AddComponent<SuperSoccerModeMenu>() : go.AddComponent<PrizeMachineMenu>(), "_menuType", id);
            menus[id] = go;
        }
        canvas.SetActive(true);
        return menus;
    }

    static T Child<T>(GameObject parent, string name) where T : Component
    {
        // Adds T on a new GameObject with the given name and parents it.
        var c = new GameObject(name).AddComponent<T>();
        c.transform.SetParent(parent.transform);
        return c;
    }

    // A button under the parent, wired to the MenuButton as the scene's onClick does.
    static Button MenuButtonUnder(GameObject parent, Menus target, bool back)
    {
        var button = Child<Button>(parent, "Button");
        var mb = button.gameObject.AddComponent<MenuButton>();
        mb.targetMenu = target;
        mb.isBackButton = back;
        // Hooks Transition to the click, so onClick.Invoke below runs the MenuButton.
        button.onClick.AddListener(mb.Transition);
        return button;
    }

    static Menus Shown(Dictionary<Menus, GameObject> menus)
    {
        // Fails unless exactly one menu is active; both none and several break the count.
        Menus shown = default;
        int count = 0;
        foreach (var m in menus) if (m.Value.activeSelf) { shown = m.Key; count++; }
        Assert.Equal(1, count);
        return shown;
    }

    [Fact]
    public void MenuButtons_MoveToTheirTarget_AndBackButtonsToThePreviousMenu()
    {
        UnityHost.Reset();
        Scene.Boot();
        // GameModesMenu is both the start menu and the first of the three screens.
        var menus = MenuScene(Menus.GameModesMenu, Menus.GameModesMenu, Menus.SuperSoccerMenu, Menus.Casino);
        var toSoccer = MenuButtonUnder(menus[Menus.GameModesMenu], Menus.SuperSoccerMenu, false);
        var toCasino = MenuButtonUnder(menus[Menus.SuperSoccerMenu], Menus.Casino, false);
        var back = MenuButtonUnder(menus[Menus.Casino], Menus.GameModesMenu, true);
        UnityHost.Frame();
        Assert.Equal(Menus.GameModesMenu, Shown(menus));

        toSoccer.onClick.Invoke();
        UnityHost.Frame();
        toCasino.onClick.Invoke();
        UnityHost.Frame();
        Assert.Equal(Menus.Casino, Shown(menus));

        // The back button ignores its target and returns along the way taken.
        back.onClick.Invoke();
        Assert.Equal(Menus.SuperSoccerMenu, Shown(menus));
        back.onClick.Invoke();
        Assert.Equal(Menus.GameModesMenu, Shown(menus));
        // With no earlier menu in the history, back stays on the start menu.
        back.onClick.Invoke();
        Assert.Equal(Menus.GameModesMenu, Shown(menus));
    }

    [Fact]
    public void StartTournamentButton_QueuesTheTournamentMenus_AndTheMenuSceneOpensAlongThem()
    {
        UnityHost.Reset();
        var gm = Scene.Boot();
        // Starts in the Game scene; one frame later activeScene reports it.
        gm.gameObject.AddComponent<SceneController>().LoadScene("Game");
        UnityHost.Frame();
        Assert.Equal(Scenes.Game, gm.activeScene);
        var go = new GameObject("StartTournament");
        var button = go.AddComponent<Button>();
        go.AddComponent<StartTournamentButton>();
        UnityHost.Frame();

        // A click queues the three menus leading to the 1-player tournament, in the order they are
        // opened.
        button.onClick.Invoke();
        Assert.Equal(new[] { Menus.GameModesMenu, Menus.SuperSoccerMenu, Menus.SuperSoccer1PTournament }, gm.initialMenuOrder.ToArray());
        // The next frame loads the Menu scene: the button's object is destroyed while the
        // GameManager survives. The asserts on go and gm use Unity's bool conversion, which is
        // false for destroyed objects.
        UnityHost.Frame();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(Scenes.Menu, gm.activeScene);
        Assert.False(go);
        Assert.True(gm);

        // MissionSelection is the configured start menu, but the queued order wins: the handler
        // walks the queue, lands on SuperSoccer1PTournament and empties it.
        var menus = MenuScene(Menus.MissionSelection, Menus.MissionSelection, Menus.GameModesMenu, Menus.SuperSoccerMenu, Menus.SuperSoccer1PTournament);
        int modeMenuShown = 0;
        menus[Menus.SuperSoccerMenu].GetComponent<SuperSoccerModeMenu>().OnGameModeMenuEvent += () => modeMenuShown++;
        UnityHost.Frame();
        Assert.Equal(Menus.SuperSoccer1PTournament, Shown(menus));
        Assert.Empty(gm.initialMenuOrder);
        ((IMenuScreen)GameObject.Find("Canvas").GetComponent<MenuHandler>().GetMenu(Menus.SuperSoccer1PTournament)).TransitionToPreviousScreen();
        // Going back from the tournament menu returns to SuperSoccerMenu, and by then the mode
        // menu's event has fired twice.
        Assert.Equal(Menus.SuperSoccerMenu, Shown(menus));
        Assert.Equal(2, modeMenuShown);
    }

    [Fact]
    public void Customization_MatchingButtonShowsWithGuide_ClickOpensItsMenu_LogsAndClosesTheDialog()
    {
        UnityHost.Reset();
        var gm = Scene.Boot();
        // Localization lets the dialog and info texts resolve keys such as unlock_from_tournament.
        gm.gameObject.AddComponent<LocalizationManager>();
        var okPrefab = new GameObject("OkDialog");
        // The OK dialog prefab stays inactive; DialogManager receives it through _dialogPrefabs.
        okPrefab.SetActive(false);
        UnityHost.Set(okPrefab.AddComponent<OkDialog>(), "_messageLabel", new GameObject("Label").AddComponent<Text>());
        var fade = new GameObject("Fade");
        fade.AddComponent<Image>();
        var dm = Scene.Add<DialogManager>("Dialogs", ("_dialogPrefabs", new Dialog[] { okPrefab.GetComponent<OkDialog>() }),
            ("_fadeScreen", fade.AddComponent<FadeScreen>()), ("CloseAllDialogsButton", new GameObject("CloseAll")), ("_canShowDialog", true));
        var menus = MenuScene(Menus.MissionSelection, Menus.MissionSelection, Menus.IAPShop, Menus.CharacterUpgrade);
        UnityHost.Run(0.1f);
        // An open dialog, so the test can check that the button click closes it.
        dm.GetDialog<OkDialog>().Show("unlock_from_tournament");

        var root = new GameObject("ActionButtons");
        root.SetActive(false);
        var controller = root.AddComponent<CustomizationMenuActionButtonsController>();
        var buttons = new Dictionary<SkinUnlockType, Button>();
        foreach (SkinUnlockType type in new[] { SkinUnlockType.Achievement, SkinUnlockType.IAP })
        {
            buttons[type] = Child<Button>(root, type.ToString());
            UnityHost.Set(buttons[type].gameObject.AddComponent<CustomizationMenuActionButton>(), "_skinUnlockType", type);
        }
        Child<Text>(root, "Info");
        root.SetActive(true);
        UnityHost.Run(1f);
        Assert.NotNull(dm.GetComponentInChildren<OkDialog>());

        // Of the three ShowButton calls the last one decides: only the IAP button shows, with the
        // shop text, and the later click logs taxi_red.
        controller.Initialise();
        controller.ShowButton(SkinUnlockType.IAP, SkinGroups.Car, "taxi_red");
        controller.ShowButton(SkinUnlockType.Achievement, SkinGroups.Car, "taxi_blue");
        controller.ShowButton(SkinUnlockType.IAP, SkinGroups.Car, "taxi_red");
        Assert.True(buttons[SkinUnlockType.IAP].gameObject.activeSelf);
        Assert.False(buttons[SkinUnlockType.Achievement].gameObject.activeSelf);
        Assert.Equal("Get this skin in the shop.", root.GetComponentInChildren<Text>().text);

        // Cleared so the single event asserted below is the click's own.
        AnalyticsController.Events.Clear();
        // The IAP button opens the IAPShop menu and logs OnClickUnlockSkinIAP with the skin's
        // group and name; within a second the OK dialog is gone.
        buttons[SkinUnlockType.IAP].onClick.Invoke();
        Assert.Equal(Menus.IAPShop, Shown(menus));
        var e = Assert.Single(AnalyticsController.Events);
        Assert.Equal(new[] { "OnClickUnlockSkinIAP" }, e.Values);
        Assert.Equal("Car", e.Parameters["Group"]);
        Assert.Equal("taxi_red", e.Parameters["Skin"]);
        UnityHost.Run(1f);
        Assert.Null(dm.GetComponentInChildren<OkDialog>());
    }

    [Fact]
    public void SpecialTechniques_OneLocalizedItemPerEntry_EachFillingItsBand()
    {
        UnityHost.Reset();
        Scene.Add<LocalizationManager>("Localization");
        var prefab = new GameObject("Item");
        prefab.SetActive(false);
        prefab.AddComponent<RectTransform>();
        var item = prefab.AddComponent<SecretSoccerSpecialTechniqueItem>();
        UnityHost.Set(item, "_titleLabel", Child<Text>(prefab, "Title"));
        UnityHost.Set(item, "_descriptionLabel", Child<Text>(prefab, "Desc"));
        UnityHost.Set(item, "_iconImage", Child<Image>(prefab, "Icon"));

        // SpecialTechniqueEntry is a private nested type, so the entry array is built and filled
        // through reflection.
        var entryType = typeof(SecretSoccerSpecialTechniqueContent).GetNestedType("SpecialTechniqueEntry", BindingFlags.NonPublic);
        var entries = Array.CreateInstance(entryType, 4);
        var sprite = Resources.Load<Sprite>("technique");
        for (int i = 0; i < 4; i++)
        {
            object e = Activator.CreateInstance(entryType);
            // Only the first title key exists; the other items show the key itself, no_such_key,
            // as their title.
            UnityHost.Set(e, "_titleLocalizationKey", i == 0 ? "get_guide_shop" : "no_such_key");
            UnityHost.Set(e, "_descriptionLocalizationKey", "unlock_from_tournament");
            UnityHost.Set(e, "_techniqueIcon", sprite);
            entries.SetValue(e, i);
        }
        var content = new GameObject("Content");
        content.SetActive(false);
        var rect = content.AddComponent<RectTransform>();
        var list = content.AddComponent<SecretSoccerSpecialTechniqueContent>();
        UnityHost.Set(list, "_specialTechniqueItemPrefab", prefab);
        UnityHost.Set(list, "_techniqueEntries", entries);
        // Activating the content creates one item per entry from the prefab by the next frame.
        content.SetActive(true);
        UnityHost.Frame();

        var items = content.GetComponentsInChildren<SecretSoccerSpecialTechniqueItem>(true);
        Assert.Equal(4, items.Length);
        // Four items give a content height of 880.
        Assert.Equal(880f, rect.sizeDelta.y);
        Assert.Equal("Get this skin in the shop.", UnityHost.Get<Text>(items[0], "_titleLabel").text);
        Assert.Equal("no_such_key", UnityHost.Get<Text>(items[1], "_titleLabel").text);
        Assert.Equal("Win this skin in a tournament.", UnityHost.Get<Text>(items[1], "_descriptionLabel").text);
        Assert.Same(sprite, UnityHost.Get<Image>(items[1], "_iconImage").sprite);
        // Items stack from the top in equal bands: item i spans y from 1 - (i + 1) / 4 to 1 - i /
        // 4, so item 1 covers 0.5 to 0.75 and item 0 reaches 1. Zero offsets make each item fill
        // its band exactly.
        var band = items[1].GetComponent<RectTransform>();
        Assert.Equal(new Vector2(0, 0.5f), band.anchorMin);
        Assert.Equal(new Vector2(1, 0.75f), band.anchorMax);
        Assert.Equal(new Vector2(0, 0), band.offsetMin);
        Assert.Equal(band.offsetMin, band.offsetMax);
        Assert.Equal(new Vector2(1, 1), items[0].GetComponent<RectTransform>().anchorMax);
    }

    /// <summary>
    /// A human player with only an id and a name set; the other arguments are left empty.
    /// </summary>
    static TournamentPlayer Player(int id, string name) =>
        new TournamentPlayer(id, name, TournamentPlayerType.HUMAN, null, 0, null, null, default(TournamentPlayerColors), -1);

    [Fact]
    public void Bracket_WinnersAdvance_TextNamesThePlayers_LoserDims_EffectsStartAndStop()
    {
        UnityHost.Reset();
        var tc = Scene.Add<TournamentController>("Tournament");
        string[] names = { "Ann", "Bob", "Cid", "Dan" };
        for (int i = 0; i < 4; i++) tc.AddTournamentPlayer(Player(i, names[i]));
        // Two semifinals feed match 2, the final; the ToString assertions show that the first
        // three arguments are match id, round and next match.
        var semi1 = new TournamentMatch(0, 0, 2, -1, -1, 0, 1, 1, tc);
        var semi2 = new TournamentMatch(1, 0, 2, -1, -1, 2, 3, 2, tc);
        var final = new TournamentMatch(2, 1, -1, 0, 1, -1, -1, -1, tc);
        foreach (var m in new[] { semi1, semi2, final }) tc.AddMatch(m);

        // The semifinals already carry results: semi1 is won by player 1, Bob, on side 1, and
        // semi2 names player 2 as winner and player 3 as loser, with side -1.
        Assert.Equal(new[] { 1, 0, 1 }, new[] { semi1.GetWinner(), semi1.GetLoser(), semi1.GetWinningSide() });
        Assert.Equal(new[] { 2, 3, -1 }, new[] { semi2.GetWinner(), semi2.GetLoser(), semi2.GetWinningSide() });
        Assert.Equal(0, final.GetWinningSide());
        // UpdateMatchPlayers pulls the semifinal winners, players 1 and 2, into the final, which
        // still has no winner.
        final.UpdateMatchPlayers();
        Assert.Equal(new[] { 1, 2 }, final.GetMatchPlayerIDs());
        Assert.Equal(new[] { -1, -1, 0 }, new[] { final.GetWinner(), final.GetLoser(), final.GetWinningSide() });
        Assert.Equal("match 2: round 1: Bob vs Cid Winner: - next match: -", final.ToString());
        Assert.Equal("match 0: round 0: Ann vs Bob Winner: Bob next match: 2", semi1.ToString());

        var icon = Scene.Add<TournamentPlayerIcon>("Icon", ("_tournamentPlayerID", semi1.GetLoser()));
        var face = Child<SpriteRenderer>(icon.gameObject, "Face");
        face.color = new Color(0.8f, 0.4f, 1f, 0.5f);
        // Dimming halves each colour channel and makes the colour opaque: (0.8, 0.4, 1, 0.5)
        // becomes (0.4, 0.2, 0.5, 1).
        icon.DimIcon();
        Assert.Equal(new Color(0.4f, 0.2f, 0.5f, 1f), face.color);

        var fx = new GameObject("Confetti");
        fx.SetActive(false);
        var particles = fx.AddComponent<ParticleSystem>();
        var effects = Scene.Add<TournamentWinningEffects>("Effects", ("Effects", particles));
        effects.OnWin();
        Assert.True(particles.isPlaying);
        // OnWinClose stops the particles after about 4 s: still playing at 3.9 s, stopped at 4.1
        // s, with the object left active so OnWin can play them again.
        effects.OnWinClose();
        UnityHost.Run(3.9f);
        Assert.True(particles.isPlaying);
        UnityHost.Run(0.2f);
        Assert.False(particles.isPlaying);
        Assert.True(fx.activeSelf);
        effects.OnWin();
        Assert.True(particles.isPlaying);
    }

    [Fact]
    public void DebugMenu_OneTabAtATime_WithItsButtonHighlighted_ResourceButtonGrants()
    {
        UnityHost.Reset();
        // Added for the resource buttons, whose grant is read back from PlayerData.tickets.
        Scene.Boot().gameObject.AddComponent<ResourceManager>();
        var colors = ScriptableObject.CreateInstance<TestingMenuColors>();
        // Only the active button colour and the inactive label colour are set, the two checked
        // below.
        UnityHost.Set(colors, "_activeButtonColor", new Color(0, 1, 0, 1));
        UnityHost.Set(colors, "_inactiveLabelColor", new Color(0, 0, 0, 1));
        var root = new GameObject("Testing");
        root.SetActive(false);
        root.AddComponent<TestingTabController>();
        var tabs = new Dictionary<string, GameObject>();
        var buttons = new Dictionary<string, Button>();
        foreach (var name in new[] { "general", "resources" })
        {
            // Each tab and its button share a _tabName, which pairs them.
            var tab = Child<TestingTab>(root, name + "Tab");
            UnityHost.Set(tab, "_tabName", name);
            tabs[name] = tab.gameObject;
            var b = Child<Button>(root, name + "Button");
            buttons[name] = b;
            b.gameObject.AddComponent<Image>();
            var tb = b.gameObject.AddComponent<TestingTabButton>();
            UnityHost.Set(tb, "_tabName", name);
            UnityHost.Set(tb, "_menuColors", colors);
            Child<Text>(b.gameObject, "Label");
        }
        var grant = ResourceButton(tabs["resources"], 3);
        var take = ResourceButton(tabs["resources"], -5);
        // After activation and one frame, the first tab, general, is the one shown.
        root.SetActive(true);
        UnityHost.Frame();
        Assert.True(tabs["general"].activeSelf);
        Assert.False(tabs["resources"].activeSelf);

        // Clicking a tab button shows only its tab, gives its Image the active colour and gives
        // the other button's label the inactive colour.
        buttons["resources"].onClick.Invoke();
        Assert.False(tabs["general"].activeSelf);
        Assert.True(tabs["resources"].activeSelf);
        Assert.Equal(colors.ActiveButtonColor, buttons["resources"].GetComponent<Image>().color);
        Assert.Equal(colors.InactiveLabelColor, buttons["general"].GetComponentInChildren<Text>().color);

        // A resource button grants its amount once its tab has shown; a negative amount takes nothing.
        UnityHost.Frame();
        grant.onClick.Invoke();
        take.onClick.Invoke();
        Assert.Equal(3, GameManager.Instance.PlayerData.tickets);
    }

    /// <summary>
    /// Builds a button in the given tab that changes the Tickets resource by the given amount.
    /// </summary>
    static Button ResourceButton(GameObject tab, int amount)
    {
        var button = Child<Button>(tab, "Tickets");
        var rb = button.gameObject.AddComponent<TestingResourceButton>();
        UnityHost.Set(rb, "_playerResourceType", PlayerResourceType.Tickets);
        UnityHost.Set(rb, "_amount", amount);
        return button;
    }

    [Fact]
    public void TestGroupObject_RemovesItselfOnlyForAnotherSetGroup()
    {
        UnityHost.Reset();
        var gm = Scene.Boot();
        // The GameManager's group is A: the object set to B removes itself, while A and None stay;
        // the bool asserts use Unity's destroyed-object check.
        gm.TestGroup = TestGroup.A;
        var other = Scene.Add<TestGroupGameObject>("B", ("_testGroup", TestGroup.B));
        var same = Scene.Add<TestGroupGameObject>("A", ("_testGroup", TestGroup.A));
        var any = Scene.Add<TestGroupGameObject>("None", ("_testGroup", TestGroup.None));
        UnityHost.Frame();
        Assert.False(other);
        Assert.True(same);
        Assert.True(any);
    }
}
