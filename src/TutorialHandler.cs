using System;
using UnityEngine;

/// <summary>
/// The look tutorial: while enabled it shows its hint and counts how far the player turns the
/// camera; once past m_AngleToComplete it switches off and raises
/// OnLooktutorialComplete.
/// </summary>
public class TutorialHandler : MonoBehaviour
{
    public static TutorialHandler I;

    public event Action OnLooktutorialComplete;

    [SerializeField] private GameObject m_Hint;
    [SerializeField] private float m_AngleToComplete = 90f;

    private float m_Turned;
    private Quaternion m_LastRotation;

    private void Awake()
    {
        I = this;
    }

    private void OnEnable()
    {
        m_Turned = 0f;
        m_LastRotation = FreeLookCam.I.thisTrans.rotation;
        m_Hint.SetActive(true);
    }

    private void OnDisable()
    {
        m_Hint.SetActive(false);
    }

    private void Update()
    {
        Quaternion rotation = FreeLookCam.I.thisTrans.rotation;
        m_Turned += Quaternion.Angle(m_LastRotation, rotation);
        m_LastRotation = rotation;

        if (m_Turned >= m_AngleToComplete)
        {
            enabled = false;
            if (OnLooktutorialComplete != null)
                OnLooktutorialComplete();
        }
    }
}
