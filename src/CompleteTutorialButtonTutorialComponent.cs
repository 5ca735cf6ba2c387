/*
 * Tutorial step that ends the whole tutorial when a button is clicked. The click calls
 * CompleteTutorial on the nearest Tutorial found up the parent hierarchy, rather than marking this
 * step done.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CompleteTutorialButtonTutorialComponent : TutorialComponent
{
	#region SerializeFields

	[SerializeField]
	private Button _button;

	#endregion // SerializeFields

	private UnityAction _action = () => { };

	#region Button Events

	private void OnButtonOnClick()
	{
		Debug.Log(this.gameObject.name + " clicked");
		GetComponentInParent<Tutorial>().CompleteTutorial();
	}

	#endregion // Button Events

	#region Public Methods

	public override void SetupTutorialComponent()
	{
		// Set false explicitly so the step stays incomplete, and finishing happens only through
		// the click.
		this.IsCompleted = false;
		_action = () => OnButtonOnClick();
		SubscribeAction(true);
	}

	public override void ReleaseTutorialComponent()
	{
		SubscribeAction(false);
	}

	#endregion // Public Methods

	#region Private Methods

	private void SubscribeAction(bool subscribe)
	{
		_button.onClick.RemoveListener(_action);
		if(subscribe)
		{
			_button.onClick.AddListener(_action);
		}
	}

	#endregion // Private Methods
}
