/*
 * Gives the object's own Renderer; subclasses may override which one.
 */
using UnityEngine;

namespace OptimizeOnDistance
{
    public class RenderOnDistance : MonoBehaviour
    {
        public virtual Renderer GetRender()
        {
            return GetComponent<Renderer>();
        }
    }
}
