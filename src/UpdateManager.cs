using UnityEngine;

/// <summary>
/// Central update loop: raises OnUpdate once every frame.
/// </summary>
public class UpdateManager : MonoBehaviour
{
    public static event UpdateEvent OnUpdate = delegate { };

    private void Update()
    {
        OnUpdate();
    }

    public delegate void UpdateEvent();
}
