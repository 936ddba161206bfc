/*
 * Keeps the attached GameObject alive across scene loads by marking it in Awake.
 */
using UnityEngine;

public class DontDestroy: MonoBehaviour
{
    void Awake ()
    {
        DontDestroyOnLoad (gameObject);
    }
}
