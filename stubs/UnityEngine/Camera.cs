// Stands in for the Unity engine: cameras, the screen and input. Nothing is drawn; the screen is
// 1280x720 and no device gives input: the only touches are the host's taps.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        public float orthographicSize { get; set; } = 5f;

        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.Objects)
                {
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        foreach (Camera c in go.GetComponents<Camera>())
                        {
                            if (c.enabled)
                            {
                                return c;
                            }
                        }
                    }
                }
                return null;
            }
        }

        public Rendering.OpaqueSortMode opaqueSortMode { get; set; }

        /// <summary>The ray from the camera through the screen point (pixels from the bottom
        /// left), with the vertical field of view and the screen's aspect.</summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            float x = (2f * pos.x / Screen.width - 1f) * tan * Screen.width / Screen.height;
            float y = (2f * pos.y / Screen.height - 1f) * tan;
            return new Ray(transform.position, transform.TransformDirection(new Vector3(x, y, 1f)));
        }

        /// <summary>Pixels from the bottom left, and the depth in front of the camera in z.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            float x = local.x / (local.z * tan * Screen.width / Screen.height);
            float y = local.y / (local.z * tan);
            return new Vector3((x + 1f) * Screen.width / 2f, (y + 1f) * Screen.height / 2f, local.z);
        }
    }

    public static class Screen
    {
        public static int width => 1280;

        public static int height => 720;

        public static float dpi => 160f;

        public static ScreenOrientation orientation { get; set; }
    }

    public enum KeyCode
    {
        None = 0,
        C = 99
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position { get; set; }

        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static Touch[] touches = new Touch[0];

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        /// <summary>The stand-in's own, for the host: a touch at the screen point that begins in
        /// one frame and ends in the next.</summary>
        public static void Tap(Vector2 position)
        {
            touches = new[] { new Touch { position = position, phase = TouchPhase.Began } };
            Engine.Step();
            touches = new[] { new Touch { position = position, phase = TouchPhase.Ended } };
            Engine.Step();
            touches = new Touch[0];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }
    }
}
