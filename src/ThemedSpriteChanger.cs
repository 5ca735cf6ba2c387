/*
 * Pairs a UI sprite slot with its sprite, and applies the current theme's sprite for the
 * configured slot to an Image each time the theme loads or changes.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ThemedSprite
{
    [SerializeField]
    public ThemeDataScriptableObject.ThemedSprites SpriteType;
    [SerializeField]
    public Sprite Sprite;

    public ThemedSprite(ThemeDataScriptableObject.ThemedSprites type, Sprite sprite)
    {
        SpriteType = type;
        Sprite = sprite;
    }
}

[RequireComponent(typeof(Image))]
public class ThemedSpriteChanger : ThemeUIChanger
{
    [SerializeField] private ThemeDataScriptableObject.ThemedSprites _spriteType;

    protected override void LoadUI()
    {
        Sprite s = SingletonBase<ThemeManager>.Instance.GetSprite(_spriteType);
        Image img = GetComponent<Image>();

        // When the theme has no sprite for this slot, the image is hidden instead of keeping the
        // old sprite; it is shown again once a sprite is found.
        if (s != null)
        {
            img.sprite = s;
            img.enabled = true;
        }
        else
        {
            img.enabled = false;
        }
    }
}
