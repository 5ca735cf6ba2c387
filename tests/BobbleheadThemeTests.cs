using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using TD = ThemeDataScriptableObject;

// Bobblehead promotions and themes.
public class BobbleheadThemeTests
{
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
        go.SetActive(false);
        if (graphic != null) go.AddComponent(graphic);
        var c = go.AddComponent<T>();
        UnityHost.Set(c, field, slot);
        go.SetActive(true);
        return c;
    }

    static GameObject Prefab(string name)
    {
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
        Assert.Equal(1, effects.childCount);
        Assert.Equal("Sun(Clone)", effects.GetChild(0).gameObject.name);
    }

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
        Assert.Equal(0, effects.transform.childCount);

        image.gameObject.SetActive(true);
        Assert.Same(spring, image.sprite);
    }
}
