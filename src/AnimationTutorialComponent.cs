/*
 * Tutorial step that plays an AnimationScriptable routine on a target object after a delay, and
 * completes when that routine finishes.
 */
using System.Collections;
using UnityEngine;

public class AnimationTutorialComponent : TutorialComponent
{
	#region SerializeFields

	[SerializeField]
	private GameObject _gameObjectToAnimate;

	[SerializeField]
	private AnimationScriptable _animation;

	[SerializeField]
	private float _delay;

	#endregion // SerializeFields

	#region Public Methods

	public override void StartTutorialComponent()
	{
		StartCoroutine(PlayAnimation());
	}

	#endregion // Public Methods

	#region Coroutines

	private IEnumerator PlayAnimation()
	{
		// With no animation assigned, the step completes at once.
		if(_animation != null)
		{
			yield return StartCoroutine(_animation.AnimationRoutine(_gameObjectToAnimate.transform, _delay, null, null, null));
		}

		this.IsCompleted = true;
	}

	#endregion // Coroutines
}
