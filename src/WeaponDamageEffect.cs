using UnityEngine;

public class WeaponDamageEffect : DamageEffect
{
    #region FIELDS

    /// <summary>
    /// Вид оружия
    /// </summary>
    public WeaponsKinds Kind;

    /// <summary>
    /// Эффект
    /// </summary>
    public WeaponHitEffect HitEffect;

    #endregion


    #region CONSTRUCTORS

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="kind">Вид оружия</param>
    /// <param name="hitEffect">Эффект</param>
    /// <param name="dmg">Количество урона</param>
    /// <param name="time">Время ожидания</param>
    public WeaponDamageEffect(WeaponsKinds kind, WeaponHitEffect hitEffect, float dmg, float time=-1)
    {
        Kind = kind;
        HitEffect = hitEffect;
        Damage = dmg;
       // WaitTime is -1 when no time is given. This constructor never sets Type or TypeEffect, so
       // both stay 0.
       WaitTime = time;
    }
    #endregion
}
