/*
 * A spinner that GoLoading shows or hides; it turns 180 degrees per second on unscaled time, so it
 * keeps spinning when the time scale is zero.
 */
using UnityEngine;

public class IndicatorLoading : MonoBehaviour
{
	private bool goLoading;

	public bool GoLoading
	{
		set
		{
			goLoading = value;
			base.gameObject.SetActive(goLoading);
		}
	}

	private void Update()
	{
		base.transform.Rotate(0f, 0f, 180f * Time.unscaledDeltaTime);
	}
}
