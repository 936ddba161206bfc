/*
 * Drives the IMyManager components under this GameObject from one place. Awake wraps each one with
 * its Priority read once and sorts the wrappers ascending. Each frame, Update or LateUpdate
 * (chosen by LateUpd) calls ManualUpdate in that order on managers whose IsUsed is true.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

    public class ManagerControlOrder : MonoBehaviour
    {
        Inner[] managers;
        [SerializeField] bool IncludeInactive;

        public bool LateUpd = true;

        void Awake()
        {
            // GetComponentsInChildren also returns components on this GameObject itself; inactive
            // ones are included only when IncludeInactive is set.
            var list = GetComponentsInChildren<IMyManager>(IncludeInactive);
            managers = new Inner[list.Length];
            for (int i = 0; i < list.Length; i++) {
                managers[i] = new Inner(list[i]);
            }

            // Lower priority runs first: priorities 2, 0, 1 run as 0, 1, 2. Array.Sort is not
            // stable, so equal priorities have no fixed order.
            Array.Sort(managers, new InnerUtility());
        }

        void Update()
        {
            if (LateUpd) {
                return;
            }
            for (int i = 0; i < managers.Length; i++) {
                managers[i].Update();
            }
        }
        
        void LateUpdate()
        {
            if (!LateUpd) {
                return;
            }
            for (int i = 0; i < managers.Length; i++) {
                managers[i].Update();
            }
        }

        class Inner
        {
            public int Priority;
            public IMyManager Manager;
            
            public Inner(IMyManager manager)
            {
                Manager = manager;
                // Read once here; later changes to a manager's Priority do not reorder it.
                Priority = manager.Priority;
            }
            
            public void Update()
            {
                if (Manager.IsUsed) {
                    Manager.ManualUpdate();
                }
            }
        }

        class InnerUtility : IComparer<Inner>
        {
            public int Compare(Inner x, Inner y)
            {
                return x.Priority - y.Priority;
            }
        }
    }
