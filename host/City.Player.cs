// The player's character with its controls, the cameras, the on-foot
// controls on screen, the fade screen and the death and respawn controller.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

public static partial class Scenes
{
    static partial void CityPlayer()
    {
        // The player's body matches the NPCs' capsule, 1.8 high and centred at 0.9, and adds a
        // left upper leg limb.
        var player = new GameObject("Player");
        player.tag = "Player";
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody>();
        var capsule = player.AddComponent<CapsuleCollider>();
        capsule.height = 1.8f;
        capsule.center = new Vector3(0f, 0.9f, 0f);
        player.AddComponent<NavMeshAgent>();
        player.AddComponent<AudioSource>();
        var hips = Child("Hips", player);
        hips.AddComponent<CapsuleCollider>();
        hips.AddComponent<CharacterLimb>().Limb = TypeCharacterLimb.Body;
        var neck = Child("Neck", hips);
        var head = Child("Head", neck);
        head.AddComponent<BoxCollider>();
        head.AddComponent<CharacterLimb>().Limb = TypeCharacterLimb.Head;
        var leg = Child("LeftUpLeg", hips);
        leg.AddComponent<CapsuleCollider>();
        leg.AddComponent<CharacterLimb>().Limb = TypeCharacterLimb.Leg;
        Child("LeftHand", neck);
        Child("RightHand", neck);
        var info = player.AddComponent<CharacterInfo>();
        player.AddComponent<Healther>();
        player.AddComponent<ThirdPersonCharacter>();
        player.AddComponent<ImprovedAICharacterControl>();
        player.AddComponent<Character>();
        player.AddComponent<IKController>();
        player.AddComponent<AnimatorWrapper>();
        player.AddComponent<CharacterCombat>();
        player.AddComponent<CharacterInventory>();
        player.AddComponent<Weapon>();
        player.AddComponent<CharacterEffectReceiver>();
        var blood = new GameObject("HitBlood");
        blood.SetActive(false);
        // The hit blood object is kept inactive, registered as "Effects/HitBlood", and given to
        // the visual effects as their prefab.
        Resources.Register("Effects/HitBlood", blood);
        player.AddComponent<CharacterVisualEffects>().Prefab_HitBlood = blood;
        player.AddComponent<PlayerSoundControl>();
        player.AddComponent<VisualGetInCar>();
        // The controller's target is the player's own CharacterInfo.
        player.AddComponent<PlayerController>().PlayerTarget = info;
        player.AddComponent<TargetCrosshair>();
        // FakeAimPoint is a new root object, not a child of the player.
        player.AddComponent<PlayerCrosshair>().FakeAimPoint = new GameObject("FakeAimPoint").transform;

        // The on-foot controls, on the game's canvas.
        GameObject ui = GameObject.Find("Canvas") ?? new GameObject("GameUI");
        var panelGo = Child("UIGamePanel", ui);
        var joystick = Child("MoveJoystick", panelGo).AddComponent<MobileJoystick>();
        Set(joystick, "Handle", Child("JoystickHandle", joystick.gameObject).AddComponent<RectTransform>());
        var padGo = Child("TouchPad", panelGo);
        padGo.AddComponent<RectTransform>();
        var pad = padGo.AddComponent<TouchPad>();
        // Touch areas in order: on foot at index 0, in a vehicle at index 1.
        Set(pad, "Areas", new[] { Child("TouchAreaFoot", panelGo).AddComponent<RectTransform>(), Child("TouchAreaVehicle", panelGo).AddComponent<RectTransform>() });
        var attackGo = Child("AttackButtons", panelGo);
        var attack = attackGo.AddComponent<ButtonAttack>();
        // The attack button gets id 0 and the sniper attack id 1.
        Set(attack, "Button", Buttons(attackGo, "AttackButton", "AttackButtonSniper"));
        var panel = panelGo.AddComponent<UIGamePanel>();
        panel.AttackButton = attack;
        panel.MoveJoystick = joystick;
        // Ids follow the order given: 0 aim, 1 jump, 2 crouch, 3 reload.
        panel.ButtonsCharControl = Buttons(Child("ButtonsCharControl", panelGo), "AimButton", "JumpButton", "CrouchButton", "WeaponReloadButton");
        // The vehicle button gets id 0 and the mini map id 1. The map setup later finds
        // "MiniMapButton" by name.
        var common = Buttons(Child("ButtonsCommon", panelGo), "VehicleButton", "MiniMapButton");
        Set(panel, "ButtonsCommon", common);
        // Found by name, so this gets the VehicleButton made just above only while it is active
        // and its name is unique.
        panel.CEB = GameObject.Find("VehicleButton").AddComponent<CarEnterButton>();
        var crosshair = Child("TargetCrosshair", ui);
        Set(player.GetComponent<TargetCrosshair>(), "crosshair", crosshair.AddComponent<RectTransform>());
        var damagePanel = Child("DamagePanel", ui);
        damagePanel.SetActive(false);
        var black = Child("BlackScreen", ui);
        var fader = black.AddComponent<CanvasGroup>();
        fader.alpha = 0f;
        // An alpha of 0 makes the black screen start fully transparent.
        Set(black.AddComponent<BlackScreen>(), "Fader", fader);

        var respawnPlace = new GameObject("PlayerRespawnPlace");
        respawnPlace.transform.position = new Vector3(10f, 0f, 10f);
        var life = new GameObject("WalkLifeController").AddComponent<WalkLifeController>();
        life.VisualDamagePanel = damagePanel;
        // The player respawns at (10, 0, 10), and damage shows on the damage panel that was hidden
        // above.
        life.PlayerRespawnPlace = respawnPlace.transform;

        // The main camera's rig: yaw on the rig, tilt on the pivot, the camera behind it.
        var rig = new GameObject("CameraRig");
        // The hierarchy is CameraRig > Pivot > MainCamera, with the camera 6 units behind the
        // pivot on its local Z.
        var camera = Child("MainCamera", Child("Pivot", rig));
        camera.tag = "MainCamera";
        camera.transform.localPosition = new Vector3(0f, 0f, -6f);
        camera.AddComponent<Camera>();
        var freeLook = rig.AddComponent<FreeLookCam>();
        // Free look reads the touch pad, turns with a smoothing of 10, and uses the wall clip
        // guard added to the same rig.
        Set(freeLook, "TPad", pad);
        Set(freeLook, "m_TurnSmoothing", 10f);
        Set(freeLook, "protect", rig.AddComponent<ProtectCameraFromWallClip>());
        rig.AddComponent<CamerasManager>();
        rig.AddComponent<CameraSwitcher>().MainCamera = freeLook;

        var miniMap = new GameObject("MiniMapCamera");
        // The mini map camera starts 50 up, above the origin.
        miniMap.transform.position = new Vector3(0f, 50f, 0f);
        miniMap.AddComponent<Camera>();
        miniMap.AddComponent<MiniMapCameraFollow>();
    }

    // A set of press buttons, one image each, with ids from 0 in the order given.
    static UIPointerDownUpElements Buttons(GameObject parent, params string[] names)
    {
        // Element ids run from 0 in the order of the names: ("Cancel", "Accept") gives Cancel 0
        // and Accept 1. Each name becomes a child with an Image, while the set itself goes on the
        // parent, so two calls on one parent add two sets.
        var elements = new UIPointerDownUpElements.Element[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            elements[i] = new UIPointerDownUpElements.Element { ID = i, Visual = Child(names[i], parent).AddComponent<Image>() };
        }
        var buttons = parent.AddComponent<UIPointerDownUpElements>();
        Set(buttons, "Elements", elements);
        return buttons;
    }
}
