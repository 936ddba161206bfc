/*
 * Makes a character carried on a parent object shoot at police. Every half second it either
 * searches a LineSightLength sphere for a living police car or cop, or drops a target farther than
 * 100 or nearer than 5 units. Each frame it pins itself to its parent and turns only around its
 * local vertical axis toward the target, then sets the attack input. When the target dies it
 * counts car kills up to 3, plays a dialog at the third and searches again. It does nothing while
 * the player controls this character.
 */
using UnityEngine;

namespace PrilaVan
{
    public class ZedShootCops : MonoBehaviour
    {
        [SerializeField]
        private float m_LineSightLength = 50f;

        private Transform m_Transform;
        private CharacterInfo m_Character;
        private ILife m_LifeTransform;
        private Collider m_Collider;
        private Transform m_Parent;

        /// <summary>
        /// Paces searching and range checks to every 0.5 s.
        /// </summary>
        private MasterTimer m_Timer = new MasterTimer(0.5f, 0.5f, 1);

        Collider[] hitColliders = new Collider[50];

        public int Killed { get; set; }

        public float LineSightLength
        {
            get { return m_LineSightLength; }
            set { m_LineSightLength = value; }
        }

        public Transform FightTarget
        {
            get { return m_Character.CombatControl.Target; }
            set
            {
                // A character never targets itself.
                if (value == m_Transform)
                    return;
                if (value == null)
                {
                    m_Character.CombatControl.Target = null;
                    m_LifeTransform = null;
                    return;
                }
                var life = value.GetComponent<ILife>();
                if (life != null)
                {
                    m_Character.CombatControl.Target = value;
                    m_LifeTransform = life;
                }
                else
                {
                    m_LifeTransform = null;
                }
            }
        }

        private bool IsEnemy(Collider col)
        {
            var car = col.GetComponent<CarDetails>();
            if (car != null)
            {
                // Cars count as enemies by their Police flag, people by IsCop; anything else is
                // not an enemy.
                return car.Police;
            }
            var npc = col.GetComponent<NPC_HumanAI_Townspeople>();
            if (npc != null)
            {
                return npc.IsCop;
            }
            return false;
        }

        private void FindEnemy()
        {
            int size = Physics.OverlapSphereNonAlloc(m_Transform.position, LineSightLength, hitColliders);
            // A full buffer may mean results were cut off, so the query is redone with an
            // allocating call. The larger array is kept as the buffer for later searches.
            if (size >= hitColliders.Length)
            {
                hitColliders = Physics.OverlapSphere(m_Transform.position, LineSightLength);
                size = hitColliders.Length;
            }
            for (int i = 0; i < size; i++)
            {
                var life = hitColliders[i].GetComponent<ILife>();
                // The first living enemy in the returned order is taken.
                if (life != null && life.Lived && IsEnemy(hitColliders[i]))
                {
                    FightTarget = hitColliders[i].transform;
                    m_Collider = hitColliders[i];
                    break;
                }
            }
        }

        private void Awake()
        {
            m_Transform = transform;
            m_Parent = m_Transform.parent;
            m_Character = GetComponent<CharacterInfo>();
        }

        private void Update()
        {
            if (PlayerController.I.PlayerTarget == m_Character)
                return;

            m_Transform.localPosition = Vector3.zero;
            m_Transform.rotation = m_Parent.rotation;

            if (m_Timer != null && m_Timer.ImprovedTick())
            {

                if (FightTarget == null)
                {
                    FindEnemy();
                }
                else
                {
                    var sqrDist = Vector3.SqrMagnitude(m_Transform.position - FightTarget.position);
                    // Squared distances are compared: a target 120 away gives 14400 > 10000 and is
                    // dropped, as is one 4 away (16 < 25).
                    if (sqrDist > 100 * 100 || sqrDist < 5 * 5)
                    {
                        FightTarget = null;
                    }
                }
            }
            if (FightTarget != null)
            {
                if (!m_LifeTransform.Lived)
                {
                    // Only car targets are counted, and the count stops at 3.
                    if (Killed < 3)
                    {
                        if (FightTarget.GetComponent<CarDetails>() != null)
                        {
                            Killed++;
                        }
                        if (Killed == 3)
                        {
                            MissionsDialogs.PlayDialog(0, 9);
                        }
                    }
                    FightTarget = null;
                    FindEnemy();

                }
                else if (m_Character.IK.AimIK.AimTransform != null)
                {
                    m_Transform.LookAt(FightTarget);
                    // Only the yaw relative to the parent is kept: a local rotation of (10, 45, 3)
                    // becomes (0, 45, 0).
                    var angle = m_Transform.localRotation.eulerAngles;
                    angle.x = 0;
                    angle.z = 0;
                    m_Transform.localRotation = Quaternion.Euler(angle);
                    m_Character.CombatControl.InputData.Attack = 1;
                }
            }
        }
    }
}
