/*
 * Schedules one Android local notification on Awake and then removes the component. NewNotify
 * picks the Russian or English text array from the system language. It builds an argument array
 * holding the product name twice followed by those texts, or one default line when the array is
 * empty. It passes that array, the period, the signal code and the realtime flag to a static Java
 * method, and sends nothing when m_DontUse is set or isAndroid is false.
 */
using UnityEngine;

public class LocalNotifications : MonoBehaviour
{
    [Tooltip("Отключение нотификаций")]
    [SerializeField] bool m_DontUse = false;
    [SerializeField] TypeSignal TypeSignalNotify;
    [SerializeField] string[] RusTexts;
    [SerializeField] string[] EngTexts;
    [SerializeField] int PeriodNotifyInSeconds = 43200; // 43200 - 12 часов, 86400 - 24 часа = сутки
    [SerializeField] bool RealtimeSend = true;
    enum TypeSignal { Lights, Vibrate, Lights_Vibrate }
    bool isAndroid = true;

    /// <summary>
    /// Turns the enum into the integer code the Java side receives: 0 for lights, 1 for vibrate, 2
    /// for both.
    /// </summary>
    int typeSignal()
    {
        int signal = 0;
        switch (TypeSignalNotify)
        {
            case TypeSignal.Lights:
                signal = 0;
                break;
            case TypeSignal.Vibrate:
                signal = 1;
                break;
            case TypeSignal.Lights_Vibrate:
                signal = 2;
                break;
        }

        return signal;
    }

    void NewNotify()
    {
        if (!isAndroid || m_DontUse)
        {
            return;
        }

        string[] texts = (Application.systemLanguage == SystemLanguage.Russian ? RusTexts : EngTexts);
        // Three texts give a length of 5, and zero texts give 3 so the default line fits at index
        // 2.
        string[] argumetns = new string[2 + (texts.Length > 0 ? texts.Length : 1)];
        argumetns[0] = argumetns[1] = Application.productName;

        if (texts.Length == 0) { argumetns[2] = "Go to play!"; }
        for (int i = 0; i < texts.Length; i++)
        {
            argumetns[2 + i] = texts[i];
        }

        using (AndroidJavaClass _class = new AndroidJavaClass("com.aottanks.localnotifications.LocalNotificationReceiver"))
        {
            if (_class != null)
            {
                _class.CallStatic("ShowNotification", new object[] { argumetns, PeriodNotifyInSeconds, typeSignal(), RealtimeSend });
            }
        }
    }

    private void Awake()
    {
        NewNotify();
        Destroy(this);
    }
}
