/*
 * Pulses the local scale between TransEx.V3One and m_MaxScale times it. m_Timer ping-pongs between
 * 0 and 1 at m_Speed per second, flipping m_Sign at each end, and lerps the scale with it.
 * Disabling the component resets the scale and restarts from the small end.
 */
using UnityEngine;

public class ScalingAnimation : MonoBehaviour
{
    [SerializeField]
    private float m_MaxScale = 2.0F;

    [SerializeField]
    private float m_Speed = 1.0F;

    [SerializeField]
    private bool m_UnscaleTime = false;

    private float m_Timer = default;
    private Vector3 m_MaxSize = default;

    private float m_Sign = 1.0F;

    private Transform m_Tf;

    private void Awake()
    {
        m_Tf = transform;
    }

    private void OnDisable()
    {
        m_Sign = 1.0F;
        m_Timer = 0.0F;

        m_Tf.localScale = TransEx.V3One;
    }

    private void Update()
    {
        // Rebuilds the target only when m_MaxScale changes, for example in the inspector; only x
        // is compared.
        if (m_MaxSize.x != m_MaxScale)
            m_MaxSize = TransEx.V3One * m_MaxScale;

        // With m_Speed 1, a full grow-and-shrink cycle takes two seconds.
        m_Timer += (m_UnscaleTime ? TimeManager.UnscaledDeltaTime : TimeManager.TimeDeltaTime) * m_Speed * m_Sign;

        if (m_Timer > 1.0F)
        {
            m_Timer = 1.0F;
            m_Sign = -1.0F;
        }

        if (m_Timer < 0.0F)
        {
            m_Timer = 0.0F;
            m_Sign = 1.0F;
        }

        m_Tf.localScale = Vector3.Lerp(TransEx.V3One, m_MaxSize , m_Timer);

    }
}
