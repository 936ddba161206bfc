using UnityEngine;

namespace House
{
    /// <summary>
    /// Класс одежды дома
    /// </summary>
    public class HouseCloth : ClothModel, IHouseModel
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="type">Тип модели</param>
        public HouseCloth(ClothKinds type)
        {
            // Присваеваем тип одежды
            Kind = type;

            // Инициализируем в базовом классе
            Init();

            // Делаем модель доступной и видимой
            Available = Visible = 1;

        }

        /// <summary>
        /// Метод, который проверяет, возможно ли выбрать модель
        /// </summary>
        /// <param name="state">Флаг состояния</param>
        /// <returns>true / false</returns>
        public bool CanSelect(bool state)
        {
            // Получаем состояние модели
            var status = GetStatus();
            // Возвращаем результат
            return state && status == StatusModelHouse.CanUse || status == StatusModelHouse.Used && !state;
        }

        /// <summary>
        /// Метод, который выбирает текущую модель (надевает или снимает одежду)
        /// </summary>
        /// <param name="state">флаг состояния</param>
        /// <returns></returns>
        public bool Select(bool state)
        {
            //  Если можно выбрать...
            if (CanSelect(state))
            {
                // Надеваем или снимаем одежду
                PlayerController.I.ControlCloth.SetInSlot(Kind, state);

                // Reached only when CanSelect passed. Putting on needs CanUse and taking off needs
                // Used; && binds tighter than ||, so the check is (state && CanUse) || (Used &&
                // !state).
                return true;
            }
            else
            {
                // Unavailable clothes, putting on what is already worn, or removing what is not
                // worn all end here without touching the player.
                return false;
            }

        }

        /// <summary>
        /// Метод, который возвращает состояние модели
        /// </summary>
        /// <returns>Состояние модели</returns>
        public StatusModelHouse GetStatus()
        {
            // Если недоступно...
            if (Available == 0)
                // ... модель недоступна
                return StatusModelHouse.Unavailable;
            //  Если существует и одето...
            if (IsUsed())
                // ... используется
                return StatusModelHouse.Used;

            // Available is checked before IsUsed, so an unavailable item reports Unavailable even
            // while worn.
            return StatusModelHouse.CanUse;
        }

        /// <summary>
        /// метод, который определяет одета ли одежда
        /// </summary>
        /// <returns></returns>
        public bool IsUsed()
        {
            // Read from the player on every call, never cached, so PlayerController.I must exist
            // whenever GetStatus or Select runs.
            return PlayerController.I.ControlCloth.GetClothDressStatus(Kind);
        }
    }
}
