/*
 * Filters trigger contacts down to the senders that TypeEnter allows, raising Enter and
 * EnterSender on entry and Exit on exit. Check is shared by both, so entering and leaving follow
 * the same rule.
 */
using System;
using UnityEngine;

/// <summary>
/// A trigger that reports who enters and leaves it: the player, the player's vehicle, either, or
/// one unique object, as TypeEnter says.
/// </summary>
public class TriggerZone : MonoBehaviour
{
    [SerializeField] TypeEnterTriggerZone TypeEnter = TypeEnterTriggerZone.PlayerOrPlayerVehicle;
    [SerializeField] GameObject UniqueObject;

    public event Action Enter;
    public event Action<GameObject> EnterSender;
    public event Action Exit;

    Transform tf;

    public Transform TF
    {
        get
        {
            // Caches the transform on first use.
            if (tf == null)
                tf = transform;
            return tf;
        }
    }

    /// <summary>
    /// An inactive object also stops getting trigger callbacks.
    /// </summary>
    public void Active(bool state)
    {
        gameObject.SetActive(state);
    }

    bool Check(GameObject sender)
    {
        // Unique mode compares the sender only against UniqueObject and skips the player checks.
        if (TypeEnter == TypeEnterTriggerZone.Unique)
            return sender == UniqueObject;
        // When PlayerController.Can is false, every other mode rejects all senders.
        if (!PlayerController.Can)
            return false;
        PlayerController controller = PlayerController.I;
        bool player = controller.PlayerTarget.GO == sender;
        bool vehicle = controller.VehicleControl.IsPlayerVehicle(sender);
        switch (TypeEnter)
        {
            case TypeEnterTriggerZone.Player:
                return player;
            case TypeEnterTriggerZone.PlayerVehicle:
                return vehicle;
            // This branch covers PlayerOrPlayerVehicle.
            default:
                return player || vehicle;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        GameObject sender = other.gameObject;
        if (!Check(sender))
            return;
        // Both events fire for the same entry, the plain one first.
        if (Enter != null)
            Enter();
        if (EnterSender != null)
            EnterSender(sender);
    }

    void OnTriggerExit(Collider other)
    {
        if (Check(other.gameObject) && Exit != null)
            Exit();
    }
}
