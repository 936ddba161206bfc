/*
 * Static helpers for tutorial and mission scripts that act on the player: equipping a weapon,
 * teleporting the player or whatever object the player currently controls, checking ammo of the
 * chosen weapon in a family, and arming another character. Teleport and FullTeleport both end in
 * TargetTeleport, which snaps the destination to ground height. FullTeleport first chooses, by
 * vehicle mode, between moving the controlled object and resetting and moving the character.
 */
using UnityEngine;

namespace Tutorial
{
	public class CharacterHelper
	{
		public static void TakeInHandsPlayerWeapon(WeaponsKinds weapon)
		{
			PlayerController.I.PlayerTarget.Inventory.Weapons.SetCurrentWeapon(weapon);
		}

		/// <summary>
		/// хак. фулл объект начинает настраиваться об извилистый пол после телепорта
		/// так что кадров 20 будем наново настраивать фулл-объект
		/// </summary>
	    private static void KostilSuka()
	    {
	        // Resets motorcycle-removal state, restarts vehicle detection and clears any fall
	        // state.
	        Player.Info.GetCarControl.SetDefaultForRemoveMoto();
            Player.Info.GetCarControl.BeginDetectVehicle();
                if (Player.Info.MoveControl.IsFallState) Player.Info.MoveControl.SetFallState(CharacterFallState.None);
	    }

        /// <summary>
        /// Телепортирует по целому (Fullteleport)
        /// </summary>
        public static void FullTeleport(Transform target)
        {
            var mode = Player.Info.GetCarControl.Mode;
            // Three cases: seated on a motorcycle while controlling another object forces a
            // dismount and teleports the character; mid stand-up always teleports the character;
            // otherwise the controlled object is moved if it differs from the character, else the
            // character is reset and teleported.
            if (mode == GetVehicleMode.SeatProcess || mode == GetVehicleMode.StandUpProcess || mode == GetVehicleMode.Seat)
            {
                if (mode == GetVehicleMode.Seat)
                {
                    if (Player.Info.TF != Player.CurrentObjectPlayerControl)
                    {
                        var veh = Player.Info.GetCarControl.GetCurrentVehicle();
                        if (veh != null && veh.VehicleType == CategoryVehicle.MOTORCYCLE)
                        {
                            Player.Info.GetCarControl.GetOutOfVehicle(MotoVisualRemove.Force, true);
                            CharacterHelper.KostilSuka();
                            CharacterHelper.Teleport(target);
                            return;
                        }
                    }
                }
                else if (mode == GetVehicleMode.StandUpProcess)
                {
                    CharacterHelper.KostilSuka();
                    CharacterHelper.Teleport(target);
                    return;
                }

                // When the controlled object differs from the character, only that object is
                // moved, without the deactivation, camera copy or weapon change that Teleport
                // applies.
                if (Player.Info.TF != Player.CurrentObjectPlayerControl) CharacterHelper.TargetTeleport(Player.CurrentObjectPlayerControl, target);
                else
                {
                    CharacterHelper.KostilSuka();
                    CharacterHelper.Teleport(target);
                }
            }
            else
            {
                if (Player.Info.TF != Player.CurrentObjectPlayerControl) CharacterHelper.TargetTeleport(Player.CurrentObjectPlayerControl, target);
                else
                {
                    CharacterHelper.KostilSuka();
                    CharacterHelper.Teleport(target);
                }
            }
        }
		
		/// <summary>
		/// Телепортирует игрока
		/// </summary>
		public static void Teleport(Transform target)
		{
			if (target == null) 
			{
				return;
			}
			
			// The player object is inactive while position, camera and weapon change, then
			// re-enabled; velocity is zeroed so earlier momentum is not carried over.
			PlayerController.I.PlayerTarget.gameObject.SetActive(false);
			TargetTeleport(PlayerController.I.PlayerTarget.transform, target);
            FreeLookCam.I.LookAtCopyFromTarget(target);
            TakeInHandsPlayerWeapon(WeaponsKinds.Fists);
            PlayerController.I.PlayerTarget.RB.velocity = Vector3.zero;
			PlayerController.I.PlayerTarget.gameObject.SetActive(true);
		}

		public static void TargetTeleport(Transform target, Transform targetPosition)
		{
			if (target == null || targetPosition == null)
				return;

			Vector3 pos = targetPosition.position;
			// Only y is replaced, by the height ControllerTerrain reports for pos; pos is passed
			// by ref, so the call may also change x and z.
			pos.y = ControllerTerrain.GetHeightByRaycast(ref pos);



			target.position = pos;
			target.rotation = targetPosition.rotation;
		}

        public static bool CheckFullAmmo(WeaponsSubTypes _wst)
        {
            var control = PlayerController.I.ControlWeapon;
            // Looks up the currently chosen weapon of that family; with none chosen the result is
            // false.
            var gun = control.GetCurrentChooseWeaponInFamily(_wst);
            if (control != null && gun != null)
            {
                return control.IsFullAmmo((WeaponsKinds)gun.TYPE);
            }
            return false;
        }
        
        public static bool CheckAmmoMoreThan(WeaponsSubTypes _wst, int ammo)
        {
            // Negative thresholds are clamped to 0, turning the check into FullAmmo >= 0.
            if (ammo < 0) ammo = 0;
            
            var control = PlayerController.I.ControlWeapon;
            var gun = control.GetCurrentChooseWeaponInFamily(_wst);
            if (control != null && gun != null)
            {
                // Inclusive comparison: with threshold 120, as in Mission2_1's rifle check,
                // exactly 120 rounds returns true.
                return gun.Ammo.FullAmmo >= ammo;
            }
            return false;
        }
        
        

        static public void GiveCharacterWeapon(GameObject man, WeaponsKinds gun, int damage = 0)
        {
            // Searches inactive children too; with no CharacterInventory found, nothing happens.
            var inv = man.GetComponentInChildren<CharacterInventory>(true);
            if (inv != null)
            {
                inv.Weapons.AddWeapon(gun);
                inv.Weapons.SetLimitedAmmo(gun, false);
                inv.Weapons.AddWeaponAmmo(gun, 0, true);
                // A damage of 0 or below keeps the weapon's own damage.
                if (damage > 0)
                    inv.Weapons.GetWeapon(gun).Info.Damage = damage;
                inv.Weapons.SetCurrentWeapon(gun);
            }
        }
    } 

}
