/*
 * Firearm view: plays shot, reload, empty-shot and between-shot effects, stops them, gives the aim
 * point, and handles parenting and skin.
 */
using UnityEngine;

public interface IViewFireArm
{
	Transform TargetAim { get; set; }

	ViewGunSettings Settings { get; set; }

	void PlayShot();

	void PlayReload();

	void PlayEmptyShot();

	void PlayBetweenShots();

	void FullStopView();

	void StopAudio();

	void GetAimPoint(out Vector3 pos, out Quaternion rot);

	void SetParent(Transform tf);

	void LinkToAnchor(Transform tf);

	void ChangeSkin(Material mat);
}
