/*
 * Tutorial step that observes a named event through DDEventManager, and completes after seeing it
 * _amountToComplete times. Observing starts at setup and stops at release. The count is never
 * reset, so it carries over if the step is set up again.
 */
using UnityEngine;

public class GameplayEventTutorialComponent : TutorialComponent, IDDEventObserver
{
	#region SerializeFields
	
	[SerializeField]
	private string _gameplayEvent;
	[SerializeField]
	private int _amountToComplete;

	#endregion // SerializeFields
	
	private int _eventCount;
	
	#region Public Methods

	public override void SetupTutorialComponent()
	{
		SubscribeToEvent(true);
	}

	public override void ReleaseTutorialComponent()
	{
		SubscribeToEvent(false);
	}

	#endregion // Public Methods

	#region Private Methods

	private void SubscribeToEvent(bool subscribe)
	{
		DDEventManager<DDSportsEventManager>.RemoveObserver(this, _gameplayEvent);
		if(subscribe)
		{
			DDEventManager<DDSportsEventManager>.AddObserver(this, _gameplayEvent);
		}
	}

	#endregion // Private Methods

	#region Events

	public void EventHappened(DDEvent se)
	{
		// Events with other names are ignored and don't touch the count.
		if(se.EventName == _gameplayEvent)
		{
			_eventCount++;
			if(_eventCount >= _amountToComplete)
			{
				this.IsCompleted = true;
			}
		}
	}

	/// <summary>
	/// Returns the same id for every instance of this class.
	/// </summary>
	public string ObserverId()
	{
		return "GameplayEventTutorialComponent";
	}

	#endregion // Events
}
