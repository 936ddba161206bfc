using UnityEngine;

/// <summary>
/// Базовый класс уронового эффекта
/// </summary>
public class DamageEffect : MyEffect
{
    #region FIELDS

    /// <summary>
    /// Количество урона
    /// </summary>
    public float Damage;
    /// <summary>
    /// WaitTime and TypeEffect are only stored and SetDamage uses neither. TypeEffect is separate
    /// from the inherited Type.
    /// </summary>
    public float WaitTime;
    public int TypeEffect;
    #endregion

    #region PUBLIC_METHODS

    /// <summary>
    /// Метод для задания урона
    /// </summary>
    /// <param name="dr">Приемник урона</param>
    public void SetDamage(IDamageReceiver dr)
    {
        
        // Если цель существует и может получать урон
        if (dr != null && dr.CanDamage)
            // ...наносим урон
            dr.SetDamage(Damage, false,Subject, Owner);
    }

    #endregion

}
