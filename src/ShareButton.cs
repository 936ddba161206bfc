/*
 * Hides its own GameObject on Awake, and its DoAction handler does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;


public class ShareButton : MonoBehaviour {

    void Awake()
    {
        gameObject.SetActive(false);
    }

    public void DoAction()
    {
    }
}
