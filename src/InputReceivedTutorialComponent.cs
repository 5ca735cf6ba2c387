/*
 * Completes a tutorial step once a chosen player gives a chosen input: pushing the horizontal axis
 * past a threshold either way, or pressing or releasing jump. Setup picks the SportsInputManager
 * event pair from the input type, the subscribe helpers pick the Player1 or Player2 event, and the
 * handlers set IsCompleted and then unsubscribe so later input is ignored. Release runs the same
 * routing with unsubscribe. Setup does not call the base, so no status is reported until the input
 * arrives.
 */
using UnityEngine;

/* ############################################################ */
public class InputReceivedTutorialComponent : TutorialComponent
{
    /// <summary>
    /// Dead zone on the axis value: with 0.1, a reading of 0.25 counts as right and -0.25 as left,
    /// while 0.05 or -0.05 counts as neither.
    /// </summary>
    private const float             INPUT_THRESHOLD             = 0.1f;

    [SerializeField]
    private PlayerType              _player;
    [SerializeField]
    private InputType               _inputType;

    public InputReceivedTutorialComponent() : base()
    {
    }

    /* ############################################################ */
    public override void SetupTutorialComponent()
    {
        // Both horizontal types share one axis event and both jump types share one button event;
        // the handlers tell the types apart.
        switch(_inputType)
        {
            case InputType.PositiveHorizontal:
            case InputType.NegativeHorizontal:
            {
                SubscribeToHorizontalInput(true);
                break;
            }

            case InputType.JumpDown:
            case InputType.JumpUp:
            {
                SubscribeToJumpInput(true);
                break;
            }
        }
    }

    /* ############################################################ */
    public override void ReleaseTutorialComponent()
    {
        switch(_inputType)
        {
            case InputType.PositiveHorizontal:
            case InputType.NegativeHorizontal:
            {
                SubscribeToHorizontalInput(false);
                break;
            }

            case InputType.JumpDown:
            case InputType.JumpUp:
            {
                SubscribeToJumpInput(false);
                break;
            }
        }
    }

    // ************************** //
    #region AUX_METHODS
    private void SubscribeToHorizontalInput(bool subscribe)
    {
        switch (_player)
        {
            case PlayerType.Player1:
            {
                // Removing first keeps a repeated setup from adding the handler twice; removing a
                // handler that was never added leaves a C# event unchanged.
                SportsInputManager.OnP1Horizontal -= OnHorizontal;
                if (subscribe)
                {
                    SportsInputManager.OnP1Horizontal += OnHorizontal;
                }
                break;
            }

            case PlayerType.Player2:
            {
                SportsInputManager.OnP2Horizontal -= OnHorizontal;
                if (subscribe)
                {
                    SportsInputManager.OnP2Horizontal += OnHorizontal;
                }
                break;
            }
        }
    }

    private void SubscribeToJumpInput(bool subscribe)
    {
        switch (_player)
        {
            case PlayerType.Player1:
            {
                SportsInputManager.OnP1JumpButtonPressed -= OnJumpButtonPressed;
                if (subscribe)
                {
                    SportsInputManager.OnP1JumpButtonPressed += OnJumpButtonPressed;
                }
                break;
            }

            case PlayerType.Player2:
            {
                SportsInputManager.OnP2JumpButtonPressed -= OnJumpButtonPressed;
                if (subscribe)
                {
                    SportsInputManager.OnP2JumpButtonPressed += OnJumpButtonPressed;
                }
                break;
            }
        }
    }

    private void OnHorizontal(float h)
    {
        switch (_inputType)
        {
            case InputType.PositiveHorizontal:
            {
                // Strictly greater, so a value of exactly 0.1 does not count.
                if(h > INPUT_THRESHOLD)
                {
                    IsCompleted = true;
                    SubscribeToHorizontalInput(false);
                }
                break;
            }

            case InputType.NegativeHorizontal:
            {
                if(h < -INPUT_THRESHOLD)
                {
                    IsCompleted = true;
                    SubscribeToHorizontalInput(false);
                }
                break;
            }
        }
    }

    private void OnJumpButtonPressed(bool isPressed)
    {
        switch (_inputType)
        {
            case InputType.JumpDown:
            {
                // JumpDown finishes on the press and JumpUp on the release, so a release reported
                // while JumpDown is waiting is ignored.
                if (isPressed)
                {
                    IsCompleted = true;
                    SubscribeToJumpInput(false);
                }
                break;
            }

            case InputType.JumpUp:
            {
                if (!isPressed)
                {
                    IsCompleted = true;
                    SubscribeToJumpInput(false);
                }
                break;
            }
        }
    }
    #endregion

    // ************************** //
    #region DATA_TYPES
    private enum InputType
    {
        PositiveHorizontal, NegativeHorizontal, JumpDown, JumpUp
    }
    #endregion
}
