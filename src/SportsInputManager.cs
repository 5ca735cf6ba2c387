using UnityEngine;

/// <summary>
/// Reads both players' stick and jump button with the names of the input settings asset and
/// raises them as events.
/// </summary>
public class SportsInputManager : MonoBehaviour
{
    [SerializeField]
    private InputSettings _inputSettings;

    public static event AxisEvent OnP1Horizontal = delegate { };
    public static event AxisEvent OnP2Horizontal = delegate { };
    public static event ButtonEvent OnP1JumpButtonPressed = delegate { };
    public static event ButtonEvent OnP2JumpButtonPressed = delegate { };

    private void Update()
    {
        OnP1Horizontal(Input.GetAxis(_inputSettings.P1HorizontalAxisName));
        OnP2Horizontal(Input.GetAxis(_inputSettings.P2HorizontalAxisName));
        ReadButton(_inputSettings.P1JumpButtonName, OnP1JumpButtonPressed);
        ReadButton(_inputSettings.P2JumpButtonName, OnP2JumpButtonPressed);
    }

    /// <summary>
    /// A press sends true, a release false.
    /// </summary>
    private void ReadButton(string buttonName, ButtonEvent buttonEvent)
    {
        if (Input.GetButtonDown(buttonName))
        {
            buttonEvent(true);
        }

        if (Input.GetButtonUp(buttonName))
        {
            buttonEvent(false);
        }
    }

    public delegate void AxisEvent(float value);
    public delegate void ButtonEvent(bool isPressed);
}
