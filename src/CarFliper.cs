using UnityEngine;

/// <summary>
/// Puts Target back on its wheels, where it stands, once it has lain tipped over and still for
/// m_Delay seconds.
/// </summary>
public class CarFliper : MonoBehaviour
{
    public Rigidbody Target;

    [SerializeField] private float m_Delay = 2f;

    private float m_Timer;

    private void Update()
    {
        if (Target == null)
            return;

        Transform tf = Target.transform;
        if (Vector3.Angle(tf.up, Vector3.up) > 60f && Target.velocity.sqrMagnitude <= 0.01f)
            m_Timer += Time.deltaTime;
        else
            m_Timer = 0f;

        if (m_Timer >= m_Delay)
        {
            m_Timer = 0f;
            tf.position += Vector3.up;
            tf.rotation = Quaternion.Euler(0f, tf.rotation.eulerAngles.y, 0f);
        }
    }
}
