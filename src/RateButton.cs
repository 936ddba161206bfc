/*
 * Activates its own GameObject on Awake, and DoAction opens a store page chosen by the running
 * platform.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class RateButton : MonoBehaviour {

    void Awake()
    {
        gameObject.SetActive(true);
    }

    public void DoAction()
    {
        if (Application.platform == RuntimePlatform.Android)
        Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_ANDROID_APP_ID");
        else
        {
            // On platforms other than Android and iPhone, DoAction opens nothing.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            Application.OpenURL("https://itunes.apple.com/ru/app/grand-steal-auto/idYOUR_APP_STORE_ID");
        }
    }
}
