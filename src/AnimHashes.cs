/*
 * Precomputes Animator hash codes once, in the static constructor, so other code can pass ints
 * instead of strings to Animator calls. Most arrays are filled by looping over an enum and hashing
 * each value's name. A hash is then found by casting the enum value to int and using it as an
 * index, as ThirdPersonCharacter does with MoveStates and FallStates when cross-fading. Single
 * fields hold the hashes of fixed parameter names, and the Moto arrays hold dotted state paths.
 * The array sizes come from CountEnums and StaticDataCharacterCombat.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

// all hashes for animations
public class AnimHashes
{
    /// <summary>
    /// Indexed by (int)CharacterWeaponCombat from 0 to CountCharacterWeaponActions - 1. Multipliers
    /// uses the same indices, so one weapon action index reads the matching entry in both.
    /// </summary>
    public static readonly int[] CombatStates;

    /// <summary>
    /// The first index is (int)CharacterMoveState and the second is (int)CharacterMoveType. Each
    /// entry hashes the two names joined with no separator, so Crouch with Linear gives
    /// CrouchLinear. MoveState passes these to CrossFadeInFixedTime, so the Animator needs a state
    /// with each joined name.
    /// </summary>
    public static readonly int[,] MoveStates;

    public static readonly int[] FightStates;

    /// <summary>
    /// Indexed by (int)CharacterFallState. FallState cross-fades to these and compares them with
    /// shortNameHash, so each entry must match a state's short name on layer 0.
    /// </summary>
    public static readonly int[] FallStates;

    public static readonly int[] Multipliers;

    public static readonly int i_Action;

    public static readonly int X;

    public static readonly int Y;

    public static readonly int Z;

    public static readonly int f_Forward;

    public static readonly int b_Crouch;

    public static readonly int b_OnGround;

    public static readonly int f_JumpLeg;

    public static readonly int f_hands_anim;

    public static readonly int b_KickHand;

    public static readonly int t_FallGround;
    
    public static readonly int t_GetUp;

    public static readonly int b_Jump;

    public static readonly int b_MachineGunMode;

    public static readonly int f_ChooseGun;

    public static readonly int t_Reload;

    public static readonly int t_ChangeGun;

    public static readonly int i_CurrentGun;

    public static readonly int t_ReceivePunch;

	public static readonly int f_Walking;

    public static readonly int t_JumpOut;

    public static readonly int f_Fear;

    public static readonly int f_Idle;

    public static readonly int i_FallBack;

    public static readonly int b_Strafing;

    public static readonly int f_Talking;

    public static readonly int b_CoverR;

    public static readonly int b_CoverL;

    public static readonly int b_Fire;

    public static readonly int f_WeaponChoose;

    public static readonly int b_Reload;

    public static readonly int b_Center;

    /// <summary>
    /// Indexed as [side, seat, action]. Side 0 is L and 1 is R, seat 0 is Driver and 1 is Pass, and
    /// action 0 is SitDown and 1 is StandUp. For example, [1, 1, 0] holds SitDown_Pass_R.
    /// </summary>
    public static readonly int[,,] Moto_Sitting;

    /// <summary>
    /// Index 0 is the driver sitting state and index 1 the passenger one, the same seat order as
    /// the second index of Moto_Sitting.
    /// </summary>
    public static readonly int[] Moto_Sit;

    public static readonly int Moto_Fall;

    public static readonly int Moto_Drop;

    public static readonly int[] FearStates;

    static AnimHashes()
    {
        // hash for animation of scare
        FearStates = new int[2];

        // hash for moving animator parameteres
        MoveStates = new int[CountEnums.CountCharacterMoveStates,CountEnums.CountCharacterMoveTypes];
        for(int i = 0; i < CountEnums.CountCharacterMoveStates; i ++)
        {
            // Casting each index to the enum assumes the enum's values run from 0 to count - 1
            // with no gaps. An index with no named value would ToString to its digits and hash a
            // name such as 3Linear.
            for(int j = 0; j < CountEnums.CountCharacterMoveTypes; j ++)
            {
                // new hash of animator parameteres for moving
                MoveStates[i, j] = Animator.StringToHash(((CharacterMoveState)i).ToString() + ((CharacterMoveType)j).ToString());
            }
        }

        // hash for fight animator parameteres
        FightStates = new int[CountEnums.CountCharacterFightStates];
        for (int i = 0; i < FightStates.Length; i++)
        {
            // new hash of animator parameteres for fight state
            FightStates[i] = Animator.StringToHash(((CharacterFightState)i).ToString());
        }

        // hash for falling animator parameteres
        FallStates = new int[CountEnums.CountCharacterFallStates];
        for (int i = 0; i < FallStates.Length; i ++ )
        {
            // new hash of animator parameteres for fall state
            FallStates[i] = Animator.StringToHash(((CharacterFallState)i).ToString());
        }

        // hash for combat animator parametes (all weapons)
        int countActions = StaticDataCharacterCombat.CountCharacterWeaponActions;
        // CombatStates and Multipliers both take this count, so their indices line up per weapon
        // action.
        CombatStates = new int[countActions];
        for(int i = 0; i < CombatStates.Length; i ++)
        {
            // new hash of animator parameteres for combat
            CombatStates[i] = Animator.StringToHash(((CharacterWeaponCombat)i).ToString());
        }

        // hash for common animator parameteres
        i_Action = Animator.StringToHash("Action");
        X = Animator.StringToHash("X");
        Y = Animator.StringToHash("Y");
        Z = Animator.StringToHash("Z");

        // hash for animator multipliers
        Multipliers = new int[countActions];
        for(int i = 0; i < Multipliers.Length; i ++)
        {
            // For index i the parameter name is Multi followed by the same name hashed into
            // CombatStates[i].
            Multipliers[i] = Animator.StringToHash("Multi" + ((CharacterWeaponCombat)i).ToString());
        }

        // hash for moto animations
        string motoPath = "Down.Vehicle.Moto.";
        // The dotted prefix makes these full-path hashes (layer, sub-state machines, state), to be
        // compared with fullPathHash rather than shortNameHash.
        Moto_Sitting = new int[2, 2, 2];
        Moto_Sitting[0, 0, 0] = Animator.StringToHash(motoPath + "SitDown_Driver_L");
        Moto_Sitting[1, 0, 0] = Animator.StringToHash(motoPath + "SitDown_Driver_R");
        Moto_Sitting[0, 1, 0] = Animator.StringToHash(motoPath + "SitDown_Pass_L");
        Moto_Sitting[1, 1, 0] = Animator.StringToHash(motoPath + "SitDown_Pass_R");
        Moto_Sitting[0, 0, 1] = Animator.StringToHash(motoPath + "StandUp_Driver_L");
        Moto_Sitting[1, 0, 1] = Animator.StringToHash(motoPath + "StandUp_Driver_R");
        Moto_Sitting[0, 1, 1] = Animator.StringToHash(motoPath + "StandUp_Pass_L");
        Moto_Sitting[1, 1, 1] = Animator.StringToHash(motoPath + "StandUp_Pass_R");
        Moto_Sit = new int[2];
        Moto_Sit[0] = Animator.StringToHash(motoPath + "Sit_Driver");
        Moto_Sit[1] = Animator.StringToHash(motoPath + "Sit_Pass");
        Moto_Drop = Animator.StringToHash(motoPath + "Drop");
        Moto_Fall = Animator.StringToHash(motoPath + "Fall");

        // ALL OLD HASHES
        // move
        f_Forward = Animator.StringToHash("Forward");

        // move
        b_Crouch = Animator.StringToHash("Crouch");

        // move
        b_OnGround = Animator.StringToHash("OnGround");

        // fight
        f_JumpLeg = Animator.StringToHash("JumpLeg");

        b_KickHand = Animator.StringToHash("KickHand");

        // ground states
        t_FallGround = Animator.StringToHash("FallGround");

        t_GetUp = Animator.StringToHash("GetUp");

        // fall
        b_Jump = Animator.StringToHash("Jump");

        b_MachineGunMode = Animator.StringToHash("MachineGunMode");

        // The field name and the hashed parameter name differ here, as with t_Reload and
        // f_WeaponChoose. The Animator must use the hashed string, not the field name.
        f_ChooseGun = Animator.StringToHash("ChooseGunNumber");

        i_FallBack = Animator.StringToHash("FallBack");

        t_Reload = Animator.StringToHash("Reload_gun");

        t_ChangeGun = Animator.StringToHash("ChangeGun");

        i_CurrentGun = Animator.StringToHash("CurrentGun");


        t_ReceivePunch = Animator.StringToHash("ReceivePunch");

		f_Walking = Animator.StringToHash("Walking");

        b_Strafing = Animator.StringToHash("Strafing");

        // animation parameters for scared NPC
        f_Talking = Animator.StringToHash("Talking");

        // animation parameters for NPC in combat
        b_CoverR = Animator.StringToHash("CoverR");
        b_CoverL = Animator.StringToHash("CoverL");
        b_Center = Animator.StringToHash("Center");
        // StringToHash is case-sensitive, so these lowercase names are distinct from any
        // capitalised parameter of the same word.
        b_Reload = Animator.StringToHash("reload");
        b_Fire = Animator.StringToHash("fire");
        f_WeaponChoose = Animator.StringToHash("WeaponID");
        // The hashed names count from 1, so index 0 holds Fear1 and index 1 holds Fear2.
        for (int i = 0; i < FearStates.Length; i++)
        {
            FearStates[i] = Animator.StringToHash("Fear" + (i + 1));
        }
    }
}
