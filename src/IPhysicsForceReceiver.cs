/*
 * Force receiver whose methods have the same parameter lists as Rigidbody's AddForce,
 * AddRelativeForce, AddForceAtPosition and AddExplosionForce, plus a CanSetForce flag.
 */
using UnityEngine;

public interface IPhysicsForceReceiver
{
	bool CanSetForce { get; }

	void SetForce(Vector3 force, ForceMode mode);

	void SetRelativeForce(Vector3 force, ForceMode mode);

	void SetForceAtPosition(Vector3 force, Vector3 position, ForceMode mode);

	void SetExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode);
}
