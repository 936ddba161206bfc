/*
 * Base class for mission waypoints. FuncEvent binds a public method named in the inspector to a
 * Func<bool>. InitConditions turns two such FuncEvents into Condition and FailedCondition.
 * Subclasses implement Check, which tests failure first and then calls Acivate. Activation and
 * deactivation each raise their UnityEvent once, guarded by flags. Subclasses must call
 * InitConditions, from Awake or Start, before anything checks or activates them.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;

namespace PrilaVan
{
    [Serializable]
    public class FuncEvent
    {
        public GameObject Target;
        public string Script;
        public string Event;

        public Func<bool> Delegate;

        /// <summary>
        /// Resolves Script with Type.GetType and takes that component from Target. It then binds
        /// the first public instance method declared on that type whose name equals Event. If
        /// nothing matches, Delegate stays null.
        /// </summary>
        public void Init()
        {
            if (Target != null)
            {
                var type = Type.GetType(Script);
                var cpm = Target.GetComponent(type);
                var methods = type.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance);

                for (int i = 0; i < methods.Length; i++)
                {
                    if (methods[i].Name == Event)
                    {
                        // The method must take no parameters and return bool in order to bind as a
                        // Func<bool>.
                        Delegate = (Func<bool>)System.Delegate.CreateDelegate(typeof(Func<bool>), cpm, methods[i]);
                        break;
                    }
                }
            }
        }
    }


    public abstract class SimpleWaypoint : MonoBehaviour, IWaypointTask<Func<bool>>
    {
        [ShowDelegate("Condition", true, false)]
        public FuncEvent m_Condition;
        [ShowDelegate("ConditionFailed", true, false)]
        public FuncEvent m_ConditionFailed;

        /// <summary>
        /// OnDeactivation starts with an empty handler, while OnActivation gets its handler in
        /// InitConditions.
        /// </summary>
        public event WaypointEvent OnActivation;
        public event WaypointEvent OnDeactivation = () => { };
        public event WaypointEvent OnFailed;

        public UnityEvent m_OnActivation;
        public UnityEvent m_OnDeactivation;

        public Func<bool> Condition { get; set; }
        public Func<bool> FailedCondition { get; set; }
        [SerializeField, Tooltip("Check Conditions timer")]
        protected float m_Timer;
        [SerializeField]
        private WaypointSpeed m_Speed = WaypointSpeed.Full;
        [SerializeField]
        private bool m_SpeedPriority;

        [SerializeField, Tooltip("Special tasks for returning from whole mission")]
        private bool m_ImportantTask;

        /// <summary>
        /// Set on the first activation. Only SetActivateToFalse clears it, which lets
        /// m_OnActivation fire again.
        /// </summary>
        private bool m_IsActivated = false;

        /// <summary>
        /// Nothing in this class clears this flag, so m_OnDeactivation fires at most once per
        /// instance.
        /// </summary>
        private bool m_IsDeactivated = false;

        public abstract Transform Target();

        public abstract void Check(IData data);

        public virtual void SetCostilTarget(Transform target)
        {

        }

        public virtual void Acivate()
        {
            OnActivation();
        }

        public virtual void Deactivate()
        {
            OnDeactivation();
        }

        public virtual void Failed()
        {
            OnFailed();
        }

        public float Timer()
        {
            return m_Timer;
        }

        public WaypointSpeed Speed()
        {
            return m_Speed;
        }

        public bool SpeedPiority()
        {
            return m_SpeedPriority;
        }

        protected virtual void InitConditions()
        {
            m_Condition.Init();
            
            if (m_Condition.Target != null)
            {
                Condition = new Func<bool>(m_Condition.Delegate);
            }
            else
            {
                // With no condition object set, the check always passes.
                Condition = () => true;
            }

            m_ConditionFailed.Init();

            if (m_ConditionFailed.Target != null)
            {
                FailedCondition = new Func<bool>(m_ConditionFailed.Delegate);
            }
            else
            {
                // With no failure object set, the waypoint never fails.
                FailedCondition = () => false;
            }

            OnActivation += () =>
            {
                if (!m_IsActivated)
                {
                    m_IsActivated = true;
                    m_OnActivation.Invoke();
                }
            };

            OnDeactivation += () =>
            {
                if (!m_IsDeactivated)
                {
                    m_IsDeactivated = true;
                    m_OnDeactivation.Invoke();
                }
            };
        }

        public bool IsActivated()
        {
            return m_IsActivated;
        }

        public bool IsImportant()
        {
            return m_ImportantTask;
        }

        public void SetActivateToFalse()
        {
            m_IsActivated = false;
        }
    }
}
