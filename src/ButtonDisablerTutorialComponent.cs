/*
 * Tutorial step that makes the listed buttons non-interactable for its duration. At release it
 * makes them interactable again, whatever state they had before setup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonDisablerTutorialComponent : TutorialComponent
{
	#region SerializeFields

	[SerializeField]
	private Button[] _buttonsToDisable;

	#endregion // SerializeFields

	#region Public Methods

	public override void SetupTutorialComponent()
	{
		base.SetupTutorialComponent();
		for(int i = 0; i < _buttonsToDisable.Length; i++)
		{
			_buttonsToDisable[i].interactable = false;
		}
	}

	public override void ReleaseTutorialComponent()
	{
		for(int i = 0; i < _buttonsToDisable.Length; i++)
		{
			_buttonsToDisable[i].interactable = true;
		}
	}

	#endregion // Public Methods
}
