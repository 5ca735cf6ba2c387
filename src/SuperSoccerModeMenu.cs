using UnityEngine;

/// <summary>
/// The SecretSoccer mode menu; tells its parts each time it is shown.
/// </summary>
public class SuperSoccerModeMenu : Menu<SuperSoccerModeMenu>
{
    public delegate void GameModeMenuEvent();

    public event GameModeMenuEvent OnGameModeMenuEvent;

    private void OnEnable()
    {
        if (OnGameModeMenuEvent != null)
        {
            OnGameModeMenuEvent();
        }
    }
}
