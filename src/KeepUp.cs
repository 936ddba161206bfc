using UnityEngine;

/// <summary>
/// Keeps this car near CarPlayer: boosts when far, caps speed to the player's when near, and brakes
/// while ahead on the waypoint path until the player catches up.
/// </summary>
public class KeepUp : MonoBehaviour
{
	private CarInfo car;

	[HideInInspector]
	public CarInfo CarPlayer;

	private Transform playerTransform;

	private float speedLevel;

	public float distanceCutoff = 20f;
	public float DistExplode = 200f;

	public bool Wait;

	public bool notStarted;

	void Awake ()
	{
		car = GetComponent<CarInfo>();
		playerTransform = Player.CurrentObjectPlayerControl;
	}


	void Update ()
	{
		if (CarPlayer.AI.GetCurrentWPPointNum() < car.AI.GetCurrentWPPointNum())
			Wait = true;

		if (Wait == false) // If the cop car is chasing the player...
		{ 
			// 81 is the sentinel default below, so it is never saved as the car's own cap.
			if (car.AI.maximumSpeed != 81f)
				speedLevel = car.AI.maximumSpeed;

			// The cutoff grows with this car's own speed squared, so a faster car counts as far
			// sooner; at 20 m and 10 m/s the threshold is 400 + 100 = 500.
			if (Vector3.SqrMagnitude(playerTransform.position - transform.position) > distanceCutoff * distanceCutoff + car.RB.velocity.sqrMagnitude) // If the cop car is 20 meters away from the taxi car, or...
			{ 
				if (car.AI.maximumSpeed > 80f) { 
					car.AI.limitSpeed = false; // Cut the cop car's speed limit... so it can go faster, letting the cop car accelerate close to the taxi's position.								
					car.AI.isSpeedLimited = false;
				}

				else
				{
					car.AI.limitSpeed = true;
					car.AI.isSpeedLimited = true;
					car.AI.maximumSpeed = 80f;
					car.AI.speedLimit = 80f;
				}

				if (Vector3.SqrMagnitude(playerTransform.position - transform.position) > DistExplode * DistExplode)
					GetComponent<CarLife>().SetDamage (200);

			}
			else
			{
				// We have to sample the player's speed right here.  The value is used below.
				float minSpeedLevel = 81f;

				//Now let's sample the speed!
				if (CarPlayer.AI != null)
				{
					minSpeedLevel = CarPlayer.AI.maximumSpeed;
				}

				
				car.AI.limitSpeed = true;
				car.AI.isSpeedLimited = true;

				if (Vector3.SqrMagnitude(playerTransform.position - transform.position) < distanceCutoff * distanceCutoff)
				{// If the cop car is close 20m range of the taxi...
					minSpeedLevel = 80f;
					if (car.AI.carSpeed > (CarPlayer.AI.carSpeed + 1f))
						car.AI.EmergencyBrake (0.3f);
				}
				else
				{
					car.AI.UnBrake ();
				}

				car.AI.maximumSpeed = Mathf.Min (minSpeedLevel, speedLevel);
				car.AI.speedLimit = Mathf.Min (minSpeedLevel, speedLevel);
			}
			if (car.AI.carSpeed < 1f)
				car.AI.UnBrake();
		}
		else 

		if (CarPlayer.AI.GetCurrentWPPointNum() < car.AI.GetCurrentWPPointNum() || (car.AI.GetCurrentWPPointNum() >= car.AI.GetPathLength() - 1 && CarPlayer.AI.GetCurrentWPPointNum() + 1 > 5) ) 
		{
		// A car that has not started yet brakes fully; otherwise 0.8.
		car.AI.EmergencyBrake (notStarted ? 1f : 0.8f);
		car.AI.doNotReset = true;
		}
		else
		{
			
			car.AI.UnBrake ();
			Wait = false;
			notStarted = false;
			car.AI.doNotReset = false;
		}
	}


}
