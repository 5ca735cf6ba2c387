using UnityEngine;

/// <summary>
/// The flying-coins emitter of a counter; it may be moved to where coins are earned, and is put back
/// at its scene position after the count.
/// </summary>
public class ParticleAttraction : MonoBehaviour
{
    private Vector3 _defaultPosition;

    private void Awake()
    {
        _defaultPosition = transform.localPosition;
    }

    public void RestoreDefaultPosition()
    {
        transform.localPosition = _defaultPosition;
    }
}
