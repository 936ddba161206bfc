using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Структура данных о столкновении
/// </summary>
public struct HitInfo
{
    #region FIELDS

    /// <summary>
    /// Куда попали?
    /// </summary>
    public RaycastHit Hit;

    /// <summary>
    /// Направление до столкновения
    /// </summary>
    public Vector3 Direction;

    /// <summary>
    /// Точка столкновения
    /// </summary>
    public Vector3 Position;

    /// <summary>
    /// Силы от столкновения
    /// </summary>
    public float LogicImpulse;

    /// <summary>
    /// Объект по которому ударили
    /// </summary>
    public GameObject Target;
    /// <summary>
    /// Объект который ударил
    /// </summary>
    public GameObject Subject;

    /// <summary>
    /// Часть объекта которую задели
    /// </summary>
    public GameObject PartTarget;

    #endregion

    #region STRUCT
    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="subject">Объект который ударил</param>
    /// <param name="hit">Столкновение</param>
    /// <param name="dir">Направление до столкновения</param>
    /// <param name="impulse">Сила удара</param>
    public HitInfo(GameObject subject, ref RaycastHit hit, ref Vector3 dir, float impulse)
    {
        // hit and dir are passed by ref but only read.
        Hit = hit;
        Direction = dir;
        LogicImpulse = impulse;

        // Заполняем нужные поля
        Position = hit.point;
        // hit.transform is the Rigidbody's transform when the collider has one, otherwise the
        // collider's own, so Target may be a parent of PartTarget.
        Target = hit.transform.gameObject;
        Subject = subject;
        // This is the collider actually struck, and ManagerEffects passes it on as the hit part.
        PartTarget = hit.collider.gameObject;
    }
    #endregion
}

/// <summary>
/// Класс-утилита для сравнения столкновений
/// </summary>
public class HitsUtility : IComparer<RaycastHit>
{
    #region STATIC

    /// <summary>
    /// Статический компаратор для сравнения столкновений по расстоянию
    /// </summary>
	public static IComparer<RaycastHit> CompareByDistance = new HitsUtility();
    #endregion

    #region PUBLIC_METHODS

    /// <summary>
    /// Метод для сравнения 2-ух стокновений
    /// </summary>
    /// <param name="x">Первое столкновение</param>
    /// <param name="y">Второе столкновение</param>
    /// <returns></returns>
    public int Compare(RaycastHit x, RaycastHit y)
    {
        // Sorts ascending, nearest hit first: distances 5, 1.5, 3 become 1.5, 3, 5. It suits
        // Array.Sort on Physics.RaycastAll results, which come unordered.
        return x.distance.CompareTo(y.distance);
    }

    #endregion
}
