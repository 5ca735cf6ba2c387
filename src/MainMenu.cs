using UnityEngine;

/// <summary>
/// The main menu screen's own buttons.
/// </summary>
public class MainMenu : MonoBehaviour
{
    [SerializeField]
    private string _facebookPageUrl;

    public void FacebookLikeClicked()
    {
        Application.OpenURL(_facebookPageUrl);
    }
}
