/*
 * Moves the player target to Target and plays a fixed mission dialog, each through a public method
 * called from outside.
 */
using PrilaVan;
using UnityEngine;

namespace PrilaVan
{
    public class CutSceneStoargeTeleporter : MonoBehaviour
    {
        [SerializeField] private Transform Target;

        public void Teleport()
        {
            var p = PlayerController.I.PlayerTarget;
            // The player object is deactivated for the position change and reactivated right
            // after.
            p.gameObject.SetActive(false);
            p.transform.position = Target.position;
            p.gameObject.SetActive(true);
        }

        public void GetOnRoof()
        {
            MissionsDialogs.PlayDialog(2, 18, null);
        }
    }
}
