/*
 * Asset holding the input axis and jump-button names for two local players. Each name has a
 * default that can be changed per asset in the inspector, and each is exposed through a read-only
 * property.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "InputSettings", menuName = "Settings/Input Settings Asset")]
public class InputSettings : ScriptableObject
{ 
    [SerializeField] private string _p1HorizontalAxisName = "P1HorizontalAxis";

    public string P1HorizontalAxisName { get { return _p1HorizontalAxisName; } }

    [SerializeField] private string _p1JumpButtonName = "P1JumpButton";

    public string P1JumpButtonName { get { return _p1JumpButtonName; } }

    [SerializeField] private string _p2HorizontalAxisName = "P2HorizontalAxis";

    public string P2HorizontalAxisName { get { return _p2HorizontalAxisName; } }

    [SerializeField] private string _p2JumpButtonName = "P2JumpButton";

    public string P2JumpButtonName { get { return _p2JumpButtonName; } }
}
