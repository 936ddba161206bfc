/*
 * Destroys its own GameObject as soon as Start runs for it.
 */
using UnityEngine;

public class Pustyshka : MonoBehaviour
{
    private void Start()
    {
        Destroy(gameObject);
    }
}
