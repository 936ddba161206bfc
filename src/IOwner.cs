/*
 * Owner contract: owner type, game object, anchor and an ignore check for a transform.
 */
using UnityEngine;

public interface IOwner
{
	TypeOwner GetTypeOwner { get; }

	bool CheckIgnoreObject(Transform obj);

	GameObject GameObj { get; }

	IAnchor Anchor { get; }
}
