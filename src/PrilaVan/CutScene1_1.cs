/*
 * Start teleports the player to a marker, pins the wanted level at exactly 3 stars by setting max,
 * min and current to 3, and raises CutsceneBomj. End releases the pin: max becomes StarsCount, min
 * 0 and current 0.
 */
using UnityEngine;

namespace PrilaVan
{
    public class CutScene1_1 : MonoBehaviour
    {
        [SerializeField]
        private Transform m_PlayerPosition;

        public static event System.Action CutsceneBomj;

        private void Start()
        {
            Tutorial.CharacterHelper.Teleport(m_PlayerPosition);
            ControllerMiscPolice.I.MaxStar = 3;
            ControllerMiscPolice.I.MinStar = 3;
            ControllerMiscPolice.I.Stars = 3;

            if (CutsceneBomj != null)
                CutsceneBomj();
        }

        public void End()
        {
            ControllerMiscPolice.I.MaxStar = ControllerMiscPolice.StarsCount;
            ControllerMiscPolice.I.MinStar = 0;
            ControllerMiscPolice.I.Stars = 0;
        }
    }


}
