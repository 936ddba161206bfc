/*
 * Places m_Objects in a row along the chosen axis, centred on this object, with neighbours
 * m_ObjectSize + m_Gap apart. The other two coordinates come from the first object. The layout
 * runs once, in Start.
 */
using UnityEngine;

namespace PrilaVan
{
    public class ObjectGrid: MonoBehaviour
    {
        public enum Axis
        {
            x,
            y,
            z
        }

        [SerializeField] private Transform[] m_Objects;

        [SerializeField] private float m_Gap;
        [SerializeField] private float m_ObjectSize;
        [SerializeField] private bool isUpdate;
        [SerializeField] private Axis axis = Axis.z;

        private void CalculatePos()
        {
            // A zero or negative size leaves every object where it is.
            if (m_ObjectSize <= 0)
                return;
            
            float startPoint = 0;
            switch (axis)
            {
                case Axis.x:
                    startPoint = transform.position.x;
                    break;
                case Axis.y:
                    startPoint = transform.position.y;
                    break;
                case Axis.z:
                    startPoint = transform.position.z;
                    break;
            }

            float count;
            float point;
            float step;
            // Example with size 1, gap 1 and centre 0. Four objects give count 2, a first point of
            // 0 - 4 + 1 = -3, and positions -3, -1, 1, 3. Three objects give count 1 and positions
            // -2, 0, 2. Either way the row is symmetric about the centre.
            if (m_Objects.Length % 2 == 0)
            {
                count = (m_Objects.Length / 2);
                point = startPoint - count * (m_ObjectSize + m_Gap) + 0.5f * (m_ObjectSize + m_Gap);
                step = (m_ObjectSize + m_Gap);
            }
            else
            {
                count = (m_Objects.Length - 1) / 2;
                point = startPoint - count * (m_ObjectSize + m_Gap);
                step = (m_ObjectSize + m_Gap);
            }

            step = m_Objects.Length % 2 == 0 ? m_ObjectSize + m_Gap : m_ObjectSize + m_Gap;

            // newPos starts as the first object's position, so every object copies that object's
            // values on the two other axes.
            var newPos = m_Objects[0].transform.position;
            switch (axis)
            {
                case Axis.x:
                    newPos.x = point;
                    break;
                case Axis.y:
                    newPos.y = point;
                    break;
                case Axis.z:
                    newPos.z = point;
                    break;
            }
            
            m_Objects[0].position = newPos;
            for (int i = 1; i < m_Objects.Length; i++)
            {
                point += step;
                switch (axis)
                {
                    case Axis.x:
                        newPos.x = point;
                        break;
                    case Axis.y:
                        newPos.y = point;
                        break;
                    case Axis.z:
                        newPos.z = point;
                        break;
                }

                m_Objects[i].position = newPos;
            }
        }


        /// <summary>
        /// Only stores the values. They change the layout only if set before Start calls
        /// CalculatePos.
        /// </summary>
        public void SetParametrs(float objectSize, float gap)
        {
            m_ObjectSize = objectSize;
            m_Gap = gap;
        }
        
        void Start()
        {
            CalculatePos();
        }
    }
}
