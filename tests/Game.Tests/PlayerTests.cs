/*
 * Checks the player character in the city: its setup and links to the controllers, movement and
 * camera from the joystick and touch pad, fall animations, crouch handlers after a reload, damage
 * through armour, death and respawn, and saving the currencies. Input goes through Program.Command
 * clicks and drags and time through Engine steps. Calling City.Start(false) after Engine.Quit
 * shows what was saved.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void PlayerIsSetUpInTheCity()
    {
        City.Start();
        CharacterInfo info = Player.Info;
        Assert.Same(GameObject.Find("Player"), info.GO);
        Assert.Same(info.TF, Player.CurrentObjectPlayerControl);
        // The player's Healther is the same object that the health controller follows.
        Assert.Same(info.LifeControl, PlayerController.I.ControlHealth.Healther);
        Assert.Equal(100, info.LifeControl.HP);
        Assert.NotNull(info.Inventory.Weapons);
        Assert.Equal(0.6f, GameObject.Find("Head").GetComponent<CharacterLimb>().PercentDamage, 3);
        Assert.Equal(StaticData.PD.Money, PlayerController.I.ControlCurrency.Money);

        // The marker is created under the head bone at the given local offset.
        info.Anim.SetObjectOnBone("HeadMarker", HumanBodyBones.Head, new Vector3(0f, 0.2f, 0f));
        Assert.Equal(new Vector3(0f, 0.2f, 0f), GameObject.Find("HeadMarker").transform.localPosition);
    }

    [Fact]
    public void JoystickDragRunsThePlayerAndTheCameraFollows()
    {
        City.Start();
        Vector3 start = Player.Info.TF.position;
        Program.Command("drag MoveJoystick 0 100 1");
        Vector3 moved = Player.Info.TF.position - start;
        // The drag moves the player more than 2 units along +z, and the camera rig stays on the
        // player's position.
        Assert.True(moved.z > 2f);
        Assert.Equal(Player.Info.TF.position, FreeLookCam.I.transform.position);
        Program.Command("click CrouchButton");
        // Crouching lowers the collider height to 0.9.
        Assert.Equal(0.9f, Player.Info.CLD.height);
    }

    [Fact]
    public void AFallenPlayerIsBroughtBackToTheFallAnimation()
    {
        City.Start();
        int fallBack = Animator.StringToHash("FallBack");
        Player.Info.MoveControl.SetFallState(CharacterFallState.FallBack);
        Engine.Run(0.1f);
        Assert.Equal(fallBack, Player.Info.Anim.GetCurrentAnimatorStateInfo(0).shortNameHash);

        Player.Info.Anim.CrossFadeInFixedTime(Animator.StringToHash("Idle"), 0.1f, 0);
        Engine.Step();
        // A crossfade to Idle is undone within one frame while the fall state holds.
        Assert.Equal(fallBack, Player.Info.Anim.GetCurrentAnimatorStateInfo(0).shortNameHash);
    }

    [Fact]
    public void AfterAReloadOrASecondInitTheCrouchButtonCrouchesTheNewPlayerOnce()
    {
        City.Start();
        int handlers = UserInterfaceCallback.ClickCrouch.GetInvocationList().Length;
        Program.Command("click ReloadButton");
        Engine.Run(1.2f);
        // The reload must not add another crouch handler, so the invocation count stays the same.
        Assert.Equal(handlers, UserInterfaceCallback.ClickCrouch.GetInvocationList().Length);

        PlayerController.I.MoveControl.Init(Player.Info);
        Program.Command("click CrouchButton");
        // After a second Init, one click still leaves the crouched height of 0.9.
        Assert.Equal(0.9f, Player.Info.CLD.height);
    }
}

public class PlayerLifeTests
{
    [Fact]
    public void DragOnTheTouchPadTurnsTheCameraAndTheMiniMapFollows()
    {
        City.Start();
        Program.Command("drag TouchPad 100 0 1");
        Assert.InRange(FreeLookCam.I.transform.eulerAngles.y, 20f, 90f);
        Player.Info.TF.position = new Vector3(5f, 0f, -3f);
        Engine.Step();
        Transform miniMap = GameObject.Find("MiniMapCamera").transform;
        // The minimap camera follows the player at height 50.
        Assert.Equal(new Vector3(5f, 50f, -3f), miniMap.position);

        // Over a crane the camera looks at the target, however the pivot was tilted before.
        FreeLookCam.I.transform.GetChild(0).localRotation = Quaternion.Euler(40f, 0f, 0f);
        var crane = new GameObject("Crane").transform;
        crane.position = new Vector3(0f, 12f, 0f);
        var box = new GameObject("Box").transform;
        box.position = new Vector3(3f, 0f, 4f);
        FreeLookCam.I.PositionCameraToCrane(crane, box);
        Transform cam = FreeLookCam.I.camTrans;
        // A dot product above 0.999 means the camera faces the box within a few degrees, despite
        // the 40-degree tilt set on the pivot.
        Assert.True(Vector3.Dot(cam.forward, (box.position - cam.position).normalized) > 0.999f);
    }

    [Fact]
    public void DamageTakesArmourFirstAndIsSaved()
    {
        City.Start();
        PlayerController.I.ControlHealth.CurrentArmor = 50;
        Player.Info.LifeControl.SetDamage(80, false, null);
        Assert.Equal(0, StaticData.PD.CurrentArmor);
        // The 50 armour absorbs the first 50 of the 80 damage, and the other 30 take health from
        // 100 to 70. Both values are written to the saved data.
        Assert.Equal(70, StaticData.PD.CurrentHealth);
        Assert.True(GameObject.Find("DamagePanel") != null);
        Engine.Run(0.3f);
        // The damage panel is gone 0.3 seconds later.
        Assert.Null(GameObject.Find("DamagePanel"));

        // A health component set in place of the first is followed as the first was.
        var other = new GameObject("OtherHealth").AddComponent<Healther>();
        PlayerController.I.ControlHealth.SetPlayerHealth(other);
        other.SetDamage(40, false, null);
        // The new component's 40 damage shows in the saved health as 60.
        Assert.Equal(60, StaticData.PD.CurrentHealth);
    }

    [Fact]
    public void DeathRestartsAtTheRespawnPlaceForMoney()
    {
        City.Start();
        PlayerController.I.ControlCurrency.Money = 500;
        WalkLifeController.I.IClickedRestart = true;
        Player.Info.LifeControl.SetDamage(150, true, null);
        Assert.False(Player.Info.LifeControl.isLived);
        Engine.Run(5f);
        Assert.True(Player.Info.LifeControl.isLived);
        Assert.Equal(100, Player.Info.LifeControl.HP);
        Assert.Equal(new Vector3(10f, 0f, 10f), Player.Info.TF.position);
        // The restart charges 200 of the 500 and respawns the player at (10, 0, 10) with full HP,
        // and the restart flag is cleared.
        Assert.Equal(300, StaticData.PD.Money);
        Assert.False(WalkLifeController.I.IClickedRestart);

        // A destroyed life controller no longer answers hits and deaths.
        Object.Destroy(WalkLifeController.I.gameObject);
        Engine.Step();
        Player.Info.LifeControl.SetDamage(10, true, null);
        Assert.Null(GameObject.Find("DamagePanel"));
    }

    [Fact]
    public void MoneyAndGemsAreClampedSavedAndAnnounced()
    {
        City.Start();
        int announced = -1;
        PlayerController.I.ControlCurrency.ChangeMoney += m => announced = m;
        PlayerController.I.ControlCurrency.Money = -20;
        // Negative money is clamped to 0, and the change event reports the clamped value.
        Assert.Equal(0, announced);
        PlayerController.I.ControlCurrency.Gems = 7;
        Engine.Quit();
        City.Start(false);
        // The gems set before Engine.Quit are back after the restart.
        Assert.Equal(7, PlayerController.I.ControlCurrency.Gems);
    }
}
