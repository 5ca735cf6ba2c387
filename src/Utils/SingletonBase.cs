namespace Utils
{
    /// <summary>
    /// Second spelling of the global SingletonBase; both share one Instance.
    /// </summary>
    public class SingletonBase<T> : global::SingletonBase<T> where T : UnityEngine.MonoBehaviour
    {
    }
}
