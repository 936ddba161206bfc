/*
 * Declares a MonoBehaviour component whose Awake method does no work.
 */
using UnityEngine;
using UnityEngine.UI;

public class DataCommonController : MonoBehaviour
{
    void Awake()
    {
      
    }

}
