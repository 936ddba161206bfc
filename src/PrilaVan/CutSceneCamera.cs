/*
 * Registers itself as the static instance, caches its Camera and Transform, and then deactivates
 * its GameObject until a cutscene enables it.
 */
using UnityEngine;

namespace PrilaVan
{
	public class CutSceneCamera : MonoBehaviour
	{

		public static CutSceneCamera I;

		private Camera m_Camera;
		private Transform m_TF;

		public Camera Camera { get { return m_Camera; } }
		public Transform TF { get { return m_TF; } }

		private void Awake()
		{
			I = this;
			if (m_Camera == null)
				m_Camera = GetComponent<Camera>();
			m_TF = transform;
			gameObject.SetActive(false);
		}
	}
}
