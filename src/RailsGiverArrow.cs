/*
 * Points the checkpoint arrow at a quest giver while no mission is active. A coroutine checks
 * every frame: with a mission it removes the arrow, and without one it picks a random giver in the
 * Ready state as the arrow target. The arrowCreated and arrowEnabled flags are always set and
 * cleared together, so a new giver is picked only after a mission has turned the arrow off.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SOLTAZO;

public class RailsGiverArrow : MonoBehaviour
{
    #region Fields And Properties

    private Transform targetGiverTF;
    [SerializeField] private SOLTAZOQuestGiver[] giversData;
    #endregion

    public bool arrowCreated;
    public bool arrowEnabled;
    private List<int> list;

    #region Events callbacks

    private void Start()
    {
        list = new List<int>(giversData.Length);
        StartCoroutine(UpdCor());
    }

    #endregion

    #region Calculations

    private System.Collections.IEnumerator UpdCor()
    {
        while(true)
        {
            yield return null;
            if(MiniKostilMissionController.I.HaveMission)
            {
                TryOffArrow();
                continue;
            }
            if(!MiniKostilMissionController.I.HaveMission)
            {
                TryCreateArrow();
                continue;
            }
        }
    }

    private void TryCreateArrow()
    {
        if(arrowCreated || arrowEnabled) return;
        list.Clear();
        for(int i = 0; i < giversData.Length; i++)
        {
            if(giversData[i].Info.State == SOLTAZOQuestGiverState.Ready)
            {
                list.Add(i);
            }
        }
        // With no Ready givers nothing is set, so the search repeats next frame.
        if(list.Count > 0)
        {
            // Range with ints excludes its max: Ready indices {1, 4} give Range(0, 2), so giver 1
            // or 4 is chosen.
            int rand = list[UnityEngine.Random.Range(0, list.Count)];
            targetGiverTF = giversData[rand].TF;
            CheckPointArrow.Instance.AddTarget(targetGiverTF);
            arrowCreated = true;
            arrowEnabled = true;
        }
    }

    private void TryOffArrow()
    {
        if(!arrowEnabled) return;
        if(targetGiverTF != null && targetGiverTF.gameObject != null)
        {
            CheckPointArrow.Instance.Remove(targetGiverTF);
        }
        arrowEnabled = false;
        arrowCreated = false;
    }
    #endregion
}
