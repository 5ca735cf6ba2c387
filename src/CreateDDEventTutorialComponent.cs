/*
 * Tutorial step that fires generic DDEventManager events by name at three moments: setup, start
 * and release. It marks itself complete at the start of setup, so it has no completion condition
 * of its own.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class CreateDDEventTutorialComponent : TutorialComponent
{
	#region SerializeFields

	[SerializeField]
	private string[] _eventsOnSetup;

	[SerializeField]
	private string[] _eventsOnStart;

	[SerializeField]
	private string[] _eventsOnRelease;

	#endregion // SerializeFields

	#region Public Methods

	public override void SetupTutorialComponent()
	{
		this.IsCompleted = true;
		// An unassigned array is skipped, and an empty one fires nothing; the same holds for the
		// start and release lists.
		if(_eventsOnSetup != null)
		{
			for(int i = 0; i < _eventsOnSetup.Length; i++)
			{
				DDEventManager<DDSportsEventManager>.AddGenericEvent(_eventsOnSetup[i], null);
			}
		}
	}

	public override void StartTutorialComponent()
	{
		if(_eventsOnStart != null)
		{
			for(int i = 0; i < _eventsOnStart.Length; i++)
			{
				DDEventManager<DDSportsEventManager>.AddGenericEvent(_eventsOnStart[i], null);
			}
		}
	}

	public override void ReleaseTutorialComponent()
	{
		if(_eventsOnRelease != null)
		{
			for(int i = 0; i < _eventsOnRelease.Length; i++)
			{
				DDEventManager<DDSportsEventManager>.AddGenericEvent(_eventsOnRelease[i], null);
			}
		}
	}

	#endregion // Public Methods
}
