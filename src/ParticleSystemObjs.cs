/*
 * Wraps a GameObject so that activation requests reach the particle controller found under it;
 * SetActive does nothing until Init has run.
 */
using UnityEngine;


[System.Serializable]
public class ParticleSystemObjs {
	public GameObject GO;

	AutoDeactiveOrDestroyParticleSystem psControl;
	bool IsInit = false;

    public void Init() {
		if(GO == null) return;

		// Passing true also searches inactive children.
		psControl = GO.GetComponentInChildren<AutoDeactiveOrDestroyParticleSystem>(true);
		IsInit = true;
	}

	public void SetActive(bool state) {
		if(IsInit == true && psControl != null) {
			psControl.SetActive(state);
		}
	}
}
