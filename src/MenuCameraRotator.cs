/*
 * Turns this object about its local Y axis by RotationAmount degrees every rendered frame, so the
 * spin speed follows the frame rate.
 */
using UnityEngine;

public class MenuCameraRotator : MonoBehaviour
{
	public float RotationAmount;

	private Vector3 RotationVector;

	private void Awake()
	{
		// RotationAmount is read only here, so later changes to it have no effect.
		RotationVector = new Vector3(0f, RotationAmount, 0f);
	}

	private void Update()
	{
		base.transform.Rotate(RotationVector);
	}
}
