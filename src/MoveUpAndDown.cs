using UnityEngine;

/// <summary>
/// Oscillates around the starting local Y; speed is applied per frame, not scaled by time, so frame
/// rate changes the motion.
/// </summary>
public class MoveUpAndDown : MonoBehaviour {

	public float moveLimit;
	public float speed;

	private float originalPositionY;

	// Use this for initialization
	void Start ()
	{
		//Check Current Object's Y axis 
		originalPositionY = transform.localPosition.y;
	}
	
	// Update is called once per frame
	void Update () {
		//If current pos is more than original limit speed negitive
		if (transform.localPosition.y > originalPositionY + moveLimit / 2)
		{
			// Abs keeps the sign flip idempotent while overshooting, e.g. range 2 reverses past
			// +1.
			speed = -Mathf.Abs(speed);
		}
		//If origninal pos is less then original limit speed Positive
		else if (transform.localPosition.y < originalPositionY - moveLimit / 2)
		{
			speed = Mathf.Abs(speed);
		}
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + speed,
			transform.localPosition.z);
	}
}
