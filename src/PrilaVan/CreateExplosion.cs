/*
 * Spawns one or more explosions at this object after a start delay, one per coroutine run, each
 * later one waiting m_Delay. Without a prefab the shared effect controller makes the explosion;
 * with one, a child copy is activated and destroyed after five seconds.
 */
using System.Collections;
using UnityEngine;

namespace PrilaVan
{
    public class CreateExplosion:MonoBehaviour
    {
        [SerializeField] private GameObject ExplosionPrefab;

        [SerializeField] private int m_Count = 1;
        [SerializeField] private float m_StartDelay;
        [SerializeField] private float m_Delay;
        private Transform m_Me;
        void Start()
        {
            m_Me = transform;
            m_Count--;
            StartCoroutine(Create(m_StartDelay));
        }

        private IEnumerator Create(float delay)
        {
            yield return new WaitForSeconds(delay);
            if (!ExplosionPrefab)
                VisualEffectController.AddExplosion(new DefaultParameters(m_Me.position,m_Me.rotation));
            else
            {
                var go = Instantiate(ExplosionPrefab, transform.position, Quaternion.identity, transform);
                go.SetActive(true);
                Destroy(go, 5);
            }
            // Start and this line both decrement the count. With m_Count 3 that gives 2, then 1
            // (repeat), then 0 (stop), so two explosions. A count of 1 or 2 gives one.
            if (--m_Count > 0)
                StartCoroutine(Create(m_Delay));
        }
    }
}
