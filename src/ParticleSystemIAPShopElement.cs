using UnityEngine;
/// <summary>
/// An IAP Shop Element that contains a Particle System
/// </summary>
[RequireComponent(typeof(ParticleSystem))]
public class ParticleSystemIAPShopElement : IapShopElement
{
    /// <summary>
    /// Activates the object first if needed, so Play is never called on an inactive particle
    /// system.
    /// </summary>
    public override void EnableIAPShopElement()
    {
        if (!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
        }

        GetComponent<ParticleSystem>().Play();
    }

    /// <summary>
    /// Leaves the object active; only the emission is stopped.
    /// </summary>
    public override void DisableIAPShopElement()
    {
        GetComponent<ParticleSystem>().Stop();
    }
}
