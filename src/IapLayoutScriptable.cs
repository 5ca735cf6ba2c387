using UnityEngine;

/// <summary>
/// Shop layout: one anchor area per slot.
/// </summary>
[CreateAssetMenu(fileName = "IapLayout", menuName = "SportsObjects/IapLayout")]
public class IapLayoutScriptable : ScriptableObject
{
    public AnchorPoints[] AnchorPoints;
}
