/*
 * Scales the start size and speed of every particle system on this object or its children by
 * multiplier, then clears and replays each one.
 */
using UnityEngine;

public class ParticleSystemMultiplier : MonoBehaviour
{
	public float multiplier = 1f;

	private void Start()
	{
		foreach (ParticleSystem particleSystem in GetComponentsInChildren<ParticleSystem>())
		{
			particleSystem.startSize *= multiplier;
			particleSystem.startSpeed *= multiplier;
			// Lifetime moves only halfway toward the multiplier: for example, a multiplier of 3
			// gives Lerp(3, 1, 0.5) = 2, so lifetime doubles.
			particleSystem.startLifetime *= Mathf.Lerp(multiplier, 1f, 0.5f);
			particleSystem.Clear();
			particleSystem.Play();
		}
	}
}
