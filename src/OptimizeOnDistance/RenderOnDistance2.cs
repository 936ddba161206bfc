/*
 * Gives RenderOnDistance the first Renderer on this object or its children, inactive ones
 * included.
 */
using UnityEngine;

namespace OptimizeOnDistance
{
    public class RenderOnDistance2 : RenderOnDistance
    {
        public override Renderer GetRender()
        {
            return GetComponentInChildren<Renderer>(true);
        }
    }
}
