/*
 * Wraps an array of sprites in a serializable class and stores one collection in an asset.
 */
using UnityEngine;

[System.Serializable]
public class SpriteCollection
{
    public Sprite[] sprites;
}

public class SpriteCollectionScriptableObject : ScriptableObject
{
    [SerializeField]
    public SpriteCollection spriteCollection;
}
