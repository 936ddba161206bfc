/*
 * Makes a chase waypoint whose target is the player's PlayerTarget transform.
 */
using UnityEngine;

namespace PrilaVan
{
    public class ChasePlayer : ChaseTarget
    {
        void Start()
        {
            SetCostilTarget(PlayerController.I.PlayerTarget.transform);
        }
    }
}
