/*
 * Tutorial step that counts goal events for one player and completes once _eventInstances of them
 * have fired. It stays subscribed after completing and keeps counting until released.
 */
using UnityEngine;

public class GoalEventTutorialComponent : TutorialComponent
{
	#region SerializeFields

	[SerializeField]
	private PlayerType _playerGoal;

	[SerializeField]
	private int _eventInstances;

	#endregion // SerializeFields

	private int _currentEventInstances;

	#region Public Methods

	public override void SetupTutorialComponent()
	{
		SubscribeToGoalEvents(true);
	}

	public override void ReleaseTutorialComponent()
	{
		SubscribeToGoalEvents(false);
	}

	#endregion // Public Methods

	#region Private Methods

	private void SubscribeToGoalEvents(bool subscribe)
	{
		Goal.OnGoalEvent -= OnGoalEvent;
		if(subscribe)
		{
			Goal.OnGoalEvent += OnGoalEvent;
		}
	}

	void OnGoalEvent(PlayerType player)
	{
		if(player == _playerGoal)
		{
			_currentEventInstances++;
			// With _eventInstances at 0 or 1, the first matching goal completes the step.
			if(_currentEventInstances >= _eventInstances)
			{
				this.IsCompleted = true;
			}
		}
	}

	#endregion // Private Methods
}
