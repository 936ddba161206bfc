/*
 * Cut-scene hooks. While this is enabled, crane environment 2 is switched off. On disable it is
 * switched back on, the player is moved to playerPos and the car spawner runs. The other methods
 * are called from outside to report mission 3, play a dialog and hide a car.
 */
using System.Collections;
using UnityEngine;

namespace PrilaVan
{
    public class HiJackCutScene : MonoBehaviour
    {

        [SerializeField] Transform playerPos;

        [SerializeField] SpawnerForWaypoint car;

        public void GlobalMissionComplete()
        {
            MiniKostilMissionController.I.COMPLETE_MISSION(3);
        }

        public void DestroyCar(GameObject go)
        {
            StartCoroutine(HideCar(go));
        }

        IEnumerator HideCar(GameObject go)
        {
            // The coroutine stops if this object is deactivated during the 2-second wait, and the
            // car then stays visible.
            yield return new WaitForSeconds(2f);
            go.SetActive(false);
        }

        public void GiveMeDialog()
        {
            MissionsDialogs.PlayDialog(2, 6);
        }

        void OnEnable()
        {
            CranesEnvironment.I.Activation(2, false);
        }


        void OnDisable()
        {
            CranesEnvironment.I.Activation(2, true);
            if (playerPos != null)
            {
                Player.Info.TF.position = playerPos.position;
            }

            if (car != null)
            {
                car.Spawn();
            }
        }
    }
}
