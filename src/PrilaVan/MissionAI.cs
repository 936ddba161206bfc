/*
 * Each frame while the behaviour is Follow, makes this character go after a target. On foot it
 * runs or walks; when the target drives it boards the target's vehicle as a passenger, and it gets
 * out when the target leaves. Start caches this object's CharacterInfo, which Follow, Shoot and
 * SetDesireSpeed use. The OutVehicle subscription is removed by Unsubscribe or on destroy.
 */
using UnityEngine;

namespace PrilaVan
{
    public class MissionAI : MonoBehaviour
    {
        [SerializeField]
        private Transform m_Target;
        
        public void SetTarget(Transform target)
        {
            m_Target = target;
        }

        public enum TemporaryKostilBehaviour
        {
            NotFollow = 0,
            Follow = 1,
        }
        
        public void SetBehaviour(TemporaryKostilBehaviour behaviour)
        {
            m_Behaviour = behaviour;
        }

        public void Follow()
        {
            if(m_Behaviour != TemporaryKostilBehaviour.Follow)
                return;
            
            // CharacterInfo is looked up only when the target changes. A target without one
            // therefore returns at the next check every frame without a repeated lookup.
            if (m_Target != LastTarget)
            {
                LastTarget = m_Target;
                TargetCharacter = m_Target.GetComponent<CharacterInfo>();
            }
            
            if(TargetCharacter == null)
                return;
            
            // A falling character is left alone, and a dead one has its AI stopped every frame.
            if(m_character.MoveControl.IsFallState)
                return;
            
            if(!m_character.LifeControl.isLived)
            {
                m_character.AI.Stop();
                return;
            }
	        var inCar = TargetCharacter.GetCarControl.CharInVehicle;
	        
	        // If the target is in a vehicle and this character is already seating or seated,
	        // nothing more happens. If the target is on foot, any seating in progress is
	        // cancelled.
	        if (inCar)
	        {
		        if(m_character.GetCarControl.Mode == GetVehicleMode.SeatProcess || 
		           m_character.GetCarControl.Mode == GetVehicleMode.Seat)
			        return;
	        }
	        else
	        {
			    m_character.GetCarControl.StopSeatInVehicle();   
        	}
			var pos = m_Transform.position;
	        var pos1 = m_Target.position;

	        // This is the squared distance, compared against 50 and 40 (about 7.07 and 6.32
	        // units). Between the two the current move type is kept, so speed does not flip at a
	        // single threshold. At 45 a running character keeps running and a walking one keeps
	        // walking.
	        var sqrDist = (pos1.x - pos.x) * (pos1.x - pos.x) +
	                      (pos1.y - pos.y) * (pos1.y - pos.y) +
	                      (pos1.z - pos.z) * (pos1.z - pos.z);
	        var characterAi = m_character.AI;
	        
	        if (inCar)
	        {
		        var vehicle = TargetCharacter.GetCarControl.GetCurrentVehicle();
		        if (vehicle != null)
		        {
			        VisualGetInCar visualGetInCar = m_character.GetCarControl;
			        
			        visualGetInCar.SquareDistanceToBrake = -1;
                    characterAi.SetStoppingDistance(0.5f);
                    characterAi.TypeMove = TypeLinearMove.Run;
                    characterAi.HuntTarget = false;
			        visualGetInCar.SeatInVehicle(vehicle, TypeOfPassengers.Passenger);
                    // Removing before adding keeps a single GetOut handler, since this branch
                    // repeats every frame until seating begins.
                    TargetCharacter.GetCarControl.OutVehicle-=GetOut;
                    TargetCharacter.GetCarControl.OutVehicle+=GetOut;
			        return;
		        }
	        }

	        // While already hunting, only the move type is updated; stopping distance and target
	        // stay as they are.
	        if (characterAi.GetTarget != null && characterAi.HuntTarget)
	        {
		        if (sqrDist > 50.0f)
			        characterAi.TypeMove = TypeLinearMove.Run;
		        else if (sqrDist < 40.0f)
			        characterAi.TypeMove = TypeLinearMove.Walk;
		        return;
	        }
            characterAi.SetStoppingDistance(2);

            if (sqrDist > 50.0f)
	            characterAi.TypeMove = TypeLinearMove.Run;
	        else if (sqrDist < 40.0f)
		        characterAi.TypeMove = TypeLinearMove.Walk;
	        characterAi.HuntTarget = true;
	        characterAi.SetTarget(TargetCharacter.TF);
        }

        public void GetOut(VehicleInfo veh)
        {
            m_character.GetCarControl.GetOutOfVehicle(MotoVisualRemove.Standart, false);
        }
        
        
        private void OnDestroy()
        {
            Unsubscribe();
        }

        public void Unsubscribe()
        {
            if(TargetCharacter != null)
                TargetCharacter.GetCarControl.OutVehicle -= GetOut;
        }

        /// <summary>
        /// Returns quietly before Start has run. Without priority, only a type with a smaller enum
        /// value than the current one replaces it.
        /// </summary>
        public void SetDesireSpeed(TypeLinearMove type, bool priority)
        {
            if (m_character == null || m_character.AI == null)
                return;
            if (priority)
                m_character.AI.TypeMove = type;
            else
            {
                if(type < m_character.AI.TypeMove)
                    m_character.AI.TypeMove = type;
            }
            
        }
        
        private CharacterInfo m_character;
        private Transform m_Transform;

        void Start()
        {
            m_character = GetComponent<CharacterInfo>();
            m_Transform = m_character.TF;
        }

        public void Shoot(Transform target)
        {
            m_character.CombatControl.Target = target;
            // StopShhot later clears only the target and leaves this attack input as set here.
            m_character.CombatControl.InputData.Attack = 1;
        }

        public void StopShhot()
        {
            m_character.CombatControl.Target = null;
        }
        
        private Transform LastTarget;
        private CharacterInfo TargetCharacter;
        private TemporaryKostilBehaviour m_Behaviour;
        public bool VisibleDebug;

        void Update()
        {
            Follow();
        }
    }
}
