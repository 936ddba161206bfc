/*
 * Wrecked spawns Crushed 0.94 units above this object, with its rotation, under this object's
 * parent.
 */
using UnityEngine;

public class WreckedTelec : MonoBehaviour
{
    public GameObject Crushed;


    public void Wrecked()
    {
        Vector3 pos = transform.position;
        pos.y += 0.94F;
        Instantiate(Crushed, pos, transform.rotation).transform.SetParent(transform.parent);
    }
}
