/*
 * Tutorial step that raises DDSportsGameplayEvents through DDSportsEventManager.AddSportsEvent at
 * setup, start and release. Each list fires in array order with no payload. The step is marked
 * complete before anything fires in setup, so it has no gameplay condition to wait on.
 */
using UnityEngine;

public class DDSportsGameplayEventTutorialComponent : TutorialComponent
{
	#region SerializeFields

	[SerializeField]
	private DDSportsGameplayEvents[] _fireGameplayEventsOnSetup;

	[SerializeField]
	private DDSportsGameplayEvents[] _fireGameplayEventsOnStart;

	[SerializeField]
	private DDSportsGameplayEvents[] _fireGameplayEventsOnRelease;

	#endregion // SerializeFields

	#region Public Methods

	public override void SetupTutorialComponent()
	{
		this.IsCompleted = true;
		// Null lists are skipped, so any of the three can be left unassigned in the Inspector.
		if(_fireGameplayEventsOnSetup != null)
		{
			for(int i = 0; i < _fireGameplayEventsOnSetup.Length; i++)
			{
				DDSportsEventManager.AddSportsEvent(_fireGameplayEventsOnSetup[i], null);
			}
		}
	}

	public override void StartTutorialComponent()
	{
		if(_fireGameplayEventsOnStart != null)
		{
			for(int i = 0; i < _fireGameplayEventsOnStart.Length; i++)
			{
				DDSportsEventManager.AddSportsEvent(_fireGameplayEventsOnStart[i], null);
			}
		}
	}

	public override void ReleaseTutorialComponent()
	{
		if(_fireGameplayEventsOnRelease != null)
		{
			for(int i = 0; i < _fireGameplayEventsOnRelease.Length; i++)
			{
				DDSportsEventManager.AddSportsEvent(_fireGameplayEventsOnRelease[i], null);
			}
		}
	}

	#endregion // Public Methods
}
