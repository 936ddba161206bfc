/*
 * Holds one boolean that starts false and is set or cleared through SetActive and SetDeactive, or
 * directly through the public field.
 */
using UnityEngine;

namespace PrilaVan
{
	public class SwitchTrigger : MonoBehaviour
    {
		public bool m_IsActive = false;

		public bool IsActive()
		{
			return m_IsActive;
		}

        public void SetActive()
        {
            m_IsActive = true;
        }

        public void SetDeactive()
        {
            m_IsActive = false;
        }
	}
}
