/*
 * Tracks who occupies each seat of a vehicle and whether they are seated yet. AddPassenger
 * reserves a seat and calls the subclass's Land, and AddPassengerAfterAnimation completes the
 * seating when Land could not. ExitPass frees the seat before the subclass's Out runs, and
 * KickAllPassengers empties every seated place. The passengers and seated arrays run in parallel,
 * one slot per seat.
 */
using System;
using UnityEngine;

/// <summary>
/// The seats of a vehicle and who sits in them (seat 0 is the driver's), its entrances, size and
/// colour. A passenger counts as seated once its landing is over.
/// </summary>
public abstract class VehicleDetails : MonoBehaviour, IPassengers
{
    public event Action<GameObject, GameObject> OnAddPassenger;
    public event Action<GameObject, GameObject> OnRemovePassenger;

    public bool BlockSeat;
    public bool BlockHowTarget;
    public bool BlockEnterToGarage;
    public bool Police;
    public Vector3 SizeVeh = new Vector3(2f, 1.5f, 4.5f);
    /// <summary>
    /// Read only in Awake; changing it later does not resize the seats.
    /// </summary>
    public int CountSeats = 4;
    public Transform[] Entrances = new Transform[0];
    public Renderer Body;

    protected VehicleInfo vehicle;
    private GameObject[] passengers;
    /// <summary>
    /// Parallel to passengers; a seat can be taken but not yet seated.
    /// </summary>
    private bool[] seated;

    protected virtual void Awake()
    {
        vehicle = GetComponent<VehicleInfo>();
        passengers = new GameObject[CountSeats];
        seated = new bool[CountSeats];
    }

    /// <summary>
    /// Returns whether the passenger is seated at once; otherwise AddPassengerAfterAnimation seats
    /// it.
    /// </summary>
    protected abstract bool Land(CharacterInfo pass, int seat, bool force);

    protected abstract void Out(CharacterInfo pass, int seat, MotoVisualRemove mvr);

    public bool TryGetEntrance(Transform from, out Transform entrance)
    {
        entrance = null;
        float best = float.MaxValue;
        for (int i = 0; i < Entrances.Length; i++)
        {
            // Squared distance keeps the same order without a square root; the method returns
            // false when there are no entrances.
            float dist = (Entrances[i].position - from.position).sqrMagnitude;
            if (dist < best)
            {
                best = dist;
                entrance = Entrances[i];
            }
        }
        return entrance != null;
    }

    /// <summary>
    /// A driver takes seat 0, a passenger the first free seat after it, anyone else the first free
    /// seat.
    /// </summary>
    public bool AddPassenger(GameObject pass, TypeOfPassengers type, bool force)
    {
        // Driver searches only seat 0, Passenger searches seat 1 onward, and any other type
        // searches all seats. With 4 seats and seat 0 taken, a driver gets false and a passenger
        // gets the first free seat of 1 to 3.
        int from = type == TypeOfPassengers.Passenger ? 1 : 0;
        int to = type == TypeOfPassengers.Driver ? 1 : passengers.Length;
        for (int i = from; i < to; i++)
        {
            if (passengers[i] == null)
            {
                passengers[i] = pass;
                // The seat is taken even when Land returns false, and OnAddPassenger fires before
                // seating is complete.
                seated[i] = Land(pass.GetComponent<CharacterInfo>(), i, force);
                if (OnAddPassenger != null)
                {
                    OnAddPassenger(pass, gameObject);
                }
                return true;
            }
        }
        return false;
    }

    public void AddPassengerAfterAnimation(CharacterInfo pass)
    {
        int seat = IndexOf(pass.GO);
        if (seat >= 0)
        {
            seated[seat] = true;
        }
    }

    public bool ExitPass(GameObject pass, MotoVisualRemove mvr, bool force)
    {
        int seat = IndexOf(pass);
        if (seat < 0)
        {
            return false;
        }
        // The slot is cleared before Out runs, so Out already finds the seat free.
        passengers[seat] = null;
        seated[seat] = false;
        Out(pass.GetComponent<CharacterInfo>(), seat, mvr);
        if (OnRemovePassenger != null)
        {
            OnRemovePassenger(pass, gameObject);
        }
        return true;
    }

    public bool IsAnyInQueue()
    {
        for (int i = 0; i < seated.Length; i++)
        {
            if (seated[i])
            {
                return true;
            }
        }
        return false;
    }

    public bool KillTheDriver(GameObject pass)
    {
        // Only checks whether pass is in seat 0; nothing is changed.
        return passengers[0] == pass;
    }

    /// <summary>
    /// Every seated passenger gets out, through its own get-in control when it has one.
    /// </summary>
    public void KickAllPassengers(bool visual, bool force)
    {
        MotoVisualRemove mvr = visual ? MotoVisualRemove.Standart : MotoVisualRemove.Force;
        for (int i = 0; i < passengers.Length; i++)
        {
            // Passengers who are still landing are left in place.
            if (passengers[i] == null || !seated[i])
            {
                continue;
            }
            CharacterInfo pass = passengers[i].GetComponent<CharacterInfo>();
            // A passenger whose car control holds this vehicle gets out through that control;
            // others are removed here directly.
            if (pass.GetCarControl != null && pass.GetCarControl.GetCurrentVehicle() == vehicle)
            {
                pass.GetCarControl.GetOutOfVehicle(mvr, force);
            }
            else
            {
                ExitPass(passengers[i], mvr, force);
            }
        }
    }

    public void SetColor(Color color)
    {
        if (Body != null)
        {
            // Renderer.material gives this renderer its own copy of the material, so the colour
            // changes on this vehicle only.
            Body.material.color = color;
        }
    }

    public void ChangeRandomColor()
    {
        Color color;
        // The colour stays as it is when none is found for the vehicle's type and ID.
        if (VehiclesMiscStaticData.GetRandomColorVehicleByID(vehicle.ID.Type, vehicle.ID.ID, out color))
        {
            SetColor(color);
        }
    }

    protected Vector3 ExitPoint(int seat)
    {
        if (Entrances.Length > 0)
        {
            // The seat index picks the entrance, capped at the last one: with 2 entrances, seat 3
            // uses entrance 1. Without entrances, the point lies SizeVeh.x to the vehicle's left.
            return Entrances[Mathf.Min(seat, Entrances.Length - 1)].position;
        }
        return vehicle.TF.position - vehicle.TF.right * SizeVeh.x;
    }

    private int IndexOf(GameObject pass)
    {
        return Array.IndexOf(passengers, pass);
    }
}
