/*
 * Samples ground height from the active Unity terrain and can refine it with a downward physics
 * raycast. Awake caches the active terrain and sets its pixel error. If no terrain exists, Awake
 * logs an error and leaves isInit false. GetHeight then looks up Terrain.activeTerrain on every
 * call and returns 0 when there is none.
 */
using System;
using UnityEngine;

public class ControllerTerrain: MonoBehaviour
{
    public static ControllerTerrain I;
    public static Terrain CurrentTerrain;
    public float PixelError = 200;
    static bool isInit = false;
    
    void Awake()
    {
        I = this;

		if (Terrain.activeTerrains.Length == 0) 
		{
			Debug.LogError(GetType() + " error: Terrain is no exist");
			return;
		}

        CurrentTerrain = Terrain.activeTerrain;
        CurrentTerrain.heightmapPixelError = PixelError;

        isInit = true;
    }

    void OnDestroy()
    {
        isInit = false;
        CurrentTerrain = null;
    }

    public static float GetHeight(ref Vector3 pos)
    {
        float height = 0.0f;

        if (!isInit)
        {
            var terrain = Terrain.activeTerrain;
            if(terrain != null)
                height = terrain.SampleHeight(pos);
        }
        else
        {
            height = CurrentTerrain.SampleHeight(pos);
        }

        return height;
    }

    public static Vector3 GetVectorByRaycast(Vector3 pos, float offset)
    {
        // Moves the point to the ground, or to the first collider below it, plus offset; x and z
        // stay unchanged.
        pos.y = GetHeightByRaycast(ref pos) + offset;
        return pos;
    }

    public static float GetHeightByRaycast(ref Vector3 pos)
    {
        float height = GetHeight(ref pos);
        // The ray is only as long as the vertical gap to the terrain. Example: pos.y 10 over
        // terrain at 4 casts 6 units down, so a roof at 7 returns 7.
        float dist = Math.Abs(pos.y - height);

        Ray ray = new Ray(pos, TransEx.V3Down);
        RaycastHit hit;
        // A mask of -1 tests all layers, and trigger colliders are skipped.
        if (Physics.Raycast(ray, out hit, dist, -1, QueryTriggerInteraction.Ignore))
        {
            height = hit.point.y;
        }
        return height;
    }
}
