/*
 * On Awake, registers a fire effect with CarVisualEffectController, anchored at the direct child
 * named FireMobile or, if none is found, at the wreck itself.
 */
using UnityEngine;
using CARS.VisualEffects;

namespace prilaVan {
	public class VehicleWreck : MonoBehaviour {
		
		[SerializeField] private Transform m_Fire;
		
		private void Awake() {
			
			if (m_Fire == null) {
				Get();
			}
			
			CarVisualEffectController.AddFire(new DefaultParameters(m_Fire == null ? transform : m_Fire), false);
		}

		/// <summary>
		/// Lets the field be filled from the Inspector context menu.
		/// </summary>
		[ContextMenu("Get")]
		void Get() {
			m_Fire = transform.Find("FireMobile");
		}
		
	}
}
