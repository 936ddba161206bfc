using UnityEngine;

/// <summary>
/// Scene singleton: Awake stores the instance in I, so a later copy replaces an earlier one. Active
/// forwards to GarageController only when it exists. SetActiveQuest only switches objects on, and
/// every array entry must be assigned or the loop throws.
/// </summary>
public class ControllerInteractiveObjects : MonoBehaviour
{
    #region VARIABLES

    // Статический объект, для обращения к нему из других классов
    public static ControllerInteractiveObjects I;

    // Массив объектов, в который все попадает в инспекторе
    [SerializeField]
    GameObject[] InteractiveObjs;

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
    /// Метод, который включает / выключает гараж / оружейку
    /// </summary>
    /// <param name="state">true / false</param>
    public void Active(bool state)
    {
        // Если комп существует...
        if (GarageController.I != null)
            // ... передаем состояние
            GarageController.I.Active(state);
    }

    /// <summary>
    /// Метод для активации объектов стрельбища
    /// </summary>
    public void SetActiveQuest()
    {
        /// Пробегаем циклом по объектам 
        for (int i = 0; i < InteractiveObjs.Length; i++)
        {
            // Включаем объект
            InteractiveObjs[i].SetActive(true);

        }

    }



    #endregion
}
