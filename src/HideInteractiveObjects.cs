using UnityEngine;

/// <summary>
/// Scene singleton set in Awake. Callers should check Can before using I.
/// </summary>
public class HideInteractiveObjects : MonoBehaviour
{
    #region PROPERTIES

    /// <summary>
    /// Свойство, определяющее возможность использовать этот класс в других классах
    /// </summary>
    public static bool Can
    {
        // This uses Unity's overloaded null check, so a destroyed instance counts as null even
        // though the static field still holds it.
        get { return I != null && I.gameObject != null; }
    }

    #endregion


    #region VARIABLES

    // Статический объект, для обращения к нему из других классов
    public static HideInteractiveObjects I;

    #endregion

    #region UNITY_METHODS

    /// <summary>
    /// Инициализация
    /// </summary>
    void Awake()
    {
        // Поскольку в данный момент мной планируется нахождение этого объекта
        // в единственном экземпляре на карте, то мы запихиваем в статическое поле
        // текущий экземпляр, к которому сможем обращаться из других классов
        I = this;
    }

    #endregion

    #region PUBLIC_METHODS

    /// <summary>
    /// Метод для скрытия интерактивных объектов (сейчас ничего не делает)
    /// </summary>
    /// <param name="state">true / false</param>
    public void HideObjs(bool state)
    {
    }

    #endregion
}
