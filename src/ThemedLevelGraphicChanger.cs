/*
 * Pairs a level-graphic slot with its sprite, and swaps the sprite on a SpriteRenderer to the
 * current theme's graphic for the configured slot each time the theme loads or changes.
 */
using UnityEngine;

[System.Serializable]
public class ThemedLevelGraphic
{
    [SerializeField]
    public ThemeDataScriptableObject.ThemedLevelGraphics LevelGraphicType;
    [SerializeField]
    public Sprite LevelGraphic;

    public ThemedLevelGraphic(ThemeDataScriptableObject.ThemedLevelGraphics type, Sprite levelSprite)
    {
        LevelGraphicType = type;
        LevelGraphic = levelSprite;
    }
}


[RequireComponent(typeof(SpriteRenderer))]
public class ThemedLevelGraphicChanger : ThemeUIChanger
{
    [SerializeField]
    private ThemeDataScriptableObject.ThemedLevelGraphics _graphicType;

    protected override void LoadUI()
    {
        // The returned sprite is assigned without a null check, unlike ThemedSpriteChanger, which
        // hides its image when no sprite comes back.
        GetComponent<SpriteRenderer>().sprite = SingletonBase<ThemeManager>.Instance.GetLevelGraphic(_graphicType);
    }
}
