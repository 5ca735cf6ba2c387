using UnityEngine;

/// <summary>
/// A player's goal: raises OnGoalEvent with its player when the ball enters it.
/// </summary>
public class Goal : MonoBehaviour
{
    [SerializeField]
    private PlayerType _player;

    public static event GoalEvent OnGoalEvent = delegate { };

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<Ball>() != null)
        {
            OnGoalEvent(_player);
        }
    }

    public delegate void GoalEvent(PlayerType player);
}
