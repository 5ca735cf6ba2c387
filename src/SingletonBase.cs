using UnityEngine;

/// <summary>
/// Base of the game's one-of-a-kind components: Awake records the component as the instance.
/// </summary>
public class SingletonBase<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T instance;

    /// <summary>
    /// The recorded component, or null when there is none or it was destroyed.
    /// </summary>
    public static T Instance
    {
        get { return instance == null ? null : instance; }
    }

    private void Awake()
    {
        instance = this as T;
        OnAwake();
    }

    protected virtual void OnAwake()
    {
    }
}
