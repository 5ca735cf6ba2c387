/*
 * Sets listed GameObjects to explicit active states at three points: Unity's Start, tutorial setup
 * and tutorial release. Start runs on Unity's own schedule, whether or not the step is ever set
 * up. Setup also marks the step complete.
 */
using UnityEngine;

public class GameObjectTogglerTutorialComponent : TutorialComponent
{
	#region SerializeFields

	[SerializeField]
	private GameObjectTogglerEntry[] _toggleOnStart;

	[SerializeField]
	private GameObjectTogglerEntry[] _toggleOnTutorialSetup;

	[SerializeField]
	private GameObjectTogglerEntry[] _toggleOnTutorialRelease;

	#endregion // SerializeFields

	#region MonoBehaviour Methods

	private void Start()
	{
		ToggleGameobjects(_toggleOnStart);
	}

	#endregion // MonoBehaviour Methods

	#region Public Methods

	public override void SetupTutorialComponent()
	{
		ToggleGameobjects(_toggleOnTutorialSetup);
		this.IsCompleted = true;
	}

	public override void ReleaseTutorialComponent()
	{
		ToggleGameobjects(_toggleOnTutorialRelease);
	}

	#endregion // Public Methods

	#region Private Methods

	private void ToggleGameobjects(GameObjectTogglerEntry[] entries)
	{
		if(entries.Length > 0)
		{
			for(int i = 0; i < entries.Length; i++)
			{
				entries[i].GameObject.SetActive(entries[i].Status);
			}
		}
	}

	/// <summary>
	/// Pairs one target with the active state to give it. It is serializable so the arrays can be
	/// edited in the Inspector.
	/// </summary>
	[System.Serializable]
	struct GameObjectTogglerEntry
	{
		public GameObject GameObject;
		public bool Status;
	}

	#endregion // Private Methods
}
