/*
 * Generic link contract: SetInput passes a T in and GetOutput returns a T. Reset, crash, fall-flag
 * and chassis members sit alongside them.
 */
using UnityEngine;

public interface ILinkToController<T>
{
	T GetOutput();

	void SetInput(T ciod);

	void SetAIController(bool AIC);

	MeshFilter[] GetDeformableMeshFilter();

	void SetPassIn(bool passIn);

	void Reset1(bool canContr, bool changingGear);

	void BigCrash();

	void ResetInput();

	bool GetFall();

	void SetFall(bool fall);

	GameObject GetChassis();

	void AlignMoto();

	bool IsCarRiding();
}
