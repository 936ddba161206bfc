using UnityEngine;

namespace PrilaVan
{
    /// <summary>
    /// Clears the wrecks (objects tagged TagsData.WreckTag) from the city.
    /// </summary>
    public class WreckedVehiclesController : MonoBehaviour
    {
        public static WreckedVehiclesController I;

        private void Awake()
        {
            I = this;
        }

        public void Clear()
        {
            GameObject[] wrecks = GameObject.FindGameObjectsWithTag(TagsData.WreckTag);
            for (int i = 0; i < wrecks.Length; i++)
                Destroy(wrecks[i]);
        }
    }
}
