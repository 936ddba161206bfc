/*
 * Holds mission rewards as name-to-amount pairs. Get credits only the "money" and "gems" entries
 * to the player's currency.
 */
using System.Collections.Generic;

namespace SOLTAZO
{
	public class SOLTAZOReward
	{
		public Dictionary<string, int> Rewards;

		public SOLTAZOReward()
		{
			Rewards = new Dictionary<string, int>();
		}

		public void Get()
		{
			foreach (var key in Rewards.Keys)
			{
				switch (key)
				{
				case "money":
					// здесь награда в деньгах
					PlayerController.I.ControlCurrency.Money += Rewards[key];
					break;
				case "gems":
					PlayerController.I.ControlCurrency.Gems += Rewards[key];
					break;
				case "weapon_":
					break;
				case "car_":
					break;
				default:
					break;
				}
			}
		}

		public void Add(string name, int count)
		{
			// Dictionary.Add throws on a repeated name, so each reward name can be added once.
			Rewards.Add(name, count);
		}
	}

}
