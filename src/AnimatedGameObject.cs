/*
 * Makes a GameObject pulse every frame by squashing and stretching its scale around the scale
 * captured in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class AnimatedGameObject : MonoBehaviour
{
	#region SerializeFields

	[SerializeField]
	private float _sizeOffsetMax = 0.5f;

	[SerializeField]
	private float _speed = 5f;

	[SerializeField]
	private float _dir = 1f;

	#endregion // SerializeFields

	private Transform _transform;
	private Vector3 _origScale;
	IEnumerator _animationRoutine;

	#region MonoBehaviour Methods

	private void Start()
	{
		_transform = transform;
		// Update always works from this saved scale, so the pulse never drifts however many frames
		// pass.
		_origScale = _transform.localScale;
	}

	private void Update()
	{
		// The offset swings between -_sizeOffsetMax and +_sizeOffsetMax, and _speed sets how fast.
		float offset = Mathf.Sin(Time.time * _speed) * _sizeOffsetMax;

		// X and Y move in opposite directions. With scale (1,1,1) and offset 0.5, X becomes 0.5
		// and Y becomes 1.5. The Sign factors keep this true for mirrored (negative) scales, and Z
		// is left unchanged.
		_transform.localScale = _origScale - new Vector3(Mathf.Sign(_origScale.x) * offset, Mathf.Sign(_origScale.y) * -offset, 0);
	}

	#endregion // MonoBehaviour Methods

	#region Public Methods

	public void Show()
	{

	}

	public void Hide()
	{

	}

	public void AnimatateIN()
	{

	}

	public void AnimateIDLE()
	{

	}

	public void AnimateOUT()
	{

	}

	#endregion // Public Methods

	#region Private Methods

	private void StopAnimation()
	{
		if(_animationRoutine != null)
		{
			StopCoroutine(_animationRoutine);
		}
	}

	#endregion // Private Methods
}
