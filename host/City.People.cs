// The city's people: the townspeople on their lanes, their voices, the police and the wanted level.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The NPC HP bar prefab that a mission instantiates (DefendZedMission.m_NPCHPBar).</summary>
    internal static GameObject NPCHPBarPrefab;

    /// <summary>
    /// Police, shooting and sound controllers come first. Then come the lanes, the NPC and police
    /// car templates, the voice clips, and last the HP bar template.
    /// </summary>
    static partial void CityPeople()
    {
        new GameObject("ShootsController").AddComponent<ShootsController>();
        new GameObject("ControllerMiscPolice").AddComponent<ControllerMiscPolice>();
        new GameObject("EventsHandlerPolice").AddComponent<EventsHandlerPolice>();
        new GameObject("FMPoliceController").AddComponent<FMPoliceController>();
        new GameObject("FMPoliceTraffic").AddComponent<FMPoliceTraffic>();
        new GameObject("NPC_HumanSoundsData").AddComponent<NPC_HumanSoundsData>();

        // The streets around the start: four lanes, a point every 15 m.
        var walkers = new GameObject("WalkerMetaController");
        // Each lane has 9 points 15 m apart, so it spans 120 m. LaneNorth runs from (-60, 0, 30)
        // to (60, 0, 30), and LaneEast from (30, 0, -60) to (30, 0, 60).
        Lane(walkers, "LaneNorth", new Vector3(-60f, 0f, 30f), new Vector3(15f, 0f, 0f));
        Lane(walkers, "LaneSouth", new Vector3(-60f, 0f, -30f), new Vector3(15f, 0f, 0f));
        Lane(walkers, "LaneEast", new Vector3(30f, 0f, -60f), new Vector3(0f, 0f, 15f));
        Lane(walkers, "LaneWest", new Vector3(-30f, 0f, -60f), new Vector3(0f, 0f, 15f));
        // WalkerMetaController is added only after the lanes and their points exist, so anything
        // it does when added already sees them.
        walkers.AddComponent<WalkerMetaController>();

        // The townsperson and the cop come from the same builder; both are male, and only the cop
        // turns random behaviour on start off.
        Resources.Register("NPC/Townsperson", Human("Townsperson", NPC_AI_MGender.Male, true));
        Resources.Register("NPC/Cop", Human("Cop", NPC_AI_MGender.Male, false));
        // The drop path is "Drop/" plus the enum's name, so this registers under "Drop/Weapon".
        Resources.Register("Drop/" + CharacterDropType.Weapon, new GameObject("DropWeapon"));
        // The police car that FMPoliceTraffic brings in: a car of the catalogue marked as police.
        GameObject policeCar = Vehicle<CarInfo, CarDetails>("PoliceCar", CategoryVehicle.CAR, StaticDataObjects.Cars.GetData((int)CategoryVehicle.CAR).Items[0]);
        policeCar.GetComponent<CarDetails>().Police = true;
        Resources.Register("Vehicles/Cars/PoliceCar", policeCar);

        // The loops register 2 languages × 2 genders × every sound name × 3 voices × 2 variants,
        // which is 24 clips per sound name.
        foreach (string lang in new[] { "RUS", "ENG" })
        {
            foreach (string gender in new[] { "Male", "Female" })
            {
                foreach (string sound in System.Enum.GetNames(typeof(NPC_HumanSoundList)))
                {
                    for (int voice = 1; voice <= 3; voice++)
                    {
                        for (int variant = 1; variant <= 2; variant++)
                        {
                            // A path looks like "Sounds/ENG/Human/Female/<sound>_var2_voice3", and
                            // each clip is named after its own path.
                            string path = "Sounds/" + lang + "/Human/" + gender + "/" + sound + "_var" + variant + "_voice" + voice;
                            Resources.Register(path, new AudioClip { name = path });
                        }
                    }
                }
            }
        }

        // Assigned last, after NPCHPBar has registered the same object under "UI/NPCHPBar".
        NPCHPBarPrefab = NPCHPBar();
    }

    /// <summary>
    /// Points Point0 to Point8 sit at start + step × i; for i = 8 and a step of 15 that is start +
    /// 120.
    /// </summary>
    static void Lane(GameObject walkers, string name, Vector3 start, Vector3 step)
    {
        GameObject lane = Child(name, walkers);
        lane.AddComponent<EditorLaneController>();
        for (int i = 0; i < 9; i++)
        {
            Child("Point" + i, lane).transform.position = start + step * i;
        }
    }

    // A townsperson or a cop: the character with its body and limbs, and the NPC's mind.
    static GameObject Human(string name, NPC_AI_MGender gender, bool randomBehaviour)
    {
        // The root, the hips and the head are all tagged "AI".
        var man = new GameObject(name) { tag = "AI" };
        man.AddComponent<Animator>();
        man.AddComponent<Rigidbody>();
        CapsuleCollider body = man.AddComponent<CapsuleCollider>();
        // A height of 1.8 centred at 0.9 puts the capsule's bottom at the root's origin and its
        // top at 1.8.
        body.height = 1.8f;
        body.center = new Vector3(0f, 0.9f, 0f);
        man.AddComponent<NavMeshAgent>();
        man.AddComponent<AudioSource>();
        man.AddComponent<CharacterInfo>();
        man.AddComponent<Healther>();
        man.AddComponent<Character>();
        man.AddComponent<ThirdPersonCharacter>();
        man.AddComponent<ImprovedAICharacterControl>();
        man.AddComponent<AnimatorWrapper>();
        man.AddComponent<IKController>();
        man.AddComponent<CharacterCombat>();
        man.AddComponent<CharacterInventory>();
        man.AddComponent<CharacterEffectReceiver>();
        man.AddComponent<VisualGetInCar>();
        man.AddComponent<DropOnEvents>();
        // The mind points at its own object and is marked created. It is a neutral human
        // townsperson of the given gender and always picks a random voice on start.
        NPC_AI_Main main = man.AddComponent<NPC_AI_Main>();
        main.AI_Object = man;
        main.AI_Created = true;
        main.npc_AI_LifeForm = NPC_AI_MLifeForm.Human;
        main.npc_AI_Occupation = NPC_AI_MOccupation.Townspeople;
        main.npc_AI_Gender = gender;
        main.npc_AI_Behavior = NPC_AI_MBehavior.Neutral;
        main.npc_AI_RandomBehaviorOnStart = randomBehaviour;
        main.npc_AI_RandomVoiceOnStart = true;
        man.AddComponent<NPC_HumanAI_Controller>();
        man.AddComponent<NPC_HumanAI_Townspeople>();
        man.AddComponent<WalkerController>();
        man.AddComponent<CharacterSoundControl>();
        man.AddComponent<AI_Debug>();

        // The skeleton: hips at 0.9 with a body capsule, a neck, a head with a box collider as the
        // head limb, and both hands under the neck.
        Child("Mesh", man).AddComponent<SkinnedMeshRenderer>();
        GameObject hips = Child("Hips", man);
        hips.tag = "AI";
        hips.transform.localPosition = new Vector3(0f, 0.9f, 0f);
        hips.AddComponent<CapsuleCollider>().height = 1.8f;
        hips.AddComponent<CharacterLimb>().Limb = TypeCharacterLimb.Body;
        GameObject neck = Child("Neck", hips);
        GameObject head = Child("Head", neck);
        head.tag = "AI";
        head.AddComponent<BoxCollider>();
        head.AddComponent<CharacterLimb>().Limb = TypeCharacterLimb.Head;
        Child("LeftHand", neck);
        Child("RightHand", neck);
        return man;
    }

    // The HP bar over an NPC: a background, the bar and the NPC's face.
    static GameObject NPCHPBar()
    {
        // The bar has a RectTransform root with background, bar and face images, plus green and
        // red sprites for both the bar and the background.
        var root = new GameObject("NPCHPBar");
        root.AddComponent<RectTransform>();
        NPCHPBar bar = root.AddComponent<NPCHPBar>();
        Set(bar, "backgroundIMG", Child("Background", root).AddComponent<Image>());
        Set(bar, "barIMG", Child("Bar", root).AddComponent<Image>());
        Set(bar, "npcFaceIMG", Child("Face", root).AddComponent<Image>());
        Set(bar, "barGreen", new Sprite { name = "BarGreen" });
        Set(bar, "barRed", new Sprite { name = "BarRed" });
        Set(bar, "backgroundGreen", new Sprite { name = "BackgroundGreen" });
        Set(bar, "backgroundRed", new Sprite { name = "BackgroundRed" });
        Resources.Register("UI/NPCHPBar", root);
        return root;
    }
}
