/*
 * Reports the hit surface effect type and whether visual effects can play.
 */
using UnityEngine;

public interface IProjectileHitVisualEffect
{
	ProjectileHitEffect Type { get; }

	bool CanVisualEffects { get; }
}
