/*
 * Spawns a particle prefab in place of the object holding the component, then removes that object.
 * On Awake, if Prefab has a ParticleSystem, SetParticle instantiates it at this object's or the
 * prefab's pose, can deactivate it, and lets ParticleSettings adjust it before destroying this
 * object. SpikesParticle sets cone radius and length scale before the base color and parenting
 * step.
 */
using System;
using Object = UnityEngine.Object;
using UnityEngine;
using Random = UnityEngine.Random;

public class ParticlePrefabInstance : MonoBehaviour
{
    #region Fields And Properties

    public Color Color;
    public GameObject Prefab;
    public bool InactiveAfterInstance;
    public bool UsePrefabPosition;
    public bool UseStartColor = true;
    public bool UsePrefabRotation = true;
    #endregion

    #region CalculationsAndOtherMethods

    protected virtual void InitAwake()
    {
        // Without a ParticleSystem on the prefab nothing is spawned and this object stays in the
        // scene.
        if(Prefab == null || Prefab.GetComponent<ParticleSystem>() == null)
            return;

        SetParticle();
    }

    protected virtual void SetParticle()
    {
        var obj = Object.Instantiate(Prefab,
            UsePrefabPosition ? Prefab.transform.position : transform.position,
            UsePrefabRotation ? Prefab.transform.rotation : transform.rotation);
        if(InactiveAfterInstance)
        {
            obj.SetActive(false);
        }

        ParticleSettings(obj.GetComponent<ParticleSystem>());
        // The copy was moved to this object's parent rather than under it, so it outlives this
        // destroy.
        GameObject.Destroy(gameObject);
    }

    protected virtual void ParticleSettings(ParticleSystem ps)
    {
        if(UseStartColor)
        {
            ps.startColor = Color;
        }
        // Passing true keeps the copy at its spawned world position while it joins the parent.
        ps.transform.SetParent(transform.parent, true);
    }
    #endregion

    #region Events callbacks

    void Awake()
    {
        InitAwake();
    }
    #endregion
}

public class SpecialEffect2: PrefabLocalInstance
{
    public void StopVisual()
    {}
    
    public void Set()
    {
    }
}

public class PrefabLocalInstance : MonoBehaviour
{
    #region Calculations

    public void Set(Vector3 pos, Vector3 rot)
    {
        
    }
    #endregion
    
    #region Events callbacks

    void Start()
    {}

    void Update()
    {}
    #endregion
}

public sealed class SpikesParticle: ParticlePrefabInstance
{
    #region Fields And Properties

    public bool UseRadiusCone;
    public bool UseLengthScale;
    public float LengthScale;
    public float RadiusCone;
    #endregion

    protected override void ParticleSettings(ParticleSystem ps)
    {
        if(UseRadiusCone)
        {
            // The shape module is a struct that writes through to its particle system, so setting
            // radius on this copy takes effect.
            var shape = ps.shape;
            shape.radius = RadiusCone;
        }

        if(UseLengthScale)
        {
            var rend = ps.GetComponent<ParticleSystemRenderer>();
            if(rend != null)
            {
                rend.lengthScale = LengthScale;
            }
        }

        base.ParticleSettings(ps);
    }
}
