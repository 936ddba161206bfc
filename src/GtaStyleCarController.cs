using System;
using UnityEngine;

/// <summary>
/// Turns the driver's input into the vehicle's motion: gas accelerates (negative gas reverses),
/// brake and handbrake slow it down, steering turns the front wheels and the vehicle. The
/// traffic AI, while enabled, drives the vehicle instead. Speed is in km/h.
/// </summary>
public class GtaStyleCarController : MonoBehaviour
{
    [Serializable]
    public class Wheel
    {
        public WheelCollider WC;
    }

    public Wheel p_FrontLeft = new Wheel();
    public Wheel p_FrontRight = new Wheel();
    public Transform Chassis;

    public float engineTorque = 2500;
    public float maxEngineRPM = 6000;
    public float MinEngineRPM = 1000;
    public float MaxSpeed = 160;
    /// <summary>Front wheels' angle at full steer at top speed.</summary>
    public float steerAngle = 20;
    /// <summary>Front wheels' angle at full steer when standing.</summary>
    public float minspeedMaxSteerAngle = 45;
    public float WheelBase = 2.6f;
    public float FallAngle = 60;

    public float gasInput;
    public float brakeInput;
    public float steerInput;
    public float handbrakeInput;
    public bool CanControl = true;
    public bool DontTouchCurSteerAngle;
    /// <summary>Set while the player drives: input is read from the joystick.</summary>
    public bool UserControl;

    public float Speed { get; private set; }
    public float EngineRPM { get; private set; }

    private bool aiController;
    private bool repairNow;
    private Rigidbody rb;
    private TSTrafficAI ai;

    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
        ai = GetComponent<TSTrafficAI>();
    }

    private void FixedUpdate()
    {
        aiController = ai != null && ai.enabled;
        if (aiController)
        {
            return;
        }
        if (repairNow)
        {
            repairNow = false;
            AlignMoto();
        }
        if (UserControl && CanControl)
        {
            Vector2 input = MobileJoystick.I.MotionPoint;
            steerInput = input.x;
            gasInput = input.y;
        }
        float dt = Time.deltaTime;
        float steer = Mathf.Lerp(minspeedMaxSteerAngle, steerAngle, Mathf.Abs(Speed) / MaxSpeed) * steerInput;
        if (DontTouchCurSteerAngle)
        {
            steer = p_FrontLeft.WC.steerAngle;
        }
        else
        {
            p_FrontLeft.WC.steerAngle = p_FrontRight.WC.steerAngle = steer;
        }

        Speed = Mathf.Clamp(Speed + gasInput * engineTorque * 0.01f * dt, -MaxSpeed * 0.3f, MaxSpeed);
        float slow = ((gasInput == 0 ? 5f : 0f) + brakeInput * 10f + handbrakeInput * 30f) * dt;
        Speed = Speed > 0 ? Mathf.Max(0, Speed - slow) : Mathf.Min(0, Speed + slow);
        EngineRPM = MinEngineRPM + (maxEngineRPM - MinEngineRPM) * Mathf.Abs(Speed) / MaxSpeed;

        float metres = Speed / 3.6f;
        transform.Rotate(0, metres * dt * (float)Math.Tan(steer * Mathf.Deg2Rad) / WheelBase * Mathf.Rad2Deg, 0);
        transform.position += transform.forward * metres * dt;
        if (rb != null)
        {
            rb.velocity = transform.forward * metres;
        }
    }

    public void FullStop()
    {
        ResetInput();
        Speed = 0;
        if (rb != null)
        {
            rb.velocity = Vector3.zero;
        }
    }

    public void ResetInput()
    {
        gasInput = brakeInput = steerInput = handbrakeInput = 0;
    }

    public CarInputOutputData GetOutput()
    {
        return new CarInputOutputData
        {
            gasInput = gasInput,
            brakeInput = brakeInput,
            steerInput = steerInput,
            handbrakeInput = handbrakeInput,
            AIController = aiController,
            reverseGear = Speed < 0,
            speed = Mathf.Abs(Speed),
            engineRPM = EngineRPM,
            minEngineRPM = MinEngineRPM,
            canControl = CanControl,
            repairNow = repairNow
        };
    }

    /// <summary>
    /// Takes the inputs; repairNow sets the vehicle back on its wheels at the next step.
    /// </summary>
    public void SetInput(CarInputOutputData data)
    {
        gasInput = data.gasInput;
        brakeInput = data.brakeInput;
        steerInput = data.steerInput;
        handbrakeInput = data.handbrakeInput;
        CanControl = data.canControl;
        repairNow = data.repairNow;
    }

    public bool GetFall()
    {
        return Vector3.Angle(GetChassis().up, Vector3.up) > FallAngle;
    }

    public void AlignMoto()
    {
        transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);
    }

    public Transform GetChassis()
    {
        return Chassis != null ? Chassis : transform;
    }
}
