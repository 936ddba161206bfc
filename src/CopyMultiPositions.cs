/*
 * Editor context-menu tools. One reverses the child order under Target. The other moves each child
 * of Target to the world position of the child with the same index under Object.
 */
using System.Collections.Generic;
using UnityEngine;

public class CopyMultiPositions : MonoBehaviour
{
    [Header("У кого менять")] public Transform Target;
    [Header("С кого брать")] public Transform Object;
    [Header("Не двигает внуков(Сохранение текущей позиции)")] public bool SaveLocalPositionsForSecondChilds = true;

    [ContextMenu("TargetSort")]
    void Sort()
    {
        var temp = new List<Transform>(Target.childCount);
        for (int i = 0; i < Target.childCount; i++)
        {
            temp.Add(Target.GetChild(i));
        }

        // The children leave Target and are reattached last to first, which reverses their order.
        // SetParent keeps world positions by default.
        Target.DetachChildren();
        for (int i = temp.Count - 1; i >= 0; i--)
        {
            temp[i].SetParent(Target);
        }
    }

    [ContextMenu("Set")]
    void Set()
    {
        if (Target == null || Object == null) return;
        var locPos = new List<Vector3>(100);

        for (int i = 0; i < Target.childCount; i++)
        {
            // Pairing stops at the shorter of the two child lists.
            if (i >= Object.childCount) break;


            var obj = Target.GetChild(i);
            locPos.Clear();
            // Grandchild world positions are recorded before the move and restored after it, so
            // only the child itself moves.
            if (SaveLocalPositionsForSecondChilds)
                for (int j = 0; j < obj.childCount; j++)
                {
                    locPos.Add(obj.GetChild(j).position);
                }

            obj.position = Object.GetChild(i).position;
            if (SaveLocalPositionsForSecondChilds)
                for (int j = 0; j < obj.childCount; j++)
                {
                    obj.GetChild(j).position = locPos[j];
                }
        }
    }
}
