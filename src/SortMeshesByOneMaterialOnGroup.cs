/*
 * Groups the active mesh renderers under obj by shared material on start. One new empty child is
 * made for each distinct material, named after it, and receives every renderer that uses that
 * material.
 */
using System.Collections.Generic;
using UnityEngine;

public class SortMeshesByOneMaterialOnGroup : MonoBehaviour
{
    public Transform obj;

    private void Start()
    {
        var all = obj.GetComponentsInChildren<MeshRenderer>();
        List<Material> mats = new List<Material>();
        foreach (var one in all)
        {
            if (!mats.Contains(one.sharedMaterial))
            {
                mats.Add(one.sharedMaterial);
            }
        }

        for (int i = 0; i < mats.Count; i++)
        {
            var parent = new GameObject();
            parent.transform.SetParent(obj);
            parent.name = mats[i].name;
            foreach (var one in all)
            {
                if (mats[i] == one.sharedMaterial)
                {
                    // SetParent keeps each renderer's world position.
                    one.transform.SetParent(parent.transform);
                }
            }
        }
    }
}
