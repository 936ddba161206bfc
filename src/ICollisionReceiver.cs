/*
 * Receives a Unity Collision and returns a boolean result from handling it.
 */
using UnityEngine;

public interface ICollisionReceiver
{
    bool SetCollisionHit(Collision hit);
}
