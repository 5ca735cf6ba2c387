using UnityEngine;

/// <summary>
/// A part of a shop slot that is shown while the slot is open.
/// </summary>
public class IapShopElement : MonoBehaviour
{
    public virtual void EnableIAPShopElement()
    {
        gameObject.SetActive(true);
    }

    public virtual void DisableIAPShopElement()
    {
        gameObject.SetActive(false);
    }
}
