using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Applies hit effects only while enabled, because CreateHit is subscribed in OnEnable and removed
/// in OnDisable. For each hit it passes the projectile's effects and the struck collider to the
/// target's effect receiver. It quietly returns if the subject or target is gone, the subject has
/// no IEffectDealer, the target has no IReceiver, or the receiver refuses effects.
/// </summary>
public class ManagerEffects : MonoBehaviour
{
    #region VARIABLES

    // Присваиваем статический объект
    public static ManagerEffects I;

    #endregion
    #region UNITY_METHODS

	/// <summary>
	/// A later instance overwrites I.
	/// </summary>
	void Awake()
    {
        // Присваиваем статический объект
        I = this;
    }

    /// <summary>
    /// Метод для подписки и отписки на события
    /// </summary>
    void OnEnable()
    {
        // Подключаем метод создания эффекта
        ManagerHits.CreateHit += OnCreateHit;
    }

    /// <summary>
    /// Метод для подписки и отписки на события
    /// </summary>
    void OnDisable()
    {
        // Отключаем метод создания эффекта
        ManagerHits.CreateHit -= OnCreateHit;
    }
    #endregion

    /// <summary>
    /// Хит события
    /// </summary>
    /// <param name="projHit">Информация о хите</param>
    void OnCreateHit(HitInfo projHit)
    {
        //  Если цели нет или объекта ударившего нет...
        if (projHit.Subject == null || projHit.Target == null)
            // ... выходим из метода
            return;

        // Получаем от проджектайла эффекты
        var sourceEffect = projHit.Subject.GetComponent< IEffectDealer>();
        //  Если эффект не найден...
        if (sourceEffect == null) return;
        /// Получаем приемник
        var receiver = projHit.Target.GetComponent<IReceiver>();
        //  Если приемник не найден...
        if (receiver == null) return;
        /// Получаем приемник эффекта
        var effectReceiver = receiver.EffectReceiver;
        //  Если приемник не найден или не может принимать эффекты...
        if (effectReceiver == null || !effectReceiver.CanTakeEffects)
            //  ... выходим из метода
            return;
        // Передаем эффект и часть цели которую задели
        effectReceiver.SetEffects(sourceEffect.Effects, projHit.PartTarget);

    }

    /// <summary>
    /// Метод для создания эффектов через объект-создатель
    /// </summary>
    /// <param name="dealer">объект-создатель</param>
    /// <param name="pos">Позиция</param>
    /// <param name="dir">Направление</param>
    /// <param name="target">Цель</param>
    public void CreateEffects(IEffectDealer dealer, ref Vector3 pos, ref Vector3 dir, GameObject target)
    {
    }

    /// <summary>
    /// Метод для создания эффектов
    /// </summary>
    /// <param name="effects">эффекты</param>
    /// <param name="pos">Позиция</param>
    /// <param name="dir">Направление</param>
    /// <param name="target">Цель</param>
    public void CreateEffects(MyEffect[] effects, ref Vector3 pos, ref Vector3 dir, GameObject target)
    {
    }

}
