/*
 * Once this object has no FixedJoint, spawns fontan at its position and removes this component so
 * the spawn happens only once.
 */
using UnityEngine;

public class Gidrant : MonoBehaviour
{
	public Transform fontan;

	private void Update()
	{
		if (base.GetComponent<FixedJoint>() == null)
		{
			Object.Instantiate(fontan, base.transform.position, fontan.rotation);
			Object.Destroy(this);
		}
	}
}
