using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the loaded theme and hands out its entries; raises ThemeChanged when the theme changes.
/// </summary>
public class ThemeManager : SingletonBase<ThemeManager>
{
    [SerializeField]
    private ThemeDataScriptableObject _loadedTheme;

    public ThemeDataScriptableObject LoadedTheme
    {
        get { return _loadedTheme; }
    }

    public void LoadTheme(ThemeDataScriptableObject theme)
    {
        if (theme == _loadedTheme)
        {
            return;
        }
        _loadedTheme = theme;
        DDEventManager<DDSportsEventManager>.AddGenericEvent(DDUIEvents.ThemeChanged);
    }

    /// <summary>
    /// The loaded theme's sprite of this type, or null.
    /// </summary>
    public Sprite GetSprite(ThemeDataScriptableObject.ThemedSprites type)
    {
        ThemedSprite entry = Entries(theme => theme.AllThemedSprites).Find(e => e.SpriteType == type);
        return entry == null ? null : entry.Sprite;
    }

    public Sprite GetLevelGraphic(ThemeDataScriptableObject.ThemedLevelGraphics type)
    {
        ThemedLevelGraphic entry = Entries(theme => theme.AllLevelGraphics).Find(e => e.LevelGraphicType == type);
        return entry == null ? null : entry.LevelGraphic;
    }

    public GameObject GetThemedGameObject(ThemeDataScriptableObject.ThemedObjects type)
    {
        ThemedGameObject entry = Entries(theme => theme.AllThemedObjects).Find(e => e.ThemedObjectType == type);
        return entry == null ? null : entry.gameObject;
    }

    // No theme, or an unfilled list, has no entries.
    private List<T> Entries<T>(System.Func<ThemeDataScriptableObject, List<T>> list)
    {
        return (_loadedTheme == null ? null : list(_loadedTheme)) ?? new List<T>();
    }
}
