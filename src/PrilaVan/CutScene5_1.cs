/*
 * Sets up a cutscene. It teleports the player, arms the character returned by m_Zed and the
 * player, and clears wrecked vehicles. Outside callers use the public methods to switch both to
 * rifles or to zero the police stars.
 */
using System.Collections;
using Tutorial;
using UnityEngine;

namespace PrilaVan
{
    public class CutScene5_1 : MonoBehaviour
    {
        [SerializeField] private Transform PlayerPosition;
        [SerializeField] private IObjectForWaypoint m_Zed;
        [SerializeField] private SpawnerForWaypoint cutCar;

        private IEnumerator GiveWeaponZed()
        {
            // The character is fetched one frame after Start rather than during it.
            yield return null;
            var zed = m_Zed.Get().GetComponent<CharacterInfo>();
            zed.Inventory.Weapons.AddWeapon(WeaponsKinds.M_2004);
            zed.Inventory.Weapons.SetLimitedAmmo(WeaponsKinds.M_2004, false);
            // Both weapons are given with unlimited ammo, and the character starts out holding
            // fists.
            zed.Inventory.Weapons.AddWeaponAmmo(WeaponsKinds.M_2004, 1, true);

            zed.Inventory.Weapons.AddWeapon(WeaponsKinds.Fists);
            zed.Inventory.Weapons.SetLimitedAmmo(WeaponsKinds.Fists, false);
            zed.Inventory.Weapons.AddWeaponAmmo(WeaponsKinds.Fists, 1, true);

            zed.Inventory.Weapons.SetCurrentWeapon(WeaponsSubTypes.FISTS);

        }
        private void Start()
        {
            CharacterHelper.Teleport(PlayerPosition);
            StartCoroutine(GiveWeaponZed());
            PlayerController.I.ControlWeapon.AddWeapon(WeaponsKinds.M_2004);
            // The player receives the M_2004 with zero ammo added and stays on fists until
            // PrepareGun switches to the rifle subtype.
            PlayerController.I.ControlWeapon.AddWeaponAmmo(WeaponsKinds.M_2004, 0);
            PlayerController.I.ControlWeapon.SetCurrentWeapon(WeaponsSubTypes.FISTS);
            WreckedVehiclesController.I.Clear();
        }

        public void PrepareGun()
        {
            // The m_Zed character only has a rifle once GiveWeaponZed has run, one frame after
            // Start.
            PlayerController.I.ControlWeapon.SetCurrentWeapon(WeaponsSubTypes.RIFLE);

            var zed = m_Zed.Get().GetComponent<CharacterInfo>();
            zed.Inventory.Weapons.SetCurrentWeapon(WeaponsSubTypes.RIFLE);
        }

        private void Update()
        {
       
        }

        public void DestroyCar()
        {

        }
        public void DisableCops()
        {
            ControllerMiscPolice.I.Stars = 0;
        }
    }
}
