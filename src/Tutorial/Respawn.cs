/*
 * Watches the object returned by obj. When it is tilted more than 30 degrees from upright and
 * nearly still, it is set upright one unit higher at its current place. The DontRepeat timer
 * throttles the check.
 */
using PrilaVan;
using UnityEngine;

namespace Tutorial
{
	public class Respawn : MonoBehaviour
	{
		[SerializeField] private IObjectForWaypoint obj;
		
		private Transform checkPoint;
		
		private Rigidbody m_RB;
		private Transform m_TF;
		private MasterTimer DontRepeat = new MasterTimer(1f,1f, 1f);

		private bool init;
		
		private void Init()
		{
			// The references are resolved only once, however often Init is called.
			if(init)
				return;
			GameObject obj_go = obj.Get();
			m_TF = obj_go.transform;
			m_RB = obj_go.GetComponentInChildren<Rigidbody>(true);
			init = true;
		}
		
		void Start()
		{
			Init();
		}

		public void CheckPointAchived(Transform newCheckpoint)
		{
			checkPoint = newCheckpoint;
		}

		public void RespawnOnPoint(Transform point)
		{
			if (point == null)
			{
				// A null point falls back to this component's own transform.
				point = transform;
			}
				
			var respawn = point.position;
			respawn.y += 1;
				m_TF.position = respawn;
			var current = m_TF.rotation;
			// Only yaw is kept, so Euler angles (40, 90, 10) become (0, 90, 0).
			m_TF.rotation = Quaternion.Euler(0f, current.eulerAngles.y, 0f);
		}
		
		void Update()
		{
			if (DontRepeat.ImprovedTick() &&
			    Mathf.Abs(Vector3.Angle(m_TF.up, Vector3.up)) > 30f)
			{
				// A squared speed of 0.01 or less is a speed of at most 0.1.
				if (m_RB.velocity.sqrMagnitude <= 0.01f)
				{
					RespawnOnPoint(m_TF);
				}
			}
		}
	}
}
