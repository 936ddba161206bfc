using UnityEngine;

namespace PrilaVan
{
    /// <summary>
    /// One link of the mission chain: optional cutscene before, the mission, optional cutscene
    /// after.
    /// </summary>
    public class SubMission : MonoBehaviour
    {
        public CameraEffectCutScene Before;
        public Transform MissionRespawnPoint;
        public IMission Mission;
        public CameraEffectCutScene After;
        /// <summary>
        /// The story mission that this link is a part of, as its COMPLETE_MISSION names it.
        /// </summary>
        public int MissionID;

        public void SetLog(bool state)
        {
            // Does nothing while Mission is null.
            if (Mission != null)
            {
                Mission.SetLog(state);
                // Includes inactive objects and this object, so a Mission placed here also gets
                // SetLog a second time.
                var missions = GetComponentsInChildren<IMission>(true);

                for (int i = 0; i < missions.Length; i++)
                {
                    missions[i].SetLog(state);
                }
            }
        }
    }
}
