using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A place to take cover in the hallway, linked to its left and right neighbours. A point held by
/// an enemy is not free; when it is freed it lights up and raises PointFreeEvent.
/// </summary>
public class CoverPoint : MonoBehaviour
{
    public CoverType type;
    public CoverPoint LeftNode;
    public CoverPoint RightNode;
    public bool CanReturnToParentNode;

    [SerializeField] private bool m_IsFreePoint = true;
    [SerializeField] private GameObject m_Highlight;

    public event UnityAction PointFreeEvent;

    public Transform selfTransform
    {
        get { return transform; }
    }

    public bool IsFreePoint
    {
        get { return m_IsFreePoint; }
    }

    public void SetFreePoint()
    {
        m_IsFreePoint = true;
        m_Highlight.SetActive(true);
        if (PointFreeEvent != null)
            PointFreeEvent();
    }

    public void DeactivateHighlight()
    {
        m_Highlight.SetActive(false);
    }
}
