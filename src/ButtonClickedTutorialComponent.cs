/*
 * Tutorial step that completes when a given UI Button is clicked. The listener is added at setup
 * and removed at release.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ButtonClickedTutorialComponent : TutorialComponent
{
	#region SerializeFields

	[SerializeField]
	private Button _button;

	#endregion // SerializeFields

	/// <summary>
	/// The delegate is kept in a field so RemoveListener receives the exact instance AddListener
	/// got. A fresh lambda would not match, and the listener would stay attached.
	/// </summary>
	private UnityAction _action = () => { };

	#region Button Events

	private void OnButtonOnClick()
	{
		Debug.Log(this.gameObject.name + " clicked");
		this.IsCompleted = true;
	}

	#endregion // Button Events

	#region Public Methods

	public override void SetupTutorialComponent()
	{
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
