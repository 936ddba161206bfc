/*
 * Deactivates a particle object once a run that was switched to non-looping has finished. Setting
 * Loop to false starts Update's countdown from the last stored timer value; the object turns off
 * once the countdown is spent and no particles remain alive. Disabling restores looping.
 */
using UnityEngine;

public class AutoDeactiveLoopParticleSystem : MonoBehaviour
{
    private GameObject selfGo;
    private ParticleSystem ps;
    private float timer;
    private bool loop = true;

    private void Awake()
    {
        selfGo = gameObject;
        ps = GetComponent<ParticleSystem>();
        // Every other member reads ps, so an object without one is removed entirely.
        if (ps == null)
            Object.Destroy(gameObject);
    }

    public bool Loop
    {
        set
        {
            if (loop != value)
            {
                loop = value;
                ps.loop = value;
            }

            // The timer is refreshed on every true assignment, even when looping was already on.
            if (value)
                timer = ps.time;
        }
    }

    private void OnDisable()
    {
        loop = true;
        ps.loop = true;
        timer = ps.time;
    }

    private void Update()
    {
        if (!loop)
        {
            if (timer <= 0)
            {
                // IsAlive(true) also checks child systems, so lingering child particles keep the
                // object active.
                if(!ps.IsAlive(true))
                selfGo.SetActive(false);
            }
            else
            {
                timer -= Time.deltaTime; 
            }
        }
    }
}
