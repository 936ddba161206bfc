/*
 * Shows the mission-failed element, with an optional message.
 */
using UnityEngine.UI;

public sealed class UIMissionFailedInfo : IPanelElementUI
{
	public Text FailedText;

	public void Set(string text)
	{
		// The assignment enables the text only for a non-empty message; null or empty hides it and
		// keeps the old text.
		if (FailedText.enabled = !string.IsNullOrEmpty(text))
		{
			FailedText.text = text;
		}
		Active(true);
	}
}
