using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools of blood and bullet-hit effects; a pooled object is free again once it is inactive.
/// </summary>
public class BulletHitPoolController : MonoBehaviour
{
    public static BulletHitPoolController I;

    [SerializeField] private GameObject m_BloodPrefab;
    [SerializeField] private GameObject m_HitPrefab;

    private readonly List<GameObject> m_Blood = new List<GameObject>();
    private readonly List<GameObject> m_Hits = new List<GameObject>();

    private void Awake()
    {
        I = this;
    }

    /// <summary>
    /// Returns an inactive blood object; the caller places and activates it.
    /// </summary>
    public GameObject GetBloodObjectFromPool()
    {
        return GetFromPool(m_Blood, m_BloodPrefab);
    }

    /// <summary>
    /// Shows a bullet hit at point on target, following it.
    /// </summary>
    public void Hit(Transform point, GameObject target)
    {
        GameObject hit = GetFromPool(m_Hits, m_HitPrefab);
        hit.transform.SetParent(target.transform, true);
        hit.transform.position = point.position;
        hit.transform.rotation = point.rotation;
        hit.SetActive(true);
    }

    private GameObject GetFromPool(List<GameObject> pool, GameObject prefab)
    {
        for (int i = 0; i < pool.Count; i++)
        {
            if (pool[i] != null && !pool[i].activeSelf)
                return pool[i];
        }

        GameObject obj = Instantiate(prefab);
        obj.SetActive(false);
        pool.Add(obj);
        return obj;
    }
}
