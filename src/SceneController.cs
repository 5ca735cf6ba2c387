using UnityEngine.SceneManagement;

/// <summary>
/// Loads the game's scenes.
/// </summary>
public class SceneController : SingletonBase<SceneController>
{
    /// <summary>
    /// Time.time when the last video ad ended.
    /// </summary>
    public float LastVideoTime;

    public void LoadScene(string sceneName)
    {
        SingletonBase<GameManager>.Instance.activeScene = (Utils.Scenes)System.Enum.Parse(typeof(Utils.Scenes), sceneName);
        SceneManager.LoadScene(sceneName);
    }
}
