/*
 * Checks that themed elements follow the ThemeManager's loaded theme, and that the main-menu
 * bobblehead shows its promotions in turn and carries out each one's action. Every test starts
 * with UnityHost.Reset and Scene.Boot, builds its objects with the helpers here, and runs
 * UnityHost.Frame before checking anything a frame should have applied. Theme, Themed and
 * MainMenuScene wire private fields with UnityHost.Set. Next is the step the promotion tests
 * repeat: it runs Setup, shows the bubble and returns the bubble's single button, so the order of
 * Next calls is the promotion order being asserted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using Xunit;
using static Scene;
using TD = ThemeDataScriptableObject;

// Bobblehead promotions and themes.
public class BobbleheadThemeTests
{
    /// <summary>
    /// Each list gets at most one entry, in the slot the changers below read: the header in
    /// SeasonHeader, the floor in Level_1_MidPiece and the effect in Effects1. A null argument
    /// tests false through Unity's object-to-bool conversion and gives an empty list rather than
    /// null, which is how a theme that lacks that art is modelled.
    /// </summary>
    static TD Theme(Sprite header, Sprite floor, GameObject effect)
    {
        var t = ScriptableObject.CreateInstance<TD>();
        UnityHost.Set(t, "_allThemedSprites", header ? new List<ThemedSprite> { new ThemedSprite(TD.ThemedSprites.SeasonHeader, header) } : new List<ThemedSprite>());
        UnityHost.Set(t, "_levelGraphics", floor ? new List<ThemedLevelGraphic> { new ThemedLevelGraphic(TD.ThemedLevelGraphics.Level_1_MidPiece, floor) } : new List<ThemedLevelGraphic>());
        UnityHost.Set(t, "_themedObjects", effect ? new List<ThemedGameObject> { new ThemedGameObject(TD.ThemedObjects.Effects1, effect) } : new List<ThemedGameObject>());
        return t;
    }

    // A themed element as the scene holds it: its graphic, then the changer with its slot.
    static T Themed<T>(Type graphic, string field, object slot) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        // The object stays inactive until the slot is written, so the slot is already set when
        // activation runs the changer's enable handling.
        go.SetActive(false);
        // The graphic is added before the changer so the changer finds it on the same object. The
        // object changer is passed null because the copies it makes of the theme go under its own
        // transform.
        if (graphic != null) go.AddComponent(graphic);
        var c = go.AddComponent<T>();
        UnityHost.Set(c, field, slot);
        go.SetActive(true);
        return c;
    }

    static GameObject Prefab(string name)
    {
        // The template is left inactive. Its copies get Unity's (Clone) suffix, which the name
        // checks below depend on.
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    [Fact]
    public void Themes_ElementsTakeTheLoadedThemesEntries_AndFollowAThemeChange()
    {
        UnityHost.Reset();
        Scene.Boot();
        Sprite header = new Sprite("winter_header"), floor = new Sprite("winter_floor");
        var themes = Scene.Add<ThemeManager>("Themes", ("_loadedTheme", Theme(header, floor, Prefab("Snow"))));
        var image = Themed<ThemedSpriteChanger>(typeof(Image), "_spriteType", TD.ThemedSprites.SeasonHeader).GetComponent<Image>();
        var level = Themed<ThemedLevelGraphicChanger>(typeof(SpriteRenderer), "_graphicType", TD.ThemedLevelGraphics.Level_1_MidPiece).GetComponent<SpriteRenderer>();
        var effects = Themed<ThemedGameObjectChanger>(null, "_objectType", TD.ThemedObjects.Effects1).transform;
        UnityHost.Frame();

        Assert.Same(header, image.sprite);
        Assert.True(image.enabled);
        Assert.Same(floor, level.sprite);
        Assert.Equal("Snow(Clone)", effects.GetChild(0).gameObject.name);

        // A theme without sprites and level art hides the image and clears the level sprite.
        themes.LoadTheme(Theme(null, null, Prefab("Sun")));
        UnityHost.Frame();
        Assert.False(image.enabled);
        Assert.Null(level.sprite);
        // A count of one shows that the Snow copy was removed, and not only that a Sun copy was
        // added.
        Assert.Equal(1, effects.childCount);
        Assert.Equal("Sun(Clone)", effects.GetChild(0).gameObject.name);
    }

    /// <summary>
    /// Loading the instance that is already loaded raises no ThemeChanged. An inactive image keeps
    /// its old sprite through a change and takes the new one as soon as it is re-enabled, with no
    /// frame in between.
    /// </summary>
    [Fact]
    public void Themes_SameThemeRaisesNothing_DisabledElementCatchesUpOnEnable_EmptySlotStaysEmpty()
    {
        UnityHost.Reset();
        Scene.Boot();
        var winter = Theme(new Sprite("a"), null, Prefab("Snow"));
        var themes = Scene.Add<ThemeManager>("Themes", ("_loadedTheme", winter));
        var seen = Scene.Listen("ThemeChanged");
        var effects = Themed<ThemedGameObjectChanger>(null, "_objectType", TD.ThemedObjects.Effects1);
        var image = Themed<ThemedSpriteChanger>(typeof(Image), "_spriteType", TD.ThemedSprites.SeasonHeader).GetComponent<Image>();

        themes.LoadTheme(winter);
        Assert.Empty(seen);

        image.gameObject.SetActive(false);
        var spring = new Sprite("spring");
        themes.LoadTheme(Theme(spring, null, null));
        UnityHost.Frame();
        Assert.Equal(new[] { "ThemeChanged" }, seen);
        Assert.Equal("a", image.sprite.name);
        // The spring theme has no Effects1 entry, so the object changer ends up with no children.
        Assert.Equal(0, effects.transform.childCount);

        image.gameObject.SetActive(true);
        Assert.Same(spring, image.sprite);
    }

    // The main menu canvas: menus, sidebar, MainMenu, the onboarding layer and the bobblehead with its bubble.
    static SportsBobbleHeadManager MainMenuScene(out MenuHandler menus, out GameObject darkLayer)
    {
        // The canvas stays inactive until every child and private field is set, and it is only
        // activated at the end.
        var canvas = new GameObject("Canvas");
        canvas.SetActive(false);
        // One PrizeMachineMenu child is made per menu id, with _menuType set to that id; Shown
        // reads these menus back through MenuHandler.GetMenu.
        foreach (var id in new[] { Menus.GameModesMenu, Menus.MissionSelection, Menus.IAPShop, Menus.Casino, Menus.CharacterUpgrade })
            UnityHost.Set(Child(canvas.transform, id.ToString()).AddComponent<PrizeMachineMenu>(), "_menuType", id);
        menus = canvas.AddComponent<MenuHandler>();
        UnityHost.Set(menus, "_startMenu", Menus.GameModesMenu);
        menus.Sidebar = Child(canvas.transform, "Sidebar", typeof(SidebarScript));
        UnityHost.Set(Child(canvas.transform, "MainMenu").AddComponent<MainMenu>(), "_facebookPageUrl", "https://facebook.example/page");
        darkLayer = Child(canvas.transform, "DarkLayer");
        // The dark layer starts hidden; the onboarding promotion has to turn it on, and its button
        // has to turn it off again.
        darkLayer.SetActive(false);
        UnityHost.Set(Child(canvas.transform, "Onboarding").AddComponent<OnboardingBlackLayerV2>(), "_layer", darkLayer);

        var head = Child(canvas.transform, "BobbleHead", typeof(Animator));
        var graphics = Child(head.transform, "BobbleHeadGraphics");
        Child(Child(graphics.transform, "Head").transform, "Helmet", typeof(RectTransform), typeof(Image));
        foreach (var part in new[] { "Hands", "Middle", "Top", "Legs" }) Child(graphics.transform, part, typeof(Image));
        var bubble = Child(head.transform, "Bubble").AddComponent<SportsBobbleHeadBubble>();
        // One speech bubble is made per SpeechBubble name, in the value order Enum.GetNames
        // returns, and each one gets a Text child for its message.
        UnityHost.Set(bubble, "_speechBubbles", Enum.GetNames(typeof(SportsBobbleHeadBubble.SpeechBubble))
            .Select(n => { var b = Child(bubble, n); Child(b.transform, "Text", typeof(Text)); return b; }).ToArray());
        // The buttons follow BubbleButton's names the same way. The None name gets a null entry,
        // so the array holds one place per name even where there is no button object.
        UnityHost.Set(bubble, "_buttons", Enum.GetNames(typeof(SportsBobbleHeadBubble.BubbleButton))
            .Select(n => n == "None" ? null : Child(bubble, n, typeof(Button)).GetComponent<Button>()).ToArray());
        var bobblehead = head.AddComponent<SportsBobbleHeadManager>();
        bobblehead.Graphics = graphics;
        bobblehead.Bubble = bubble;
        bobblehead.Bubbles = Child(head.transform, "Bubbles");
        bobblehead.Buttons = Child(head.transform, "Buttons");
        canvas.SetActive(true);
        return bobblehead;
    }

    // Sets up the next promotion, shows the bubble and returns its one shown button.
    static Button Next(SportsBobbleHeadManager bobblehead)
    {
        // Setup must report an item to show, and Single fails the test unless the bubble shows
        // exactly one button.
        Assert.True(bobblehead.Setup());
        bobblehead.ShowBubble(1);
        return bobblehead.Bubble.GetComponentsInChildren<Button>().Single();
    }

    /// <summary>
    /// A menu counts as shown when its own object is active, whatever the state of its parents.
    /// </summary>
    static bool Shown(MenuHandler menus, Menus id) => ((Component)menus.GetMenu(id)).gameObject.activeSelf;

    [Fact]
    public void Bobblehead_PromotionsInTurn_EachButtonActs_TabletLayout_ClothesPerTheme()
    {
        UnityHost.Reset();
        var gm = Scene.Boot();
        Scene.Add<LocalizationManager>("Localization");
        var bobblehead = MainMenuScene(out var menus, out var darkLayer);
        UnityHost.Frame();
        // Two videos are offered and v1 is already recorded as shown, so the video promotion must
        // pick v2.
        gm.PlayfabManager.youtubeContent["v1"] = "Goal of the week";
        gm.PlayfabManager.youtubeContent["v2"] = "Best saves";
        gm.PlayerData.shownYoutubeVideos.Add("v1");

        // Onboarding: highlighted over the dark layer; the button gives tickets and ends the first-time flow.
        var button = Next(bobblehead);
        Assert.Equal("DailyChallenge", button.name);
        Assert.True(bobblehead.Bubble.transform.Find("Onboard").gameObject.activeSelf);
        Assert.True(darkLayer.activeSelf);
        Assert.NotNull(bobblehead.Graphics.GetComponent<Canvas>());
        Assert.NotNull(button.GetComponent<GraphicRaycaster>());
        button.onClick.Invoke();
        UnityHost.Frame();
        Assert.Equal(5, gm.PlayerData.tickets);
        Assert.Equal(GamePhase.SelectingMissionAndVehicle, gm.PlayerData.gamePhase);
        Assert.False(bobblehead.gameObject.activeSelf);
        Assert.False(darkLayer.activeSelf);
        Assert.Null(bobblehead.Graphics.GetComponent<Canvas>());
        Assert.Null(button.GetComponent<GraphicRaycaster>());
        // The onboarding button hid the bobblehead, so it is reactivated before the next
        // promotions.
        bobblehead.gameObject.SetActive(true);

        // From here the turn runs through missions, casino, upgrade, the configured page link and
        // then the video item.
        button = Next(bobblehead);
        Assert.Equal("New missions are waiting for you!", bobblehead.Bubble.GetComponentInChildren<Text>().text);
        button.onClick.Invoke();
        Assert.True(Shown(menus, Menus.MissionSelection));

        Next(bobblehead).onClick.Invoke();
        Assert.True(Shown(menus, Menus.Casino));
        menus.Sidebar.GetComponent<SidebarScript>().OnClick((int)MenuSelection.ShopTopSheetRace);
        Assert.True(Shown(menus, Menus.IAPShop));

        button = Next(bobblehead);
        Assert.Equal("Upgrade", button.name);
        button.onClick.Invoke();
        Assert.True(Shown(menus, Menus.CharacterUpgrade));

        Next(bobblehead).onClick.Invoke();
        Assert.Equal("https://facebook.example/page", Application.OpenedURLs.Last());

        // The video item offers the first video not yet shown, opens it and records it.
        button = Next(bobblehead);
        Assert.Equal("Check out this awesome video: Best saves", bobblehead.Bubble.GetComponentInChildren<Text>().text);
        button.onClick.Invoke();
        Assert.Equal("https://www.youtube.com/watch?v=v2", Application.OpenedURLs.Last());
        Assert.Equal(new[] { "v1", "v2" }, gm.PlayerData.shownYoutubeVideos);

        // The one-time items are used up: the turn goes on with the missions item.
        Assert.Equal("DailyChallenge", Next(bobblehead).name);
        // The only Text is under the Normal bubble, so after onboarding the daily challenge is
        // shown in the plain bubble.
        Assert.Equal("Normal", bobblehead.Bubble.GetComponentsInChildren<Text>().Single().transform.parent.name);

        // A 2048 by 1536 screen at 264 dpi is the tablet case: SetupLayout moves the buttons to
        // (78, -36, 0) and scales the graphics to 1.1.
        UnityHost.SetScreen(2048, 1536, 264f);
        bobblehead.SetupLayout();
        Assert.Equal(new Vector3(78f, -36f, 0f), bobblehead.Buttons.transform.localPosition);
        Assert.Equal(new Vector3(1.1f, 1.1f, 1.1f), bobblehead.Graphics.transform.localScale);

        var helmet = bobblehead.Graphics.transform.Find("Head/Helmet");
        // Golf shows the helmet with the golfer sprite. Football hides the helmet again and sets
        // the default hands sprite, so a later theme undoes what an earlier one showed.
        bobblehead.SetClothes(LevelTheme.Golf);
        Assert.True(helmet.gameObject.activeSelf);
        Assert.Equal("bobblehead_golfer_helmets", helmet.GetComponent<Image>().sprite.name);
        bobblehead.SetClothes(LevelTheme.Football);
        Assert.False(helmet.gameObject.activeSelf);
        Assert.Equal("bobblehead_hands", bobblehead.Graphics.transform.Find("Hands").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void Bobblehead_ASecondSetupLeavesOneAction_NoItemLeftShowsNothing()
    {
        UnityHost.Reset();
        var gm = Scene.Boot();
        Scene.Add<LocalizationManager>("Localization");
        var bobblehead = MainMenuScene(out _, out _);
        // The list now holds a single item with maxShows 2. The explicit Setup and the one inside
        // Next count as two, pressing the button still gives a single 5-ticket reward, and a third
        // Setup finds nothing left to show.
        UnityHost.Set(gm.PromotionManager, "_items", new List<PromotionItem> { new PromotionItem { id = 98, maxShows = 2 } });

        Assert.True(bobblehead.Setup());
        Next(bobblehead).onClick.Invoke();
        Assert.Equal(5, gm.PlayerData.tickets);
        Assert.False(bobblehead.Setup());
    }

    [Fact]
    public void Bobblehead_MissionTexts_LabelsFillValues_ExtraTextReplacesTheDescriptionLabel()
    {
        UnityHost.Reset();
        Scene.Boot();
        Scene.Add<LocalizationManager>("Localization");
        var bobblehead = MainMenuScene(out _, out _);
        // The reward bubble and its iPad variant each get two localized texts: child 0 takes the
        // title key and child 1 takes the description.
        var reward = bobblehead.Bubble.RewardBubble = Child(bobblehead.Bubble, "Reward");
        bobblehead.Bubble.RewardBubbleIpad = Child(bobblehead.Bubble, "RewardIpad");
        foreach (var b in new[] { reward, bobblehead.Bubble.RewardBubbleIpad })
            for (int i = 0; i < 2; i++) Child(b.transform, "Label" + i, typeof(Text), typeof(LocalizedLabel));

        // The args fill in the description: check_out_this_awesome with Best saves reads Check out
        // this awesome video: Best saves.
        bobblehead.SetMissionTexts("bobblehead_mission", null, "check_out_this_awesome", new[] { "Best saves" });
        Assert.Equal("Check out this awesome video: Best saves", reward.transform.GetChild(1).GetComponent<Text>().text);

        // With extra text, the description's LocalizedLabel is gone after a frame and the text is
        // the localized description followed by " +3". Turning the object off and on checks that
        // nothing re-localizes it and drops the suffix.
        bobblehead.SetMissionTexts("bobblehead_mission", null, "bobblehead_upgrade", null, " +3");
        UnityHost.Frame();
        var desc = reward.transform.GetChild(1);
        Assert.Null(desc.GetComponent<LocalizedLabel>());
        desc.gameObject.SetActive(false);
        desc.gameObject.SetActive(true);
        Assert.Equal("Upgrade your car to win more matches! +3", desc.GetComponent<Text>().text);
        Assert.Equal("New missions are waiting for you!", reward.transform.GetChild(0).GetComponent<Text>().text);
    }
}
