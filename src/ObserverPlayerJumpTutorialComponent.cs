/*
 * Counts jumps reported by the static Car.OnJump event for one player and completes the step when
 * the count reaches the configured number, then stops listening.
 */
using UnityEngine;

/* ############################################################ */
public class ObserverPlayerJumpTutorialComponent : TutorialComponent
{
    [SerializeField]
    private PlayerType  _player;
    /// <summary>
    /// Not reset on release, so a later run continues from the earlier count.
    /// </summary>
    private int         _receivedEvents;
    [SerializeField]
    private int         _eventsToComplete               = 1;

    /* ############################################################ */
    public override void SetupTutorialComponent()
    {
        SubscribeToPlayerJumpEvents(true);
    }

    /* ############################################################ */
    public override void ReleaseTutorialComponent()
    {
        SubscribeToPlayerJumpEvents(false);
    }

    // ************************** //
    #region AUX_METHODS
    private void SubscribeToPlayerJumpEvents(bool subscribe)
    {
        // Remove first so that repeated setup never leaves two subscriptions.
        Car.OnJump -= OnPlayerJump;
        if (subscribe)
        {
            Car.OnJump += OnPlayerJump;
        }
    }

    private void OnPlayerJump(Car car, PlayerType player)
    {
        if(player == _player)
        {
            _receivedEvents++;
            IsCompleted = _receivedEvents >= _eventsToComplete;
            if (IsCompleted)
            {
                SubscribeToPlayerJumpEvents(false);
            }
        }
    }
    #endregion
}
