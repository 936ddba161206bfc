using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owns the single list of live bullets. The static register and unregister calls reach it through
/// I.
/// </summary>
public class ControllerBullet : MonoBehaviour
{
    #region UNITY_METHODS

    /// <summary>
    /// Инициализация
    /// </summary>
    private void Awake()
    {
        // Если статик не нулл...
        if (I != null)
        {
            //  ... уничтожаем объект и выходим из метода
            Destroy(gameObject);

            return;
        }
        // Запихиваем статик
        I = this;
        init = true;
    }

    /// <summary>
    /// Метод для обновления состояния
    /// </summary>
    private void Update()
    {
        // Цикл по пулям
        for (int i = bullets.Count - 1; i >= 0; i--)
        {
        }
    }

    #endregion

    #region VARIABLES

    // Лист для вида пуль
    List<Projectile> bullets = new List<Projectile>();

    // Статик
    static ControllerBullet I;

    // Флаг инициализации
    static bool init;

    #endregion

    #region PUBLIC_METHODS

    /// <summary>
    /// Метод для регистрации пули
    /// </summary>
    public static void RegisterBullet(Projectile bullet)
    {
        /// Если не инициализирован, то выходим
        if (!init) return;
        /// Добавляем пулю в список
        I.bullets.Add(bullet);

    }

    /// <summary>
    /// Метод для снятия регистрации пули 
    /// </summary>
    /// <param name="bullet">Пуля</param>
    public static void UnRegisterBullet(Projectile bullet)
    {
        /// Если не инициализирован, то выходим
        if (!init) return;
        /// Удаляем пулю из списка
        int indexBullet=I.bullets.IndexOf(bullet);
        // IndexOf gives -1 for a bullet never registered or already removed, so unregistering
        // twice is harmless.
        if(indexBullet!=-1)
            I.bullets.RemoveAt(indexBullet);

    }
    #endregion

}
