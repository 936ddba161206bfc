/*
 * Keeps a UI crosshair over a target's screen position. It shows only while the component is
 * enabled and a target is set, and LateUpdate moves it every frame.
 */
using UnityEngine;

/// <summary>
/// Shows the crosshair image over the locked target while enabled.
/// </summary>
public class TargetCrosshair : MonoBehaviour
{
    [SerializeField] private RectTransform crosshair;

    private Transform target;

    public void SetTarget(Transform tf)
    {
        target = tf;
        // Uses enabled, so a target set while disabled stays hidden until OnEnable.
        Show(enabled);
    }

    public void ClearTarget()
    {
        target = null;
        Show(false);
    }

    void OnEnable()
    {
        Show(true);
    }

    void OnDisable()
    {
        Show(false);
    }

    void LateUpdate()
    {
        if(target != null && crosshair != null && Camera.main != null)
        {
            crosshair.position = Camera.main.WorldToScreenPoint(target.position);
        }
    }

    private void Show(bool state)
    {
        if(crosshair != null)
        {
            crosshair.gameObject.SetActive(state && target != null);
        }
    }
}
