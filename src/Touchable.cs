using UnityEngine.UI;

/// <summary>
/// A Text subclass that adds nothing beyond base behaviour.
/// </summary>
public class Touchable : Text
{
    protected override void Awake()
    {
        base.Awake();
    }
}
