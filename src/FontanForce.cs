/*
 * Defines a Unity component whose start and physics-step callbacks are both empty.
 */
using UnityEngine;

public class FontanForce : MonoBehaviour
{
	private void Start()
	{
	}

	private void FixedUpdate()
	{
	}
}
