/*
 * A component whose Start and Update are empty, so it adds no behaviour.
 */
using UnityEngine;

public class UIAchievmentsPanel : MonoBehaviour
{
    void Start()
    {

    }


    void Update()
    {

    }
}
