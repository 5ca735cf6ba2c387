using UnityEngine;

/// <summary>
/// Toggles To On or Off, using ToggledElement.ToggleElement(bool)
/// </summary>
public class ToggledElement : MonoBehaviour
{
    /// <summary>
    /// Deactivating also disables the children and this component's own updates.
    /// </summary>
    public void ToggleElement(bool isActive)
    {
        gameObject.SetActive(isActive);
    }
}
