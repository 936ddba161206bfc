// Stands in for the TV-noise image effect: nothing is drawn here, so on its first start the effect
// reports NotSupport.
using System;
using UnityEngine;

public class TV_NOISE : MonoBehaviour
{
    public event Action NotSupport;

    private void Start()
    {
        if (NotSupport != null)
            NotSupport();
    }
}
