using UnityEngine;

/// <summary>
/// Spawns a vehicle prefab as a child and hands it to the PrilaVan.GetIn on this object. That GetIn
/// must exist when the prefab has a VehicleInfo.
/// </summary>
public class PrefabSpawnerForGetin : MonoBehaviour
{
    [SerializeField]
    private GameObject m_Prefab;

    private VehicleInfo m_Car;

    private void Awake()
    {
        var go = Instantiate(m_Prefab, transform.position, transform.rotation);
        go.transform.SetParent(this.transform);

        m_Car = go.GetComponent<VehicleInfo>();

        if (m_Car != null)
        {
            GetComponent<PrilaVan.GetIn>().SetTarget(m_Car);
        }

    }

    public VehicleInfo GetCar()
    {
        return m_Car;
    }

}
