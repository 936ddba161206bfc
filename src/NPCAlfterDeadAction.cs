/*
 * Passes the death of the Healther on this object to an Inspector UnityEvent. It also offers a
 * delayed deactivation of the GameObject, which that event can call.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class NPCAlfterDeadAction : MonoBehaviour
{
    Healther curHealth;

    public UnityEvent OnDeath;

	void Awake ()
	{
	    curHealth = GetComponent<Healther>();

	    // Without a Healther on the same object, OnDeath is never raised.
	    if (curHealth != null)
	        curHealth.OnDeath += OnHealtherDeath;
	}

    void OnHealtherDeath(GameObject obj)
    {
        if (OnDeath != null) OnDeath.Invoke();
    }

    public void DeactiveGameObject(float delay)
    {
        StartCoroutine(DeactiveGameObjectCoroutine(delay));
    }

    IEnumerator DeactiveGameObjectCoroutine(float delay)
    {
        yield return new WaitForSeconds(delay);
        gameObject.SetActive(false);
    }

}
