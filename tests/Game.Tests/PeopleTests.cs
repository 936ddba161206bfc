/*
 * Tests the townspeople and police AI in the running city: spawning around the player, reactions
 * to hits, deaths, pushes and gunfire, HP bars, voice clips, damage effects and the wanted-level
 * stars. The helpers gather live NPCs by the AI tag and deal damage credited to the player. Most
 * tests first run three seconds so that people have spawned before any are picked by index.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class PeopleTests
{
    /// <summary>
    /// Objects tagged AI that have no NPC_HumanAI_Controller are skipped, so the array holds only
    /// human NPCs and may be empty.
    /// </summary>
    static NPC_HumanAI_Controller[] People()
    {
        return GameObject.FindGameObjectsWithTag("AI").Select(go => go.GetComponent<NPC_HumanAI_Controller>()).Where(c => c != null).ToArray();
    }

    static bool IsCop(NPC_HumanAI_Controller npc)
    {
        return npc.GetComponent<NPC_HumanAI_Townspeople>().IsCop;
    }

    // A hit of the player's weapon.
    static void Hit(NPC_HumanAI_Controller npc, int damage)
    {
        // Passing the player as the source makes the hit count as the player's, which is what
        // raises the police stars in the tests below.
        npc.character.LifeControl.SetDamage(damage, true, Player.Info.GO, Player.Info);
    }

    static float FromPlayer(NPC_HumanAI_Controller npc)
    {
        return Vector3.Distance(Player.Info.TF.position, npc.transform.position);
    }

    [Fact]
    public void TownspeopleWalkTheLanesAroundThePlayer()
    {
        City.Start();
        Engine.Run(3f);
        var people = People();
        Assert.NotEmpty(people);
        var first = people[0];
        Vector3 at = first.transform.position;
        Engine.Run(1f);
        Assert.NotEqual(at, first.transform.position);
        foreach (var npc in people)
        {
            // Every spawned person stays 15 to 55 units from the player, walks freely along its
            // lanes and has five AI states registered.
            Assert.InRange(FromPlayer(npc), 15f, 55f);
            Assert.Equal(AI_NPC_States.FreedomState, npc.currState);
            Assert.True(npc.lines.enabled);
            Assert.Equal(5, npc.dict_States.Count);
            if (IsCop(npc))
            {
                Assert.True(npc.haveWeapon);
            }
        }

        // Moving the player 500 units away removes everyone within about a second.
        Player.Info.TF.position = new Vector3(500f, 0f, 0f);
        Engine.Run(1.1f);
        Assert.Empty(People());
    }

    [Fact]
    public void AHitTownspersonFleesOrFightsBack()
    {
        City.Start();
        Engine.Run(3f);
        // Cops are left out so that the assigned behaviour alone decides the reaction.
        var people = People().Where(p => !IsCop(p)).ToArray();
        var coward = people[0];
        var fighter = people[1];
        coward.npc_main.npc_AI_Behavior = NPC_AI_MBehavior.Cowardly;
        fighter.npc_main.npc_AI_Behavior = NPC_AI_MBehavior.Aggresive;
        float cowardAway = FromPlayer(coward);
        float fighterAway = FromPlayer(fighter);

        Hit(coward, 20);
        Hit(fighter, 20);
        Engine.Run(1f);

        Assert.Equal(AI_NPC_States.FearState, coward.currState);
        // The coward ends up farther from the player than before and the aggressive one closer.
        Assert.True(FromPlayer(coward) > cowardAway);
        Assert.Equal(AI_NPC_States.FightingState, fighter.currState);
        Assert.True(FromPlayer(fighter) < fighterAway);
    }

    [Fact]
    public void TownspeopleReactToADeathNearbyAPushAndALostCar()
    {
        City.Start();
        Engine.Run(3f);
        // This needs at least four non-cops: a witness, a driver, a victim and one person to push.
        var people = People().Where(p => !IsCop(p)).ToArray();
        var witness = people[0];
        var driver = people[1];
        var pushed = people[3];
        witness.npc_main.npc_AI_Behavior = NPC_AI_MBehavior.Cowardly;
        driver.npc_main.npc_AI_Behavior = NPC_AI_MBehavior.Neutral;
        pushed.npc_main.npc_AI_Behavior = NPC_AI_MBehavior.Neutral;
        // The victim is placed 10 units from the witness so that the death happens close by.
        people[2].transform.position = witness.transform.position + new Vector3(10f, 0f, 0f);

        Hit(people[2], 500);
        driver.NPC_ExitFromCar();
        pushed.gameObject.SendMessage("OnCollisionEnter", new Collision(Player.Info.CLD));
        Engine.Run(0.5f);
        Assert.Equal(AI_NPC_States.FearState, witness.currState);
        Assert.Equal(AI_NPC_FreedomScenario.ScenarioPushWithTarget, pushed.currFreedomTask);
        Assert.Equal(Player.Info.TF, pushed.character.AI.RotateTarget);
        // The driver who lost the car is still calm after half a second and becomes fearful within
        // the next three seconds.
        Assert.Equal(AI_NPC_States.FreedomState, driver.currState);
        Engine.Run(3f);
        Assert.Equal(AI_NPC_States.FearState, driver.currState);
        // The pushed person first turns toward the player, then switches to looking at them.
        Assert.Equal(AI_NPC_FreedomScenario.ScenarioLookAtTF, pushed.currFreedomTask);
    }

    [Fact]
    public void ThePlayersShotsScareTownspeopleAndCountAsACrime()
    {
        City.Start();
        Engine.Run(3f);
        var witness = People().First(p => !IsCop(p));
        witness.npc_main.npc_AI_Behavior = NPC_AI_MBehavior.Cowardly;
        witness.transform.position = new Vector3(-15f, 0f, -15f);
        PlayerController.I.ControlWeapon.AddWeaponAmmo(WeaponsKinds.G_17, 34);
        Program.Command("click ChooseWeaponPISTOL");

        var data = new PointerEventData(null);
        var attack = GameObject.Find("AttackButton").GetComponent<IPointerDownHandler>();
        // Five press-and-release cycles on the attack button, each followed by a frame step, fire
        // the pistol near the witness placed at (-15, 0, -15).
        for (int i = 0; i < 5; i++)
        {
            attack.OnPointerDown(data);
            Engine.Step();
            ((IPointerUpHandler)attack).OnPointerUp(data);
            Engine.Step();
        }

        Assert.Equal(AI_NPC_States.FearState, witness.currState);
        // The shots alone raise the wanted level to one star.
        Assert.Equal(1, ControllerMiscPolice.I.Stars);
    }

    [Fact]
    public void AVoiceIsPickedByGenderVoiceAndSound()
    {
        City.Start();
        AudioClip clip = NPC_HumanSoundsData.GetClip((int)NPC_AI_MGender.Female, (int)NPC_AI_MVoiceSelector.Voice3, (int)NPC_HumanSoundList.hurt);
        // Either language folder and either of two variants is accepted.
        Assert.Matches("^Sounds/(ENG|RUS)/Human/Female/hurt_var[12]_voice3$", clip.name);
    }

    [Fact]
    public void TheHPBarFollowsTheNPCAndItsDeathRunsTheHook()
    {
        City.Start();
        Engine.Run(3f);
        var npc = People()[0];
        // The hook deactivates the NPC one second after it dies.
        var hook = npc.gameObject.AddComponent<NPCAlfterDeadAction>();
        hook.OnDeath = new UnityEvent();
        hook.OnDeath.AddListener(() => hook.DeactiveGameObject(1f));
        var bar = Object.Instantiate(Resources.Load<GameObject>("UI/NPCHPBar")).GetComponent<NPCHPBar>();
        bar.SetNPC(npc.gameObject);
        Engine.Step();
        Image fill = bar.transform.Find("Bar").GetComponent<Image>();

        Hit(npc, 60);
        // A hit of 60 leaves 40 percent, shown as a fill of 0.4 with the green sprite. Thirty more
        // leave 10 percent, and the bar turns red.
        Assert.Equal(0.4f, fill.fillAmount, 3);
        Assert.Equal("BarGreen", fill.sprite.name);
        Hit(npc, 30);
        Assert.Equal("BarRed", fill.sprite.name);
        Hit(npc, 10);
        // The last 10 empties the HP. The 1.1 seconds pass the hook's one-second delay, and the
        // bar is hidden along with its NPC.
        Engine.Run(1.1f);
        Assert.False(npc.gameObject.activeSelf);
        Assert.False(bar.gameObject.activeSelf);
    }

    [Fact]
    public void TheHPBarMovedToAnotherNPCLeavesTheFirst()
    {
        City.Start();
        Engine.Run(3f);
        var people = People();
        var bar = Object.Instantiate(Resources.Load<GameObject>("UI/NPCHPBar")).GetComponent<NPCHPBar>();
        bar.SetNPC(people[0].gameObject);
        Engine.Step();
        Image fill = bar.transform.Find("Bar").GetComponent<Image>();

        bar.SetNPC(people[1].gameObject);
        Hit(people[1], 60);
        Hit(people[0], 20);

        // The fill shows only the second NPC's 60 damage; the 20 dealt to the first no longer
        // reaches the bar.
        Assert.Equal(0.4f, fill.fillAmount, 3);
    }

    [Fact]
    public void AHitTownspersonTakesEachHitOfOneEffectAlike()
    {
        City.Start();
        Engine.Run(3f);
        var npc = People().First(p => !IsCop(p));
        // A townsperson without a blood prefab.
        npc.gameObject.AddComponent<CharacterVisualEffects>();
        int hp = npc.character.LifeControl.HP;
        var hit = new DamageEffect { Damage = 10f };
        GameObject head = npc.transform.Find("Hips/Neck/Head").gameObject;

        // The same effect applied twice to the head takes 40 in total, 20 each time, with no
        // change between the two hits.
        npc.character.EffectReceiver.SetEffect(hit, head);
        npc.character.EffectReceiver.SetEffect(hit, head);

        Assert.Equal(hp - 40, npc.character.LifeControl.HP);
    }

    [Fact]
    public void TheAIButtonAddsNothingForAnOccupationItCannotMake()
    {
        City.Start();
        var npc = new GameObject("Bandit");
        var main = npc.AddComponent<NPC_AI_Main>();
        main.AI_Object = new GameObject("BanditModel");
        main.npc_AI_LifeForm = NPC_AI_MLifeForm.Human;
        main.npc_AI_Occupation = NPC_AI_MOccupation.Bandit;

        // Even when called twice, the init adds no controller and no audio sources for the bandit
        // occupation.
        main.EditorAIInit();
        main.EditorAIInit();

        Assert.False(main.AI_Created);
        Assert.Null(npc.GetComponent<NPC_HumanAI_Controller>());
        Assert.Empty(npc.GetComponents<AudioSource>());
    }

    [Fact]
    public void KillsRaiseTheStarsAndThePoliceCome()
    {
        City.Start();
        // Immortality keeps the player alive under fire so that the police response can build up.
        Player.Info.LifeControl.Immortal = true;
        Engine.Run(3f);
        Hit(People().First(p => !IsCop(p)), 500);
        Assert.Equal(1, ControllerMiscPolice.I.Stars);
        Engine.Run(4.1f);
        var cops = People().Where(p => IsCop(p) && p.currState == AI_NPC_States.FightingState).ToArray();
        Assert.True(cops.Length >= 2);

        Hit(cops[0], 500);
        // Killing a cop raises the stars from one to three and makes Weapon_10_17 appear.
        Assert.Equal(3, ControllerMiscPolice.I.Stars);
        Assert.NotNull(GameObject.Find("Weapon_10_17"));
        Engine.Run(12f);
        // Twelve more seconds bring at least four fighting cops.
        Assert.True(People().Count(p => IsCop(p) && p.currState == AI_NPC_States.FightingState) >= 4);
        Assert.True(Player.Info.LifeControl.HP < 100);
        // The armed cops go on firing while the fight lasts, down to the immortal player's last point.
        Assert.Equal(1, Player.Info.LifeControl.HP);
        var car = GameObject.Find("PoliceCar(Clone)");
        Assert.True(car.GetComponent<CarDetails>().Police);
    }

    [Fact]
    public void PinnedStarsAndAPauseInRatingHoldTheWantedLevel()
    {
        City.Start();
        Engine.Run(3f);
        var police = ControllerMiscPolice.I;
        var people = People().Where(p => !IsCop(p)).ToArray();
        // With IsTakeRating off, a kill adds no stars.
        police.IsTakeRating = false;
        Hit(people[0], 500);
        Assert.Equal(0, police.Stars);

        police.IsTakeRating = true;
        // Setting MaxStar and MinStar both to 2 pins the level, so neither a kill nor a cop kill
        // moves it.
        police.MaxStar = 2;
        police.MinStar = 2;
        police.Stars = 2;
        Hit(people[1], 500);
        police.AddRating(EventIncreasePoliceRating.CopKill);
        Assert.Equal(2, police.Stars);

        // The limits are widened again before Stars is set to 0, and the 0 then holds.
        police.MaxStar = 5;
        police.MinStar = 0;
        police.Stars = 0;
        Assert.Equal(0, police.Stars);
    }

    [Fact]
    public void WhenTheBonusTakesTheStarsEveryCopInTheFightGoesBackToWalking()
    {
        City.Start();
        Player.Info.LifeControl.isInvulnerable = true;
        Engine.Run(3f);
        // A patrol cop that the player hits joins the fight.
        Hit(People().First(IsCop), 20);
        // The star is set by hand after the hit so that the police arrive. After 4.1 seconds three
        // cops are fighting, the hit patrol cop among them.
        ControllerMiscPolice.I.Stars = 1;
        Engine.Run(4.1f);
        var cops = People().Where(p => IsCop(p) && p.currState == AI_NPC_States.FightingState).ToArray();
        Assert.Equal(3, cops.Length);

        // The pursuit bonus's ad takes the stars away; the patrol cop that joined the fight goes too.
        Program.Command("click BonusPlusButton");
        Program.Command("click BonusPursuit");
        Engine.Run(0.5f);
        Assert.Equal(0, ControllerMiscPolice.I.Stars);
        Assert.All(cops, cop => Assert.Equal(AI_NPC_States.FreedomState, cop.currState));
        // Each cop goes back to free walking with its lanes enabled again.
        Assert.All(cops, cop => Assert.True(cop.lines.enabled));
    }
}
