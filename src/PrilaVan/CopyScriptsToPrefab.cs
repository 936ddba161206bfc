/*
 * On Start, moves every MonoBehaviour of CopybleObject that is not marked INonCopybleScript onto
 * the object supplied by the attached IObjectForWaypoint. A component of the same type is reused
 * if present, otherwise added; values are copied through ComponentHelper.GetCopyOf and the source
 * is destroyed. Each configured UnityEvent is then invoked in order.
 */
using UnityEngine.Events;
using UnityEngine;

namespace PrilaVan
{
	[RequireComponent(typeof(IObjectForWaypoint))]
	public class CopyScriptsToPrefab : MonoBehaviour, INonCopybleScript
	{
		[SerializeField] private GameObject CopybleObject;
		[SerializeField] private bool m_Debug;
		[SerializeField] UnityEvent[] Events;

		void Start ()
		{
			var obj = GetComponent<IObjectForWaypoint>();
			var components = CopybleObject.GetComponents<MonoBehaviour>();
			for(int i = 0; i<components.Length;i++)
			{
				if(components[i] is INonCopybleScript) continue;

				var newObject = obj.Get().GetComponent(components[i].GetType());
				if(newObject == null)
				{
					newObject = obj.Get().AddComponent(components[i].GetType());
				}
				ComponentHelper.GetCopyOf(newObject,components[i]);
				GameObject.Destroy(components[i]);
			}
			for(int i =0;i< Events.Length;i++) Events[i].Invoke();
		}
	}
}
