/*
 * Chooses the inherited life in Awake: the serialized Life, else a Life on this GameObject, else a
 * new innerEmptyLife, so life is set after Awake.
 */
using UnityEngine;

    public class ImprovedLifeControl : LifeControl
    {
        [SerializeField] Life localLife;

        public ImprovedLifeControl()
        {
        }
        
        void Awake()
        {
            if(localLife == null) {
                localLife = GetComponent<Life>();
            }
            if(localLife == null) {
                life = new innerEmptyLife();
            } else {
                life = localLife;
            }
        }
    }
