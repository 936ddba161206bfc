/*
 * Turns move axes and a view rotation into movement input for one character, and switches that
 * character between user and AI control. Init hooks the jump and crouch buttons and binds a target
 * through SetTarget. The target's AI events then flip isActive the opposite way to the AI.
 * ManualControl is meant to run each frame. It returns early while user control is off; otherwise
 * it runs the movement controller and writes the next MoveDir, RotDir and LinearMove into the
 * shared InputThirdCharacter.
 */
using UnityEngine;

public class ThirdPersonUserControl {

    private CharacterInfo character;
    private ThirdPersonCharacter moveControl;

    private bool isActive;

    public void Init(CharacterInfo _char)
    {
        // These are static events: the handlers are taken off first, so a repeated Init subscribes
        // them once. Release takes them off when the owner is destroyed.
        Release();
        UserInterfaceCallback.ClickJump += OnClickJump;
        UserInterfaceCallback.ClickCrouch += OnClickCrouch;
        SetTarget(_char);
    }

    public void Release()
    {
        UserInterfaceCallback.ClickJump -= OnClickJump;
        UserInterfaceCallback.ClickCrouch -= OnClickCrouch;
    }
    /// <summary>
    /// Установить цель
    /// </summary>
    /// <param name="_char"></param>
    public void SetTarget(CharacterInfo _char)
    {
        // Rebinding the same character returns here, so its AI handlers are not added a second
        // time.
        if (this.character == _char) return;
        if (character != null)
        {
            character.AI.WasActive -= OnActiveAI;
            character.AI.WasDeactive -= OnDeactiveAI;
        }
        character = _char;
        moveControl = _char.MoveControl;
        character.AI.WasActive += OnActiveAI;
        character.AI.WasDeactive += OnDeactiveAI;
    }

    /// <summary>
    /// Прыжок!
    /// </summary>
    private void OnClickJump()
    {
        // Jumping always clears crouch, so the character never jumps from a crouch.
        moveControl.IsJump = true;
        moveControl.IsCrouch = false;
    }

    /// <summary>
    /// Присесть
    /// </summary>
    private void OnClickCrouch()
    {
        moveControl.IsCrouch = !moveControl.IsCrouch;
    }

    /// <summary>
    /// // когда AI стал активным
    /// </summary>
    private void OnActiveAI()
    {
        // Both AI handlers ignore events while the character's GameObject is inactive, so a hidden
        // character keeps its current control mode.
        if (character !=null && character.GO.activeSelf)
        {
            Active(false);
        }
    }
    /// <summary>
    /// // когда AI перестал быть активным
    /// </summary>
    private void OnDeactiveAI()
    {
        if (character !=null && character.GO.activeSelf)
        {
            Active(true);
        }
    }
    /// <summary>
    /// Ставим, описываем новое състояние
    /// </summary>
    /// <param name="state"></param>
    public void Active(bool state)
    {
        isActive = state;
        if (!state)
        {
            // Only switching to AI sets the animation damping; turning user control on leaves the
            // damping as it was.
            moveControl.Input.DampAnim = 0.03f;
        }
    }

    public void ManualControl(Vector2 move, Quaternion rot)
    {
		// Once the AI leaves NoActive, user control drops out here and stays off until
		// Active(true) is called again.
		if (isActive) isActive = (character.AI.State == ImprovedAICharacterControl.AIStateControl.NoActive);

        if (!isActive) return;
        moveControl.PrepareToMove();

        InputThirdCharacter input = moveControl.Input;

        // Присесть по напряжкам клавишы "C"
        if (Input.GetKeyDown(KeyCode.C)) moveControl.IsCrouch = !moveControl.IsCrouch;

        // если ставим кайфушные анимки
        if (!input.MatchTarget)
        {
            // This reads the MoveDir written at the end of the previous call. Below 0.01 (a length
            // under 0.1), any leftover DeltaMove is zeroed before Move().
            float sqrMagnitude = input.MoveDir.x * input.MoveDir.x + input.MoveDir.z * input.MoveDir.z;
            if (sqrMagnitude < 0.01f) input.DeltaMove = TransEx.V3Zero;
        }
        moveControl.Move();

        Vector2 inputAxis = new Vector2();
        inputAxis.x = move.x;
        inputAxis.y = move.y;

        // Forward and right come from the given rotation, so the stick is read relative to that
        // view.
        Vector3 forwardRotation = rot * TransEx.V3Forward;
        Vector3 rightRotation = rot * TransEx.V3Right;
        if (moveControl.MoveType == CharacterMoveType.Linear)
        {
            // Example: with an identity rotation and move (0.5, 0.5), MoveDir is (0.5, 0, 0.5) and
            // the square is 0.5.
            input.MoveDir.x = forwardRotation.x * inputAxis.y + rightRotation.x * inputAxis.x;
            input.MoveDir.z = forwardRotation.z * inputAxis.y + rightRotation.z * inputAxis.x;

            input.RotDir.x = input.MoveDir.x;
            input.RotDir.z = input.MoveDir.z;

            var sqrMagnitude = input.MoveDir.x * input.MoveDir.x + input.MoveDir.z * input.MoveDir.z;

            TypeLinearMove linearMove;
            // Squares up to 0.01 are Idle, below WalkSqr are Walk, and above it are Run. A square
            // exactly equal to WalkSqr falls to Idle.
            if (sqrMagnitude > 0.01f)
            {
                if (sqrMagnitude > 0 && sqrMagnitude < CommonCharacterInfo.WalkSqr)
                    linearMove = TypeLinearMove.Walk;
                else if (sqrMagnitude > CommonCharacterInfo.WalkSqr)
                    linearMove = TypeLinearMove.Run;
                else
                    linearMove = TypeLinearMove.Idle;
            }
            else
                linearMove = TypeLinearMove.Idle;

            moveControl.Input.LinearMove = (int)linearMove;
        }
        else
        {
            // In the other move type the body faces the view's forward direction while MoveDir
            // strafes, and the gait is always set to Walk.
            input.RotDir.x = forwardRotation.x;
            input.RotDir.z = forwardRotation.z;
            if (!moveControl.Input.UseRotDir)
            {
                Vector3 euler = rot.eulerAngles;
                // Only the yaw is kept, so looking up or down does not tilt the body.
                euler.x = euler.z = 0;

                input.TargetRotate = Quaternion.Euler(euler);
            }
            input.MoveDir.x = forwardRotation.x * inputAxis.y + rightRotation.x * inputAxis.x;
            input.MoveDir.z = forwardRotation.z * inputAxis.y + rightRotation.z * inputAxis.x;
            // если не считаем rot
            moveControl.Input.SmoothRot = false;
            // если ходим в линейной атаке
            moveControl.Input.LinearMove = (int)TypeLinearMove.Walk;
        }
    }

    /// <summary>
    /// User control is turned on even when no character is bound.
    /// </summary>
    public void SetUserControl()
    {
        // если в герое что-то есть
        if (character != null && character.gameObject != null)
        {
            character.AI.Active(false);
        }
        Active(true);
    }

    public void SetAIControl()
    {
        character.AI.Active(true);
        Active(false);
    }
}
