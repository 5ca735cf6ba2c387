/*
 * Loads a named scene additively when its tutorial step is set up, and marks the step complete
 * once Unity reports that scene loaded. The sceneLoaded handler is attached before LoadScene is
 * called, so the load event can't be missed. It is detached again on completion or on release.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AddScenesTutorialComponent : TutorialComponent
{
	#region SerializeFields

	[SerializeField]
	private string _sceneToAdd;

	#endregion // SerializeFields

	#region Public Methods

	public override void SetupTutorialComponent()
	{
		SubscribeToSceneManagerEvents(true);
		SceneManager.LoadScene(_sceneToAdd, LoadSceneMode.Additive);
	}

	public override void ReleaseTutorialComponent()
	{
		SubscribeToSceneManagerEvents(false);
	}

	#endregion // Public Methods

	#region Private Methods

	private void SubscribeToSceneManagerEvents(bool subscribe)
	{
		// Removing first means repeated calls never leave the handler attached twice.
		SceneManager.sceneLoaded -= OnSceneLoaded;
		if(subscribe)
		{
			SceneManager.sceneLoaded += OnSceneLoaded;
		}
	}

	#endregion // Private Methods

	#region SceneManager Events

	void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		// Other scenes that load first are passed over.
		if(_sceneToAdd != scene.name)
			return;
		this.IsCompleted = true;
		SubscribeToSceneManagerEvents(false);
	}

	#endregion // SceneManager Events
}
