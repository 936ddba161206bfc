/*
 * Drives a cut scene in which Z shoots Tommy. Start teleports the player and raises
 * CutSceneKillTommy, and the public methods perform the scene's beats. AimToTommy arms Z and the
 * player, makes Tommy scared and sets up aiming; ShowBlackScreen and HideBlackScreen fade out and
 * in, the latter dropping the aiming. KillTommy plays the shots and Tommy's fall, and GoAway
 * activates Rasxodimc9.
 */
using UnityEngine;

public class SceneForMission2_5 : MonoBehaviour
{
    public static event System.Action CutSceneKillTommy;

    [SerializeField] private Transform PlayerPosition;
    [SerializeField] private CharacterInfo Z;
    [SerializeField] private CharacterInfo Tommy;

    [SerializeField] RuntimeAnimatorController csAnim;
    [SerializeField] GameObject BloodTommy;

    [SerializeField] GameObject Rasxodimc9;

    [SerializeField] private AudioClip shotAudio;

    void Start()
	{
        Tutorial.CharacterHelper.Teleport(PlayerPosition);
        if (CutSceneKillTommy != null) CutSceneKillTommy();
    }

    public void AimToTommy()
    {
        // The Animator is disabled while its controller is swapped to csAnim and re-enabled before
        // the Scared parameter is set on the new controller.
        Tommy.Anim.enabled = false;
        Tommy.Anim.runtimeAnimatorController = this.csAnim;
        Tommy.Anim.enabled = true;
        Tommy.Anim.SetBool("Scared", true);

        Z.Inventory.Weapons.AddWeapon(WeaponsKinds.G_17);
        Z.Inventory.Weapons.SetLimitedAmmo(WeaponsKinds.G_17, false);
        // Z gets a G_17 with the limited-ammo flag off and one unit of ammo added; selecting
        // PISTOL makes it the current weapon.
        Z.Inventory.Weapons.AddWeaponAmmo(WeaponsKinds.G_17, 1, true);
        Z.Inventory.Weapons.SetCurrentWeapon(WeaponsSubTypes.PISTOL);

        Z.CombatControl.Target = Tommy.TF;
        Z.IK.enabled = true;

        // The player's right-hand IK aims at Tommy's head bone.
        Transform tommyHead = Tommy.Anim.GetBoneTransform(HumanBodyBones.Head);

        PlayerController.I.ControlWeapon.AddWeapon(WeaponsKinds.G_17);
        // The player's G_17 has unlimited ammo only for the scene; KillTommy switches it back off.
        PlayerController.I.ControlWeapon.SetUnlimitedAmmo(WeaponsKinds.G_17, true);
        PlayerController.I.ControlWeapon.AddWeaponAmmo(WeaponsKinds.G_17, 0);
        PlayerController.I.ControlWeapon.SetCurrentWeapon(WeaponsSubTypes.PISTOL);

        PlayerController.I.PlayerTarget.IK.Local.rightHand.SetPosition(tommyHead, -1f, 1f);
        PlayerController.I.PlayerTarget.IK.Local.rightHand.Active = true;

        Dialog1();
    }

    public void Dialog1()
    {
        MissionsDialogs.PlayDialog(1, 6, null);
    }

    public void ShowBlackScreen()
    {
        BlackScreen.Instance.Show(.5f);
    }

    public void HideBlackScreen()
    {
        Z.CombatControl.Target = null;
        Z.IK.enabled = false;
        PlayerController.I.PlayerTarget.IK.Local.rightHand.Active = false;
        BlackScreen.Instance.Hide(1.5f);
    }

    public void Dialog2()
    {
        MissionsDialogs.PlayDialog(1, 7, null);
    }

    public void KillTommy()
    {
        // Three shot sounds at Z's position: now, after 0.2 s and after 0.4 s, the second timer
        // being started inside the first callback.
        AudioController.PlaySoundAtPosition(shotAudio, Z.TF.position, 0, 1, -1);
        TimerController.StaticAddTimer(0.2f, delegate
        {
            AudioController.PlaySoundAtPosition(shotAudio, Z.TF.position, 0, 1, -1);
            TimerController.StaticAddTimer(0.2f, delegate 
            {
                AudioController.PlaySoundAtPosition(shotAudio, Z.TF.position, 0, 1, -1);
            });
        });
        // Layer -1 lets the Animator pick the first state named FallBack; playback starts 4
        // seconds into that state.
        Tommy.Anim.PlayInFixedTime("FallBack", -1, 4);
        PlayerController.I.ControlWeapon.SetUnlimitedAmmo(WeaponsKinds.G_17, false);
        BloodTommy.SetActive(true);
    }

    public void Dialog3()
    {
        MissionsDialogs.PlayDialog(1, 8, null);
    }

    public void GoAway()
    {
        Rasxodimc9.SetActive(true);
    }
}
