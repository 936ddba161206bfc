/*
 * Ends a one-shot particle effect when all of its particles are gone. Awake forces play on awake
 * and removes this component from looping systems, so only finite effects are tracked. OnEnable
 * starts a countdown from ps.time, and Update then deactivates or destroys the object. SetActive
 * restarts an effect that is already active.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class AutoDeactiveOrDestroyParticleSystem : MonoBehaviour
{
    private GameObject selfGo;
    private ParticleSystem ps;

    [Header("НЕ ИСПОЛЬЗОВАТЬ ДЛЯ ЗАЦИКЛЕННЫХ. АВТО УСТАНОВКА PLAY ON AWAKE")]
    public bool OnlyDeactivate = true;

    private float timer;

    public void SetActive(bool state)
    {
        // Activating an object that is already active would not replay it, so the effect is
        // stopped and replayed in place.
        if (selfGo.activeSelf && state)
        {
            ps.Stop(true);
            ps.Play(true);
        }
        else
        {
           selfGo.SetActive(state);
        }
    }

    private void Awake()
    {
        selfGo = gameObject;
        ps = selfGo.GetComponent<ParticleSystem>();
        if (ps == null)
        {
            // Only this component is removed; the GameObject stays.
            Object.Destroy(this);
            return;
        }

        ps.playOnAwake = true;
        CheckLoop();
    }

    private void CheckLoop()
    {
        if (ps.loop)
        {
            Object.Destroy(this);
        }
    }

    private void OnEnable()
    {
        timer = ps.time;
    }

    private void Update()
    {
        if (timer <= 0)
        {
            if(!ps.IsAlive(true))
            {
                if (OnlyDeactivate)
                    selfGo.SetActive(false);
                else
                    Object.Destroy(selfGo);
            }
        }
        else
        {
            timer -= Time.deltaTime;
        }
    }
}
