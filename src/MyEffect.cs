using System;

using UnityEngine;


/// <summary>
/// Базовый класс эффекта
/// </summary>
public abstract class MyEffect:IEffectType
{
    #region FIELDS

    /// <summary>
    /// Количество типов эффектов
    /// </summary>
    public static readonly int CountTypeEffects = Enum.GetValues(typeof(TypeDefaultEffect)).Length;

    /// <summary>
    /// Тип эффекта
    /// </summary> 
    public int Type;

    /// <summary>
    /// Позиция
    /// </summary>
    public Vector3 Position;

    /// <summary>
    /// Направление
    /// </summary>
    public Vector3 Direction;

    /// <summary>
    /// Владелец
    /// </summary>
    public IOwner Owner;

    /// <summary>
    /// Субъект нанесения урона
    /// </summary>
    public GameObject Subject;

    #endregion
    #region METHODS

    /// <summary>
    /// Конструктор
    /// </summary>
    protected MyEffect() { }

    /// <summary>
    /// Метод для установки данных
    /// </summary>
    /// <param name="subject">Субъект</param>
    /// <param name="owner">Владелец</param>
    /// <returns></returns>
    public MyEffect Set(GameObject subject, IOwner owner)
    {
        Subject = subject;
        Owner = owner;
        // Returns this so an effect can be filled and passed on in one expression.
        return this;
    }
    #endregion

    #region IEffectType

    /// <summary>
    /// Свойство для получения типа эффекта
    /// </summary>
    public int EffectType
    {
        // Exposes the public Type field. The value is not checked against CountTypeEffects here.
        get { return Type; }
    }

    /// <summary>
    /// Метод для установки позиции и направления
    /// </summary>
    /// <param name="pos">Позиция</param>
    /// <param name="dir">Направление</param>
    public void Set(ref Vector3 pos, ref Vector3 dir)
    {
        // Vector3 is a struct, so the values are copied. Later changes to the caller's vectors do
        // not reach this effect, and pos and dir are never written.
        Position = pos;
        Direction = dir;
    }

    #endregion
}
