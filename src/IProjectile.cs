/*
 * Projectile contract: Set takes position, direction and data by ref. Parenting, activation, reset
 * and two update steps come with it.
 */
using UnityEngine;

public interface IProjectile
{
	ProjectileType Type { get; }

	void Set(ref Vector3 pos, ref Vector3 dir, ref ProjectileData data);

	void SetParent(Transform par);

	void ManualUpdate();

	void PreUpdate();

	void Activation(bool status);

	void Reset();
}
