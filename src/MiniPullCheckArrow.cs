/*
 * Pools arrow RectTransforms built from the "CheckPointArrow" prefab under ParentArrows. Get
 * reuses a free arrow or creates one, activates it and records it as used. Return and ReturnAll
 * hide arrows and move them to the free list. Disabling the component hides used arrows but keeps
 * them used, and destroying it destroys every pooled arrow.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

public class MiniPullCheckArrow : MonoBehaviour
{ 
    [SerializeField] private RectTransform ParentArrows;
    /// <summary>
    /// Applied only when an arrow is first created, so a reused arrow keeps the scale it already
    /// has.
    /// </summary>
    [SerializeField] private Vector3 Scale = Vector3.one;

    private List<RectTransform> pullFreeArrows = new List<RectTransform>();
    private List<RectTransform> pullUsedArrows = new List<RectTransform>();

    public RectTransform Get()
    {
        RectTransform arrow;
        if (pullFreeArrows.Count == 0)
        {
            GameObject g = Instantiate(PrefabsData.Get("CheckPointArrow"));
            arrow = g.GetComponent<RectTransform>();
            arrow.SetParent(ParentArrows);
            arrow.localScale = Scale;
        }
        else
        {
            // Free arrows are reused oldest first, since returned arrows are appended at the end.
            arrow = pullFreeArrows[0];
            pullFreeArrows.RemoveAt(0);
        }

        arrow.gameObject.SetActive(true);
        pullUsedArrows.Add(arrow);

        return arrow;
    }

    public void Return(RectTransform rt)
    {
        rt.gameObject.SetActive(false);

        pullUsedArrows.Remove(rt);
        pullFreeArrows.Add(rt);
    }

    public void ReturnAll()
    {
        RectTransform locMarker;
        // Walks backwards so each RemoveAt leaves the indices still to be visited unchanged.
        for (int i = pullUsedArrows.Count - 1; i >= 0; i--)
        {
            locMarker = pullUsedArrows[i];
            locMarker.gameObject.SetActive(false);

            pullUsedArrows.RemoveAt(i);
            pullFreeArrows.Add(locMarker);
        }
    }

    public void ActivityUsedArrows(bool state)
    {
        foreach (RectTransform marker in pullUsedArrows)
        {
            // Skips entries whose GameObjects were already destroyed elsewhere, which Unity
            // reports as null.
            if (marker != null)
                marker.gameObject.SetActive(state);
        }
    }

    public void ClearAll()
    {
        for (int i = 0; i < pullUsedArrows.Count; i++)
        {
            if (pullUsedArrows[i] != null)
                Destroy(pullUsedArrows[i].gameObject);
        }
        for (int i = 0; i < pullFreeArrows.Count; i++)
        {
            if (pullFreeArrows[i] != null)
                Destroy(pullFreeArrows[i].gameObject);
        }

        // Empties both lists so no references to destroyed arrows remain.
        pullUsedArrows.Clear();
        pullFreeArrows.Clear();
    }

    private void OnDisable()
    {
        // Arrows stay in the used list, so ActivityUsedArrows(true) can show them again later.
        ActivityUsedArrows(false);
    }

    private void OnDestroy()
    {
        ClearAll();
    }
}
