using UnityEngine;

/// <summary>
/// The port's standing cranes; a mission switches one off while its own working crane stands in
/// that place.
/// </summary>
public class CranesEnvironment : MonoBehaviour
{
    public static CranesEnvironment I;

    [SerializeField] private GameObject[] m_Cranes;

    private void Awake()
    {
        I = this;
    }

    public void Activation(int id, bool state)
    {
        m_Cranes[id].SetActive(state);
    }
}
