using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A screen marker over target as combatCam sees it, coloured while highlighted and hidden while
/// the target is behind the camera or gone.
/// </summary>
public class TargeterController : MonoBehaviour
{
    public Camera combatCam;
    public GameObject target;
    public bool highlighted;

    [SerializeField] private Image m_Image;
    [SerializeField] private AnimationsInCanvas m_Animation;
    [SerializeField] private Color m_NormalColor = Color.white;
    [SerializeField] private Color m_HighlightColor = Color.red;

    public void SetImageAnimation(bool state)
    {
        if (state)
            m_Animation.PlayAnim();
        else
            m_Animation.StopAnim();
    }

    private void LateUpdate()
    {
        if (target == null)
        {
            m_Image.enabled = false;
            return;
        }

        Vector3 screen = combatCam.WorldToScreenPoint(target.transform.position);
        m_Image.enabled = screen.z > 0f;
        m_Image.color = highlighted ? m_HighlightColor : m_NormalColor;
        transform.position = new Vector3(screen.x, screen.y, 0f);
    }
}
