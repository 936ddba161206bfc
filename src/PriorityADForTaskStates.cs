    /*
     * Maps task states to ad requests. Init must run first: it copies the serialized AdType
     * entries into a dictionary keyed by State and then drops the array. ChooseAd looks up a state
     * and, for an active entry, calls AdGenerator.Static_ShowAnyAD with its Force flag and its
     * Priority as an int.
     */
    using System.Collections.Generic;

    [System.Serializable]
    public class PriorityADForTaskStates 
    {
        Dictionary<int, LocalValuePair> dict;

        [System.Serializable]
        protected class LocalValuePair
        {
            public TaskDefStates State;
            public TypeAD Priority;
            public bool Force;
            public bool Active = true;
        }

        public void ChooseAd(int state)
        {
            LocalValuePair value;
            if(!dict.TryGetValue(state, out value)) {
                return;
            }
            if(!value.Active) {
                return;
            }
            AdGenerator.Static_ShowAnyAD(value.Force, (int)value.Priority);
        }

        public void Init()
        {
            dict = new Dictionary<int, LocalValuePair>(AdType.Length);
            for(int i = 0; i < AdType.Length; ++i) {
                // Duplicate states keep the first entry; later ones are skipped.
                if(dict.ContainsKey((int)AdType[i].State)) {
                    continue;
                }
                dict.Add((int)AdType[i].State, AdType[i]);
            }
            AdType = null;
        }

        public enum TypeAD
        {
            /// <summary>
            /// Priority is passed on as these ints: Any -1, Interstitial 0, Reward 1.
            /// </summary>
            Any = -1,
            Interstitial,
            Reward,
        }

        [UnityEngine.SerializeField] LocalValuePair[] AdType;
    }
