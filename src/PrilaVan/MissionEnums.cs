/*
 * Mission building blocks: destructibles that revive with a start position, map objects that are
 * turned on and off, waypoint tasks that are checked against data and raise events, and camera
 * control points.
 */
using System;
using System.Runtime.CompilerServices;
using PrilaVan;
using UnityEngine;
using UnityEngine.Events;

namespace PrilaVan
{
	public interface IDestructible
	{
		Vector3 StartPosition { get; }

		void Revive();
	}

	public interface IMissionMapObject
	{
		void Activate();
		void Deactivate();
	}

	public interface IWaypointBehaviour
	{
		void DoAction(CharacterInfo character, SimpleWaypoint task);
	}

	/// <summary>
	/// Marked Serializable so Unity can store its fields in scenes and prefabs. OnEnd is a
	/// UnityEvent that can be wired there.
	/// </summary>
	[Serializable]
	public struct CameraControlPoint
	{
		public string Name;

		public Transform Position;

		public Transform Target;

		public float Zoom;

		public float Commit;

		public float Speed;

		public float Delay;

		public bool Precisely;

		public bool Follow;

		public bool UnscaleTime;

		public bool Shake;

		public UnityEvent OnEnd;
	}

	public enum SplashTutorialType
	{
		CarDrive,
		CarSeat,
		Moving,
		PlusButton,
		NotClick
	}

	[Serializable]
	public enum WaypointSpeed
	{
		None,
		Half,
		Full
	}

	/// <summary>
	/// T is the type of both Condition and FailedCondition. Check takes IData, and the three events
	/// use WaypointEvent.
	/// </summary>
	public interface IWaypointTask<T>
	{
		T Condition { get; set; }

		T FailedCondition { get; set; }

		Transform Target();

		void Deactivate();

		void Check(IData data);

		event WaypointEvent OnActivation;

		event WaypointEvent OnDeactivation;

		event WaypointEvent OnFailed;
	}

	/// <summary>
	/// Signature shared by all three IWaypointTask events: no arguments and no result.
	/// </summary>
	public delegate void WaypointEvent();
}
