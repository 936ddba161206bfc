/*
 * Scrolls the arrow material's texture offset upward by one unit per second of physics time,
 * wrapping it back to zero after it passes 1.
 */
using UnityEngine;

public class MaterialMove : MonoBehaviour
{
	public Material arrow;

	private void Start()
	{
		arrow.mainTextureOffset = new Vector2(0f, 0f);
	}

	private void FixedUpdate()
	{
		// The frame that wraps only resets the offset and adds no step, so the offset stays
		// between 0 and just over 1.
		if (arrow.mainTextureOffset.y > 1f)
		{
			arrow.mainTextureOffset = new Vector2(0f, 0f);
			return;
		}
		arrow.mainTextureOffset = new Vector2(0f, arrow.mainTextureOffset.y + Time.fixedDeltaTime);
	}
}
