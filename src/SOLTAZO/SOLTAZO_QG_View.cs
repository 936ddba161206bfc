/*
 * Forwards the Active setting to the first IContactEnter found among its children, inactive ones
 * included.
 */
using SOLTAZO;
using UnityEngine;

namespace SOLTAZO
{
	public class SOLTAZO_QG_View : MonoBehaviour
	{
		private IContactEnter View;

		void Awake()
		{
			View = GetComponentInChildren<IContactEnter> (true);
		}

		void Update()
		{
			
		}

		public bool Active
		{
			set {
				View.Active (value);
			}
		}

		private void OnChange(SOLTAZOQuestGiverState state)
		{
			
		}
	}
}
