/*
 * Builds a character's inventory when CharacterInfo calls InitContainer. It creates one slot set
 * shared by the weapon and cloth inventories, plus an anchor map from slot type to humanoid bone
 * that the cloth inventory and GetAnchor use. InventoryItem only carries an availability count, 1
 * by default.
 */
using System.Collections.Generic;
using UnityEngine;
using Koyaanisqatsi;

public class InventoryItem
{
	public int Available = 1;
}

public sealed class CharacterAnchors
{
	private Dictionary<int,Transform> anchors;

	private const string CapNameAnchor = "CapAnchor";
	private const string HandNameAnchor = "HandAnchor";
	private const string HeadNameAnchor = "HeadAnchor";
	private const string AnchorName = "Anchor";

	/// <summary>
	/// Only the left hand, right hand, head and back slots get anchors. The back slot uses the neck
	/// bone.
	/// </summary>
	public CharacterAnchors(Animator anim)
	{
		anchors = new Dictionary<int,Transform>(ClothStaticData.CountSlotType);

		// GetBoneTransform returns null for a bone a non-humanoid rig lacks, and that null is
		// stored.
		anchors.Add((int)ClothesSlotType.LEFTHAND,anim.GetBoneTransform(HumanBodyBones.LeftHand));
		anchors.Add((int)ClothesSlotType.RIGHTHAND,anim.GetBoneTransform(HumanBodyBones.RightHand));

		anchors.Add((int)ClothesSlotType.HEAD,anim.GetBoneTransform(HumanBodyBones.Head));
		anchors.Add((int)ClothesSlotType.BACK,anim.GetBoneTransform(HumanBodyBones.Neck));
	}

	/// <summary>
	/// Returns the named child of the bone when it exists, otherwise the bone itself. If the rig
	/// has no such bone, it returns null.
	/// </summary>
	private Transform GetAnchorInBone(Animator animator,HumanBodyBones bone,string anchorName = "")
	{
		Transform bodyBoneTF = animator.GetBoneTransform(bone);

		if(bodyBoneTF != null && !string.IsNullOrEmpty(anchorName))
		{
			Transform anchorTF = bodyBoneTF.Find(anchorName);

			if(anchorTF != null)
			{
                bodyBoneTF = anchorTF;
			}
		}

		return bodyBoneTF;
	}

    /// <summary>
    /// An unmapped slot type gives null, since TryGetValue sets the out value to its default.
    /// </summary>
    public Transform GetAnchor(int type)
    {
        Transform result;

		anchors.TryGetValue(type,out result);

        return result;
    }
}

public class CharacterInventory : MonoBehaviour,IAnchor,IContainerInit<CharacterInfo>
{
	private CharacterAnchors anchors;

	public WeaponInventory Weapons;
	public ClothInventory Clothes;
	public CharacterSlots Slots;

	public event System.Action Change;

	/// <summary>
	/// Sets the character's Inventory to this component before building. It reads character.Anim,
	/// so CharacterInfo's Unity components must already be cached.
	/// </summary>
	public void InitContainer(CharacterInfo character)
	{
		character.Inventory = this;

		Init(character);
	}

	private void Init(CharacterInfo character)
	{
		// Slots come first because both inventories share them, and anchors must exist before the
		// cloth inventory receives them.
		Slots = new CharacterSlots();
		anchors = new CharacterAnchors(character.Anim);
		Weapons = new WeaponInventory(Slots);
		Clothes = new ClothInventory(Slots,anchors);

		Weapons.InitForKostils(character);
		Clothes.InitForKostils(character);
	}

    public Transform GetAnchor(int slot)
    {
        return anchors.GetAnchor(slot);
    }
}
