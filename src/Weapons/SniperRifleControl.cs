/*
 * Runs the first-person sniper scope. Setting State switches between the main camera and the scope
 * camera and aims the right-hand weapon's view at the scope. It also saves or restores the
 * free-look turn speed, restyles HUD buttons and then notifies OnChangeState. ClickAim toggles
 * between On and Off. While the state is On, each ManualUpdate call tilts the scope, slows turning
 * by zoom and raycasts for targets. The slider, ChangeZoom and ChangeMultiplierZoom keep field of
 * view and the zoom multiplier in step.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Weapons
{
    public sealed class SniperRifleControl : MonoBehaviour
    {
        public Sprite AimOn;
        public Sprite AimOff;
        public Camera MainCamera;
        public Camera FirstCamera;
        Transform FirstCameraTransform;
        public PlayerCrosshair Crosshair;
        public TargetCrosshair TargetCrosshair;
        public SniperRifleUI SniperRifleUI;
        public Action<RaycastHit[]> OnTarget = (rh) => { };
        public UnityEngine.Events.UnityAction<SniperControlState> OnChangeState;
        /// <summary>
        /// Holds the instance whose Awake ran last.
        /// </summary>
        public static SniperRifleControl I = null;
        SniperControlState state;

        public SniperControlState State
        {
            get { return state; }
            set
            {
                // Assigning the current value does nothing, so OnChangeState fires only on a real
                // change.
                if (state == value)
                    return;
                state = value;
                switch (state)
                {
                    case SniperControlState.Off:
                        enabled = false;
                        OffViewAim(true);
                        GameObject offWeaponObject;
                        if (PlayerController.I.PlayerTarget.Inventory.Slots.GetSlot((int)ClothesSlotType.RIGHTHAND, out offWeaponObject))
                        {
                            PropertiesWeapon w = offWeaponObject.GetComponent<PropertiesWeapon>();
                            if (w != null) w.ViewControl.TargetAim = null;
                        }

                        FreeLookCam.I.Smoothly = true;
                        // Restores the turn speed that was captured when On was entered.
                        FreeLookCam.I.TurnSpeed = savedTurnSpeed;

                        var offPanel = UIGamePanel.I;

                        offPanel.AttackButton.ShowButton(ButtonAttack.Sniper, false);
                        offPanel.MoveJoystick.Show();

                        // Off gives the Char and Sniper buttons, and the aim button, distinct
                        // released and pressed sprites again.
                        offPanel.AttackButton.SetSprites(ButtonAttack.Char, offPanel.AttackButton.ShootOff, offPanel.AttackButton.ShootOn);
                        offPanel.AttackButton.SetSprites(ButtonAttack.Sniper, offPanel.AttackButton.ShootOff, offPanel.AttackButton.ShootOn);

                        offPanel.ButtonsCharControl.SetSprites(UIGamePanel.ButtonAim, AimOff, AimOn);

                        break;
                    case SniperControlState.On:
                        enabled = true;
                        OffViewAim(false);
                        // Combat targets the crosshair's aim point for as long as the scope is
                        // used.
                        PlayerController.I.PlayerTarget.CombatControl.Target = PlayerCrosshair.Instance.AIMPOINT;
                        GameObject onWeaponObject;
                        if (PlayerController.I.PlayerTarget.Inventory.Slots.GetSlot((int)ClothesSlotType.RIGHTHAND, out onWeaponObject))
                        {
                            PropertiesWeapon w = onWeaponObject.GetComponent<PropertiesWeapon>();
                            if (w != null) w.ViewControl.TargetAim = FirstCameraTransform;
                        }

                        // Entering On always starts at the widest view: field of view MaxZoom and
                        // multiplier 1.
                        FirstCamera.fieldOfView = MaxZoom;
                        multiplierZoom = 1f;
                        FreeLookCam.I.Smoothly = false;
                        // The speed is captured here, before ManualUpdate starts scaling it by
                        // zoom.
                        savedTurnSpeed = FreeLookCam.I.TurnSpeed;

                        var onPanel = UIGamePanel.I;

                        onPanel.AttackButton.ShowButton(ButtonAttack.Sniper, true);
                        onPanel.MoveJoystick.Hide();

                        // Both the released and pressed sprites are set to the On graphic, so
                        // these buttons show it whether pressed or not.
                        onPanel.AttackButton.SetSprites(ButtonAttack.Char, onPanel.AttackButton.ShootOn, onPanel.AttackButton.ShootOn);
                        onPanel.AttackButton.SetSprites(ButtonAttack.Sniper, onPanel.AttackButton.ShootOn, onPanel.AttackButton.ShootOn);

                        onPanel.ButtonsCharControl.SetSprites(UIGamePanel.ButtonAim, AimOn, AimOn);

                        break;
                    case SniperControlState.Aim:
                        // Aim only enables the component and switches to the scope camera; the HUD
                        // and turn speed are left alone.
                        enabled = true;
                        OffViewAim(false);
                        break;
                }
                if (OnChangeState != null)
                    OnChangeState(state);

            }
        }
        public class SniperAimArgs : EventArgs
        {
            public SniperControlState State;
            public bool ChangeState;
        }
        /// <summary>
        /// Both values are field-of-view degrees; with 60 and 20, the largest multiplier is 60/20 =
        /// 3.
        /// </summary>
        [SerializeField] float MaxZoom = 60f;
        [SerializeField] float MinZoom = 20f;
        float minMultiZoom;
        float maxMultiZoom;
        float multiplierZoom = 1f;
        [SerializeField] float MaxAngleX = 45f;
        [SerializeField] float MinAngleX = 45f;
        [SerializeField] float MinAngleXForSensive = 1f;
        [SerializeField] float TurnSpeedX = 50f;
        float zoom;
        Vector3 oldEulersCamera;
        bool isEditor = false;
        private void OnValidate()
        {
            // Keeps both pitch limits within 0 to 89.99 degrees.
            if (MaxAngleX < 0) MaxAngleX = -MaxAngleX;
            if (MinAngleX < 0) MinAngleX = -MinAngleX;

            if (MaxAngleX > 89.99f) MaxAngleX = 89.99f;
            if (MinAngleX > 89.99f) MinAngleX = 89.99f;
        }
        void Awake()
        {
            I = this;

            FirstCameraTransform = FirstCamera.transform;

            minMultiZoom = 1f;
        }
        void OnClickModeButton()
        {

            State = state == SniperControlState.On ? SniperControlState.Off : SniperControlState.On;
        }
        void Start()
        {
            isEditor = false;

            SniperRifleUI.Init(this);

            UserInterfaceCallback.ClickAim += OnClickModeButton;

            State = SniperControlState.Off;
        }
        void OnDestroy()
        {
            UserInterfaceCallback.ClickAim -= OnClickModeButton;
        }
        float savedTurnSpeed;

        public void ManualUpdate(float moveDeltaForAngleX, float timeDelta)
        {
            if (State != SniperControlState.On)
                return;

            // Forces the aim input to 1 on every call made while On.
            PlayerController.I.PlayerTarget.CombatControl.InputData.Aim = 1;
            // Turning slows as zoom grows; with a saved speed of 1.5 and a multiplier of 3, the
            // speed becomes 0.8 * 1.5 / 3 = 0.4.
            FreeLookCam.I.TurnSpeed = 0.8f * savedTurnSpeed / multiplierZoom;

            // The pitch step shrinks with zoom; TurnSpeedX 50, input 0.1 and multiplier 2 give 2.5
            // degrees.
            float deltaAngleX = TurnSpeedX * moveDeltaForAngleX / multiplierZoom;

            oldEulersCamera = FirstCameraTransform.localEulerAngles;
            float tmpEuler = oldEulersCamera.x + deltaAngleX;
            // Wraps the angle into 0 to 360, so -5 becomes 355.
            tmpEuler -= (float)Math.Floor(tmpEuler / 360f) * 360f;

            // Angles below 180 tilt downward and are capped at MinAngleX; those from 180 up are
            // capped at 360 - MaxAngleX. With both limits at 45, 50 becomes 45 and 300 becomes
            // 315.
            if (tmpEuler < 180f)
            {
                if (tmpEuler >= MinAngleX)
                {
                    tmpEuler = MinAngleX;
                }
            }
            else if (tmpEuler < 360f - MaxAngleX)
            {
                tmpEuler = 360f - MaxAngleX;
            }

            oldEulersCamera.x = tmpEuler;
            FirstCameraTransform.localEulerAngles = oldEulersCamera;

            RaycastHit[] hits = null;
            Debug.DrawRay(FirstCameraTransform.position, FirstCameraTransform.forward, Color.blue, 5000f);
            // RaycastAll gathers hits up to 1000 units along the scope's forward in no guaranteed
            // order, and OnTarget runs only when something was hit.
            hits = Physics.RaycastAll(FirstCameraTransform.position, FirstCameraTransform.forward, 1000f);
            if (hits.Length > 0)
                OnTarget(hits);
        }
        /// <summary>
        /// Ползунок Update
        /// </summary>
        public void OnSliderUpdate(float value)
        {
            // Scales the 0-to-1 slider to the multiplier range: 0.5 times 3 gives 1.5, or a field
            // of view of 40, and 0 clamps to 1.
            ChangeMultiplierZoom((MaxZoom / MinZoom) * value);
        }

        /// <summary>
        /// Меняем приближение только на приближение
        /// </summary>     
        public void ChangeZoom(float value)
        {
            SetZoom(value);
            // Derives the multiplier from the clamped field of view; 20 gives 1 + 40/20 = 3 and 60
            // gives 1.
            multiplierZoom = minMultiZoom + (MaxZoom - zoom) / MinZoom;
            SetZoomForUI();
        }

        /// <summary>
        /// Меняем приближение только на умножитель
        /// </summary> 
        public void ChangeMultiplierZoom(float value)
        {
            // Clamps to between 1 and 3, then sets the field of view to 60 / multiplier, so 2
            // gives 30.
            multiplierZoom = Mathf.Clamp(value, minMultiZoom, (MaxZoom / MinZoom));
            SetZoom(MaxZoom / multiplierZoom);
            SetZoomForUI();
        }
        void SetZoom(float value)
        {
            zoom = Mathf.Clamp(value, MinZoom, MaxZoom);
            FirstCamera.fieldOfView = zoom;
        }

        void SetZoomForUI()
        {
            SniperRifleUI.SetMultiplierZoom(multiplierZoom);

            // Inverts the slider mapping, multiplier * MinZoom / MaxZoom. Without the overrides
            // below, multiplier 1 would put the slider at 1/3 instead of 0.
            float sliderValue = (multiplierZoom * MinZoom) / MaxZoom;

            if (multiplierZoom == 1)
                sliderValue = 0;
            if (multiplierZoom == (MaxZoom / MinZoom))
                sliderValue = 1;

            SniperRifleUI.SetSliderValue(sliderValue);
        }
        void OpenRifleMode()
        {
            FirstCamera.fieldOfView = MaxZoom;
            multiplierZoom = 1f;

            State = SniperControlState.On;
        }
        void CloseRifleMode()
        {
            FirstCameraTransform.localRotation = TransEx.RotZero;
            FirstCamera.fieldOfView = MaxZoom;
            multiplierZoom = 1f;

            State = SniperControlState.Off;
        }
        void OffViewAim(bool isEnabled)
        {
            // True shows the main camera and both crosshairs, while false shows only the scope
            // camera; the checkpoint arrow follows whichever camera is active.
            MainCamera.enabled = isEnabled;
            FirstCamera.enabled = !isEnabled;
            if (CheckPointArrow.Instance != null)
                CheckPointArrow.Instance.SwitchCamera(isEnabled ? MainCamera : FirstCamera);
            Crosshair.enabled = isEnabled;
            TargetCrosshair.enabled = isEnabled;
        }
    }
}
