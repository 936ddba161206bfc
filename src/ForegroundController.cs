/*
 * Keeps a set of SelectElementByClick elements so that at most one is foregrounded at a time. Init
 * must run first because it creates the list. Each added element's ActivateEvent routes back into
 * SetElements.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ForegroundController
{
    private List<SelectElementByClick> elementsList;

    private void Awake()
    {
        Init();
    }

    public void Init()
    {
        elementsList = new List<SelectElementByClick>();
    }

    public void AddElement (SelectElementByClick element)
    {
        // Null and duplicate elements are ignored, so ActivateEvent is never subscribed twice.
        if (element && !elementsList.Contains(element))
        {
            elementsList.Add(element);
            element.ActivateEvent += SetElements;
        }
    }

    public void SetElements(SelectElementByClick element)
    {
        foreach (var item in elementsList)
        {
            item.SetForeground(item.Equals(element));
        }
    }

    public void SetElementByPosition(int pos)
    {
        // Passing -1 clears every highlight. A pos at or beyond Count changes nothing; with three
        // elements, pos 3 is skipped.
        if (elementsList.Count > pos)
        {
            SelectElementByClick choosedItem = pos == -1 ? null : elementsList[pos];

            foreach (var item in elementsList)
            {
                if (pos == -1)
                {
                    item.SetForeground(false);
                }
                else
                {
                    item.SetForeground(item.Equals(choosedItem));
                }
            }
        }
    }
}
