using UnityEngine;

namespace PrilaVan
{
    /// <summary>
    /// Shop tutorials started by the story missions on the first shop entry: each one switches on
    /// its tutorial object.
    /// </summary>
    public class KostylForTutorial : MonoBehaviour
    {
        public static KostylForTutorial I;

        [SerializeField] private GameObject m_WeaponRifleTutor;
        [SerializeField] private GameObject m_WeaponShotgunTutor;
        [SerializeField] private GameObject m_ClothTutor;

        private void Awake()
        {
            I = this;
        }

        public void StartWeaponRifleTutor()
        {
            m_WeaponRifleTutor.SetActive(true);
        }

        public void StartWeaponShotgunTutor()
        {
            m_WeaponShotgunTutor.SetActive(true);
        }

        public void StartClothTutor()
        {
            m_ClothTutor.SetActive(true);
        }
    }
}
