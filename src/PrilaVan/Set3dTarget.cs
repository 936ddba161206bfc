/*
 * Shows a 3D arrow prefab, loaded from Resources, as a child of this object. The arrow is created
 * on enable by a percentage roll and hidden when the attached Healther dies. The OnDeath
 * subscription made in Awake is undone in OnDestroy.
 */
using UnityEngine;

namespace PrilaVan
{
    public class Set3dTarget : MonoBehaviour
    {
        private GameObject arrow;
        private Healther healther;

        [SerializeField]
        private bool ActiveTarget = true;
        [SerializeField]
        private bool RandomActive = false;
        [SerializeField]
        private Vector3 Offset;
        [SerializeField]
        int procentRandom = 50;

        private void Awake()
        {
            healther = GetComponent<Healther>();

            if (healther)
            {
                healther.OnDeath += OnDeath;
            }
        }

        private void OnEnable()
        {
            // The roll only happens while no arrow exists. A failed roll leaves arrow null, so the
            // next enable rolls again. Once an arrow exists it is only reshown.
            if (!arrow)
            {
                // Range(0, 101) yields 0 to 100. With procentRandom at 50, 51 of the 101 values
                // pass. Both ActiveTarget and RandomActive must be on for any arrow to appear.
                if (ActiveTarget && RandomActive && Random.Range(0, 101) <= procentRandom)
                {
                    arrow = (GameObject)Instantiate(Resources.Load("3DArrowTarget"));
                    arrow.transform.SetParent(transform);
                }
            }
            else
            {
                if (arrow)
                {
                    arrow.SetActive(true);
                }
            }
          
        }

        private void OnDeath(GameObject obj)
        {
            if (arrow)
            {
                arrow.SetActive(false);               
            }
        }

        /// <summary>
        /// Has no effect until an arrow exists.
        /// </summary>
        public void SetActiveArrow(bool value)
        {
            if (arrow)
            {
                arrow.SetActive(value);
            }
        }

        private void OnDestroy()
        {
            if (healther)
            {
                healther.OnDeath -= OnDeath;
            }
        }
    }
}
