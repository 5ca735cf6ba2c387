/*
 * Asset describing a visual theme: an id, the special event it belongs to, and lists that pair
 * enum slots with sprites, level graphics and prefabs. Each list entry is a small serializable
 * class that pairs an enum value with its asset. The button and colour entry classes use enums
 * that this asset stores no lists for.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ThemeData", menuName = "Themes/ThemeData")]
public class ThemeDataScriptableObject : ScriptableObject
{
     [System.Serializable]
    public enum ThemedSprites
    {
        InfoBoxBG,
        PrizeBarBG,
        PrizeBarFill,
        LeaderboardBG,
        BoosterButtonBG,
        PrizeBGBig,
        PrizeBGSmall,
        InfoBoxExtraArt1,
        InfoBoxExtraArt2,
        LeaderboardExtraArt1,
        LeaderboardExtraArt2,
        SeasonHeader,
        BobbleheadMessage,
        BobbleheadPortrait,
        NoticeMessage,
        TournamentButtonFrontLayer
    }
    
    [System.Serializable]
    public enum ThemedLevelGraphics
    {
        Level_1_MidPiece, 
        Level_2_SidePiece, 
        Level_3_MidPiece, 
        Level_3_SidePiece, 
        Level_4_MidPiece, 
        Level_4_SidePiece, 
        Level_5_MidPiece
    }

    [System.Serializable]
    public enum ThemedObjects
    {
        Effects1
    }
    /// <summary>
    /// Used only by the ThemedButtonSports and ThemedColor entry classes below; this asset holds no
    /// list of either.
    /// </summary>
    public enum ThemedButtons { Play, Back }
    public enum ThemedColors { Primary, Secondary }

    [SerializeField]
    private string _id;
    public string Id { get { return _id; } }

    [SerializeField] 
    private Utils.SpecialEventType _themeEventType;

    public Utils.SpecialEventType ThemeEventType { get { return _themeEventType; } }

    /// <summary>
    /// Entries carry their slot type, so several entries could name the same slot; nothing here
    /// prevents that.
    /// </summary>
    [SerializeField, ArrayTitle("SpriteType")]
    private List<ThemedSprite> _allThemedSprites;

    public List<ThemedSprite> AllThemedSprites { get { return _allThemedSprites; } }

    [SerializeField, ArrayTitle("LevelGraphicType")]
    private List<ThemedLevelGraphic> _levelGraphics;

    public List<ThemedLevelGraphic> AllLevelGraphics { get { return _levelGraphics; } }
    
    [SerializeField, ArrayTitle("ThemedObjectType")]
    private List<ThemedGameObject> _themedObjects;

    public List<ThemedGameObject> AllThemedObjects { get { return _themedObjects; } }
}

/// <summary>
/// Up and Down hold the button's released and pressed sprites for one button slot.
/// </summary>
[System.Serializable]
public class ThemedButtonSports
{
    public ThemeDataScriptableObject.ThemedButtons ButtonType;
    public Sprite Up;
    public Sprite Down;

    public ThemedButtonSports(ThemeDataScriptableObject.ThemedButtons type, Sprite up, Sprite down)
    {
        ButtonType = type;
        Up = up;
        Down = down;
    }
}

[System.Serializable]
public class ThemedColor
{
    public ThemeDataScriptableObject.ThemedColors ColorType;
    public Color Color;

    public ThemedColor(ThemeDataScriptableObject.ThemedColors type, Color color)
    {
        ColorType = type;
        Color = color;
    }
}

/// <summary>
/// Pairs a themed object slot with the prefab that fills it.
/// </summary>
[System.Serializable]
public class ThemedGameObject
{
    [SerializeField]
    public ThemeDataScriptableObject.ThemedObjects ThemedObjectType;
    [SerializeField]
    public GameObject gameObject;

    public ThemedGameObject(ThemeDataScriptableObject.ThemedObjects type, GameObject go)
    {
        ThemedObjectType = type;
        gameObject = go;
    }
}
