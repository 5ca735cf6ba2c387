/*
 * Tutorial step that activates the listed GameObjects at setup and deactivates them at release. It
 * never sets IsCompleted itself.
 */
using UnityEngine;

public class GameObjectEnablerTutorialComponent : TutorialComponent
{
	#region SerializeFields

	[SerializeField]
	private GameObject[] _gameObjectsToShow;

	#endregion // SerializeFields

	#region Public Methods

	public override void SetupTutorialComponent()
	{
		for(int i = 0; i < _gameObjectsToShow.Length; i++)
		{
			_gameObjectsToShow[i].SetActive(true);
		}
	}

	public override void ReleaseTutorialComponent()
	{
		for(int i = 0; i < _gameObjectsToShow.Length; i++)
		{
			_gameObjectsToShow[i].SetActive(false);
		}
	}

	#endregion // Public Methods
}
