/*
 * Cut-scene helper. On Start it turns the sniper scope off and moves the player character to
 * Target. EndTeleport moves the character to Target2, and Complete reports mission 4 to
 * MiniKostilMissionController. Both teleports deactivate the character while its position is set.
 */
using UnityEngine;
using Weapons;

namespace PrilaVan
{
    public class Mission3CoolCutScene : MonoBehaviour
    {
        [SerializeField] private Transform Target;
        [SerializeField] private Transform Target2;

        public void Teleport()
        {
            CharacterInfo character = PlayerController.I.PlayerTarget;
            character.gameObject.SetActive(false);
            character.transform.position = Target.position;
            character.gameObject.SetActive(true);
        }

        public void EndTeleport()
        {
            CharacterInfo character = PlayerController.I.PlayerTarget;
            character.gameObject.SetActive(false);
            character.transform.position = Target2.position;
            character.gameObject.SetActive(true);
        }

        void Start()
        {
            SniperRifleControl.I.State = SniperControlState.Off;
            Teleport();
        }

        public void Complete()
        {
            MiniKostilMissionController.I.COMPLETE_MISSION(4);
        }
    }
}
