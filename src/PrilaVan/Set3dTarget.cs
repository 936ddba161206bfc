using UnityEngine;

namespace PrilaVan
{
    /// <summary>
    /// Optional 3D arrow over this object, hidden when its Healther dies.
    /// </summary>
    public class Set3dTarget : MonoBehaviour
    {
        private GameObject go;
        private Healther papa;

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
            papa = GetComponent<Healther>();

            if (papa)
            {
                // Subscribed here and removed in OnDestroy, so the handler never outlives this
                // component.
                papa.OnDeath += OnDeath;
            }
        }

        private void OnEnable()
        {
            // The roll only happens while no arrow exists. A failed roll leaves go null, so the
            // next enable rolls again. Once an arrow exists it is only reshown.
            if (!go)
            {
                // Both flags must be true. Random.Range with ints excludes 101, so the roll is
                // 0..100. With procentRandom 50 the chance is 51 in 101, about 50.5%.
                if (ActiveTarget && RandomActive && Random.Range(0, 101) <= procentRandom)
                {
                    go = (GameObject)Instantiate(Resources.Load("3DArrowTarget"));
                    go.transform.SetParent(transform);
                }
            }
            else
            {
                if (go)
                {
                    go.SetActive(true);
                }
            }
          
        }

        private void OnDeath(GameObject obj)
        {
            if (go)
            {
                go.SetActive(false);               
            }
        }

        public void SetActiveArrow(bool value)
        {
            if (go)
            {
                go.SetActive(value);
            }
        }

        private void OnDestroy()
        {
            if (papa)
            {
                papa.OnDeath -= OnDeath;
            }
        }
    }
}
