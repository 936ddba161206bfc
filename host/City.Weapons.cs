// The city's weapons: the combat managers, the weapon and projectile prefabs, the weapons'
// animations, the choose-weapon buttons, the sniper scope and a target to
// shoot at.
using UnityEngine;
using UnityEngine.UI;
using Weapons;

public static partial class Scenes
{
    static partial void CityWeapons()
    {
        // The managers run in LateUpdate by priority: projectiles and their hits, then the effects.
        var managers = new GameObject("CombatManagers");
        managers.AddComponent<ManagerControlOrder>();
        var bindGo = Child("ManagerBindHitsAndProjectiles", managers);
        var bind = bindGo.AddComponent<ManagerBindHitsAndProjectiles>();
        Set(bind, "Info", new PriorityInfo { Priority = 0, Use = true });
        Set(bind, "hits", bindGo.AddComponent<ManagerHits>());
        Set(bind, "projectiles", bindGo.AddComponent<ManagerProjectile>());
        managers.AddComponent<ManagerEffects>();
        managers.AddComponent<ManagerVisualEffects>();

        // One prefab per fire arm, under "Weapons/<Name>", and the animations each puts over the
        // character's own.
        var animations = new System.Collections.Generic.List<CharacterWeaponData.WeaponAnimations>();
        foreach (WeaponData category in WeaponDataInit.Get())
        {
            foreach (WeaponInfo info in category.Items)
            {
                animations.Add(new CharacterWeaponData.WeaponAnimations { Kind = (WeaponsKinds)info.ID, Anims = new AnimationClip[0] });
                if (!info.Melee)
                {
                    Resources.Register("Weapons/" + info.Name, WeaponPrefab(info.Name));
                }
            }
        }
        Set(managers.AddComponent<CharacterWeaponData>(), "weapons", animations.ToArray());
        Resources.Register("Projectiles/Rocket", new GameObject("Rocket").AddComponent<Rocket>().gameObject);

        GameObject canvas = GameObject.Find("Canvas") ?? new GameObject("Canvas");
        GameObject player = GameObject.Find("Player");

        // The weapon buttons of the game screen, one per kind of weapon.
        var chooseGo = Child("ChooseWeapon", canvas);
        var subtypes = new[] { WeaponsSubTypes.FISTS, WeaponsSubTypes.PISTOL, WeaponsSubTypes.SUBMACHINE, WeaponsSubTypes.SHOTGUN, WeaponsSubTypes.RIFLE, WeaponsSubTypes.SNIPER };
        var buttons = new UIButtonChooseWeapon[subtypes.Length];
        for (int i = 0; i < subtypes.Length; i++)
        {
            var go = Child("ChooseWeapon" + subtypes[i], chooseGo);
            go.AddComponent<Button>();
            var image = go.AddComponent<Image>();
            buttons[i] = go.AddComponent<UIButtonChooseWeapon>();
            buttons[i].TypeButton = subtypes[i];
            buttons[i].ChooseImage = image;
            buttons[i].Images = new[] { image };
            buttons[i].Label = Child("Label", go).AddComponent<Text>();
        }
        Set(chooseGo.AddComponent<ChooseWeaponController>(), "m_Buttons", buttons);

        var crosshair = player.GetComponent<PlayerCrosshair>();
        var targetCrosshair = player.GetComponent<TargetCrosshair>();

        // The sniper scope: its camera at the player's eyes, its overlay hidden until it is on.
        var scopeCamera = Child("SniperCamera", player);
        scopeCamera.transform.localPosition = new Vector3(0f, 1.6f, 0f);
        var firstCamera = scopeCamera.AddComponent<Camera>();
        firstCamera.enabled = false;
        var sniperPanel = Child("SniperPanel", canvas);
        var sight = Child("SniperSight", Child("SniperInternal", sniperPanel));
        var sniperUI = sniperPanel.AddComponent<SniperRifleUI>();
        sniperUI.ZoomRifleSlider = Child("ZoomSlider", sniperPanel).AddComponent<Slider>();
        sniperUI.ZoomText = Child("ZoomText", sniperPanel).AddComponent<Text>();
        Set(sniperUI, "m_SniperPanelSight", sight.transform);
        Set(sniperUI, "m_SniperExternalParent", Child("SniperExternal", canvas).transform);
        sniperPanel.SetActive(false);
        var sniper = new GameObject("SniperRifle").AddComponent<SniperRifleControl>();
        sniper.MainCamera = Camera.main;
        sniper.FirstCamera = firstCamera;
        sniper.Crosshair = crosshair;
        sniper.TargetCrosshair = targetCrosshair;
        sniper.SniperRifleUI = sniperUI;
        Set(player.GetComponent<PlayerController>(), "SniperControl", sniper);

        // A target to shoot at, ten metres ahead and a little to the right of the player. Its mesh
        // registers with the target lock as a townsman's does.
        var target = new GameObject("ShootingTarget");
        target.tag = "AI";
        target.transform.position = new Vector3(2f, 0f, 10f);
        target.AddComponent<Rigidbody>();
        var capsule = target.AddComponent<CapsuleCollider>();
        capsule.center = new Vector3(0f, 1f, 0f);
        Set(target.AddComponent<CharacterInfo>(), "BindInvVSCombat", false);
        target.AddComponent<Healther>();
        target.AddComponent<CharacterEffectReceiver>();
        var body = Child("Body", target);
        body.tag = "AI";
        body.transform.localPosition = new Vector3(0f, 0.8f, 0f);
        body.AddComponent<CapsuleCollider>().height = 1.2f;
        body.AddComponent<CharacterLimb>().Limb = TypeCharacterLimb.Body;
        var head = Child("Head", target);
        head.transform.localPosition = new Vector3(0f, 1.7f, 0f);
        head.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
        head.AddComponent<CharacterLimb>().Limb = TypeCharacterLimb.Head;
        Child("AimPoint", head).transform.localPosition = Vector3.zero;
        Child("Mesh", target).AddComponent<SkinnedMeshRenderer>();
        target.AddComponent<NPC_AI_Main>();
    }

    // A fire arm: its logic on the root, its view with the muzzle and flash below it.
    static GameObject WeaponPrefab(string name)
    {
        var weapon = new GameObject(name);
        weapon.AddComponent<PropertiesWeapon>();
        var viewGo = Child("View", weapon);
        var view = viewGo.AddComponent<ViewFireArm>();
        var muzzle = Child("Muzzle", viewGo);
        muzzle.transform.localPosition = new Vector3(0f, 0f, 0.3f);
        Set(view, "targetAim", muzzle.transform);
        Set(view, "settings", new ViewGunSettings { Audio = true, Fire = true, Bullet = true, Shell = true });
        Set(view, "fire", muzzle.AddComponent<ParticleSystem>());
        Set(view, "audioSource", viewGo.AddComponent<AudioSource>());
        return weapon;
    }
}
