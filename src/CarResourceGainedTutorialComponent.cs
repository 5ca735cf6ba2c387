/*
 * Tutorial step that completes when the chosen player's PowerShot or JumpEnergy value on a Car
 * reaches _amountToComplete. Only the Car event matching _carResourceType is subscribed. A
 * resource type outside those two subscribes to nothing, so the step would never complete.
 */
using UnityEngine;

public class CarResourceGainedTutorialComponent : TutorialComponent
{
	#region SerializeFields

	[SerializeField]
	private PlayerType _player;

	[SerializeField]
	private CarResourceType _carResourceType;

	[SerializeField]
	private float _amountToComplete;

	#endregion // SerializeFields

	#region Public Methods

	public override void SetupTutorialComponent()
	{
		SubscribeToCarResourceEvents(true);
	}

	public override void ReleaseTutorialComponent()
	{
		SubscribeToCarResourceEvents(false);
	}

	#endregion // Public Methods

	#region Private Methods

	private void SubscribeToCarResourceEvents(bool subscribe)
	{
		switch(_carResourceType)
		{
		case CarResourceType.PowerShot:
			Car.OnPowerShotChanged -= OnCarResourceValueChanged;
			if(subscribe)
			{
				Car.OnPowerShotChanged += OnCarResourceValueChanged;
			}
			break;
		case CarResourceType.JumpEnergy:
			Car.OnJumpValueChanged -= OnCarResourceValueChanged;
			if(subscribe)
			{
				Car.OnJumpValueChanged += OnCarResourceValueChanged;
			}
			break;
		}
	}

	void OnCarResourceValueChanged(Car sender, PlayerType player, float amount)
	{
		// The comparison is >=, so reaching 1.0 with a threshold of 1.0 completes the step. The
		// handler then detaches itself, so later changes are ignored.
		if(player == _player && amount >= _amountToComplete)
		{
			this.IsCompleted = true;
			SubscribeToCarResourceEvents(false);
		}
	}

	#endregion // Private Methods
}
