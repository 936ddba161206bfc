using UnityEngine;

/// <summary>
/// Zed in the tutorial: while enabled he keeps following the player.
/// </summary>
public class ZedTutorialAI : MonoBehaviour
{
    private CharacterInfo m_Character;

    private void Awake()
    {
        m_Character = GetComponent<CharacterInfo>();
    }

    private void Update()
    {
        if (m_Character.AI.GetTarget != Player.Info.TF)
        {
            m_Character.AI.HuntTarget = true;
            m_Character.AI.SetTarget(Player.Info.TF);
        }
    }

    private void OnDisable()
    {
        m_Character.AI.Stop();
    }
}
