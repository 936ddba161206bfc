using UnityEngine;

/// <summary>
/// A cooldown of m_Time seconds of game time. It has ended until Start is called, and again once
/// m_Time seconds have passed since the last Start.
/// </summary>
[System.Serializable]
public class Period
{
    [SerializeField] float m_Time;
    float startTime;
    bool started;

    public Period()
    {
    }

    public Period(float time)
    {
        m_Time = time;
    }

    public void Start()
    {
        startTime = Time.time;
        started = true;
    }

    public bool CheckEnd()
    {
        return !started || Time.time - startTime >= m_Time;
    }
}
