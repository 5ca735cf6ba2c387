using UnityEngine;

/// <summary>
/// The bobblehead figure of the main menu; its Animator plays the State set by SportsBobbleHeadManager.
/// </summary>
public class SportsBobbleHead : MonoBehaviour
{
    /// <summary>
    /// Values of the Animator's "State" parameter.
    /// </summary>
    public enum State
    {
        Nodding,
        Talking
    }
}
