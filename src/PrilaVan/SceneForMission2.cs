/*
 * Prepares the scene for the drive with Tommy: Start teleports the player, stops and despawns
 * traffic, police and pedestrians, and raises PlayerDriveTommy. The other methods play dialog 1/2
 * and expose two one-way flags, m_IsTommyRun and m_IsJZRun, which start false and are never
 * cleared here once set.
 */
using UnityEngine;

namespace PrilaVan
{
    public class SceneForMission2 : MonoBehaviour
    {
        public static event System.Action PlayerDriveTommy;

        [SerializeField] private Transform PlayerPosition;
        [SerializeField] private Transform TommyPosition;

        private bool m_IsTommyRun = false;
        private bool m_IsJZRun = false;

        void Start()
        {
            Tutorial.CharacterHelper.Teleport(PlayerPosition);
            TSTrafficSpawner.I.ActiveAllCars(false, true);
            FMPoliceController.SpawnStopAll(true);
            FMPoliceTraffic.StopSpawn(true);
            FMPoliceController.AllDespawn();
            FMPoliceTraffic.DespawnAll();
            // Mission2_3.StartMission turns both distance flags back on.
            WalkerMetaController.I.IsSpawningOnDistance = false;
            WalkerMetaController.I.IsDespawningOnDistance = false;
            WalkerMetaController.I.DespawnAll();
            if (PlayerDriveTommy != null) PlayerDriveTommy();
        }

        public void Dialog1()
        {
            MissionsDialogs.PlayDialog(1, 2, null);
        }

        public bool IsTommyRun()
        {
            return m_IsTommyRun;
        }

        public void SetTommyRun()
        {
            m_IsTommyRun = true;
        }

        public bool IsJZRun()
        {
            return m_IsJZRun;
        }

        public void SetJZRun()
        {
            m_IsJZRun = true;
        }

        void Update()
        {
        }
    }
}
