/*
 * Tutorial step that counts ball hits against any of the listed tags. It completes once the count
 * reaches _eventInstances, ignoring hits that come within _hitCooldown seconds of the last counted
 * one.
 */
using UnityEngine;

public class BallEventTutorialComponent : TutorialComponent
{
	[SerializeField]
	private string[] _tagsToCheck;

	[SerializeField]
	private int _eventInstances;

	[SerializeField]
	private float _hitCooldown;

	private int _currentEventInstanceCount;
	private float _lastHitTime;

	#region Public Methods

	public override void SetupTutorialComponent()
	{
		base.SetupTutorialComponent();

		SubscribeToBallEvents(true);
	}

	public override void ReleaseTutorialComponent()
	{
		SubscribeToBallEvents(false);
	}

	#endregion // Public Methods

	private void SubscribeToBallEvents(bool subscribe)
	{
		Ball.OnBallHit -= OnBallHit;
		if(subscribe)
		{
			Ball.OnBallHit += OnBallHit;
		}
	}

	void OnBallHit(string tag)
	{
		for(int i = 0; i < _tagsToCheck.Length; i++)
		{
			// With a cooldown of 0.5, hits at 2.0 and 2.3 seconds count once. Because _lastHitTime
			// starts at 0, hits in the first 0.5 seconds of play are also ignored.
			if(_tagsToCheck[i] == tag && Time.time - _lastHitTime > _hitCooldown) 
			{
				_currentEventInstanceCount++;
				_lastHitTime = Time.time;
				if(_currentEventInstanceCount >= _eventInstances)
				{
					this.IsCompleted = true;
				}
				// Stopping here means one hit counts once even if its tag is listed twice.
				break;
			}
		}
	}
}
