/*
 * Bot mission that retunes the spawned truck's GtaStyleCarController after base Start. Each frame,
 * after base Update, it sets the truck's layer to 27.
 */
using UnityEngine;

namespace PrilaVan
{
    public class ZedRideToStoarge : IBotMission
    {
        [SerializeField] PrefabSpawnerForGetin Truck;

        GtaStyleCarController gta;

        protected void Start()
        {
            base.Start();
            gta = Truck.GetCar().GetComponent<GtaStyleCarController>();
            gta.engineTorque = 2000;
            gta.maxEngineRPM = 4000;
            gta.MinEngineRPM = 2000;
            gta.steerAngle = 90;
            gta.minspeedMaxSteerAngle = 90;
        }

        protected void Update()
        {
            base.Update();
            gta.gameObject.layer = 27;
        }
    }
}
