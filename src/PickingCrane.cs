using System;
using UnityEngine;

/// <summary>
/// A crane whose arrow turns around its mast and whose magnet goes up and down under it. The
/// magnet picks up the box it touches and carries it until dropped.
/// </summary>
public class PickingCrane : MonoBehaviour
{
    public Transform Arrow;
    public Transform Magnet;
    /// <summary>Metres per second for a lift of 1.</summary>
    public float LiftSpeed = 3;
    /// <summary>Degrees per second for a turn of 1.</summary>
    public float TurnSpeed = 30;

    public event Action OnPickedUp;

    private Quaternion startArrow;
    private Vector3 startMagnet;
    private Rigidbody cargo;

    /// <summary>The magnet's height under the arrow: negative downwards.</summary>
    public float MagnetHeight { get { return Magnet.localPosition.y; } }

    private void Awake()
    {
        startArrow = Arrow.localRotation;
        startMagnet = Magnet.localPosition;
    }

    /// <summary>
    /// The arrow's turn from its start, 0 to 360 degrees.
    /// </summary>
    public float GetArrowDeviation()
    {
        float angle = (Arrow.localEulerAngles.y - startArrow.eulerAngles.y) % 360;
        return angle < 0 ? angle + 360 : angle;
    }

    public void Move(float lift, float turn)
    {
        Magnet.localPosition += Vector3.up * lift * LiftSpeed * Time.deltaTime;
        Arrow.Rotate(0, turn * TurnSpeed * Time.deltaTime, 0);
    }

    public void MagnetInteraction(Rigidbody box)
    {
        if (cargo != null || box == null)
        {
            return;
        }
        cargo = box;
        cargo.isKinematic = true;
        cargo.transform.SetParent(Magnet, true);
        if (OnPickedUp != null)
        {
            OnPickedUp();
        }
    }

    public void Drop()
    {
        if (cargo == null)
        {
            return;
        }
        cargo.transform.SetParent(null, true);
        cargo.isKinematic = false;
        cargo = null;
    }

    public void Reset()
    {
        Arrow.localRotation = startArrow;
        Magnet.localPosition = startMagnet;
    }
}
