/*
 * Fills the mission-completed element with coin and ammo rewards, hiding the text and icon of any
 * reward that is zero or negative, then activates it.
 */
using UnityEngine.UI;

public sealed class UIMissionCompletedInfo : IPanelElementUI
{
	public Text RewardCoinsText;

	public Text RewardAmmoText;

	public Image RewardCoinsImage;

	public Image RewardAmmoImage;

	public void Set(int coins = 0, int ammo = 0)
	{
		RewardCoinsText.enabled = coins > 0;
		RewardCoinsImage.enabled = coins > 0;
		RewardAmmoText.enabled = ammo > 0;
		RewardAmmoImage.enabled = ammo > 0;
		// Text is written only for positive amounts, so Set(5) leaves the hidden ammo text holding
		// its earlier value.
		if (coins > 0)
		{
			RewardCoinsText.text = coins.ToString();
		}
		if (ammo > 0)
		{
			RewardAmmoText.text = ammo.ToString();
		}
		Active(true);
	}
}
