using UnityEngine;

/// <summary>
/// Force scales Direction, so the applied magnitude is its length times Force. For example,
/// Direction (0,0,2) with Force 10 gives (0,0,20).
/// </summary>
public  sealed class PhysicsForceEffect : MyEffect
{
    #region FIELDS

    /// <summary>
    /// Сила
    /// </summary>
    public float Force;

    /// <summary>
    /// Режим действия силы
    /// </summary>
    public ForceMode Mode;

    #endregion

    #region PUBLIC_METHODS

    /// <summary>
    /// Метод для установки силы
    /// </summary>
    /// <param name="receiver">Приемник силы</param>
    public void SetForce(IPhysicsForceReceiver receiver)
    {
        // Если цель существует и может принимать силовой эффект
        if (receiver != null && receiver.CanSetForce)
            // ...наносим эффект
            receiver.SetForceAtPosition(Direction * Force, Position, Mode);
    }
    #endregion
}
