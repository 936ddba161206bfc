/*
 * Places screen markers for task targets each LateUpdate, after things have moved. Regular targets
 * share pooled arrow markers that stick to the screen edge when off-screen. The single unique
 * target uses a caller-supplied marker that is simply hidden off-screen. Targets are projected
 * through cam, which SwitchCamera can replace.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On-screen arrows to the targets of the current task: over the target while it is in view,
/// otherwise on the screen edge turned towards it. The unique target carries a marker of its own
/// (for example an HP bar) instead of an arrow.
/// </summary>
public class CheckPointArrow : MonoBehaviour
{
    private class Target
    {
        public Transform TF;
        public Vector3 Offset;
        public RectTransform Marker;
    }

    public static CheckPointArrow Instance;

    [SerializeField] private MiniPullCheckArrow pool;
    [SerializeField] private Camera cam;
    [SerializeField] private float edgeMargin = 40f;

    private readonly List<Target> targets = new List<Target>();
    private Target unique;

    void Awake()
    {
        Instance = this;
    }

    public void SwitchCamera(Camera camera)
    {
        cam = camera;
    }

    public void AddTarget(Transform target, Vector3 offset = default(Vector3))
    {
        for (int i = 0; i < targets.Count; i++)
        {
            // A target added twice keeps its marker; only its offset is updated.
            if (targets[i].TF == target)
            {
                targets[i].Offset = offset;
                return;
            }
        }
        targets.Add(new Target { TF = target, Offset = offset, Marker = pool.Get() });
    }

    public void Remove(Transform target)
    {
        // Walks backwards so removal does not skip entries, and removes every entry for that
        // transform.
        for (int i = targets.Count - 1; i >= 0; i--)
        {
            if (targets[i].TF == target)
            {
                pool.Return(targets[i].Marker);
                targets.RemoveAt(i);
            }
        }
    }

    public void FullClear()
    {
        targets.Clear();
        // Every pooled marker goes back at once, along with all targets; the unique target is
        // kept.
        pool.ReturnAll();
    }

    public void AddUniqueTarget(Transform target, RectTransform marker, Vector3 offset)
    {
        RemoveUnique();
        // Reparented without keeping world position so the marker lives in this canvas space; any
        // previous unique marker is destroyed, not pooled.
        marker.SetParent(transform, false);
        unique = new Target { TF = target, Offset = offset, Marker = marker };
    }

    public void RemoveUnique()
    {
        if (unique == null)
            return;

        if (unique.Marker != null)
            Destroy(unique.Marker.gameObject);
        unique = null;
    }

    void LateUpdate()
    {
        // Without a camera, markers stay where they were last placed.
        if (cam == null)
            return;

        for (int i = 0; i < targets.Count; i++)
        {
            Place(targets[i], true);
        }
        if (unique != null)
            Place(unique, false);
    }

    private void Place(Target target, bool clampToEdge)
    {
        if (target.TF == null || target.Marker == null)
            return;

        Vector3 screen = cam.WorldToScreenPoint(target.TF.position + target.Offset);
        bool behind = screen.z < 0;
        // A point behind the camera projects mirrored, so both axes are flipped about the screen
        // to get the side it really lies on.
        if (behind)
        {
            screen.x = Screen.width - screen.x;
            screen.y = Screen.height - screen.y;
        }

        bool inView = !behind && screen.x >= 0 && screen.x <= Screen.width && screen.y >= 0 && screen.y <= Screen.height;
        if (!clampToEdge)
        {
            // The unique marker is never clamped or rotated; it is only shown while in view.
            target.Marker.gameObject.SetActive(inView);
            target.Marker.position = new Vector3(screen.x, screen.y, 0);
            return;
        }

        if (inView)
        {
            target.Marker.position = new Vector3(screen.x, screen.y, 0);
            // On-screen arrows point straight up over the target.
            target.Marker.localRotation = Quaternion.identity;
            return;
        }

        Vector2 center = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
        Vector2 dir = new Vector2(screen.x, screen.y) - center;
        // A target behind the camera always points the arrow downward.
        if (behind && dir.y > 0)
            dir.y = -dir.y;
        float halfW = center.x - edgeMargin;
        float halfH = center.y - edgeMargin;
        // Scales the direction so it touches the screen rectangle inset by edgeMargin, and the
        // 0.001 avoids dividing by zero. For example, at 1920x1080 with margin 40 and dir (2040,
        // 0): scale = min(920/2040, 500/0.001) ≈ 0.451, which puts the arrow at (1880, 540).
        float scale = Mathf.Min(halfW / (Mathf.Abs(dir.x) + 0.001f), halfH / (Mathf.Abs(dir.y) + 0.001f));
        Vector2 pos = center + dir * scale;

        target.Marker.position = new Vector3(pos.x, pos.y, 0);
        // Subtracting 90 degrees turns the marker's up axis along dir; dir (2040, 0) gives -90,
        // pointing right.
        target.Marker.localRotation = Quaternion.Euler(0, 0, (float)(System.Math.Atan2(dir.y, dir.x) * 180.0 / System.Math.PI) - 90f);
    }
}
