/*
 * Helpers for a cutscene. Start clears police traffic and police controllers. The public steps
 * hide the black screen and play a dialog, arm the spawned cops and aim them at the player, enable
 * the bot after a delay, remove the bot, and raise EndCutscene.
 */
using UnityEngine;
using Tutorial;
using System;
using System.Collections;
using House;

namespace PrilaVan
{
    public class Mission4_CutScene : MonoBehaviour
    {
        [SerializeField]
        private SimplePrefabSpawner[] m_Cops;

        [SerializeField]
        private Transform m_Zed;

        [SerializeField]
        private IBotMission m_ZedIBot;

        private CharacterInfo[] ciCops;

        public static event Action EndCutscene;

        void Start()
        {
            FMPoliceTraffic.DespawnAll();
            FMPoliceController.AllDespawn();
        }

        public void SetOffBlackScreen()
        {
            BlackScreen.Instance.Hide(0.5f, null, false);
            MissionsDialogs.PlayDialog(2, 13, null, false);
        }

        public void PoliceAim()
        {
            // Each cop spawner must already have spawned, since its object's CharacterInfo is read
            // here.
            ciCops = new CharacterInfo[m_Cops.Length];

            for (int  i = 0; i < m_Cops.Length; i++)
            {
                ciCops[i] = m_Cops[i].GetObject().GetComponent<CharacterInfo>();
                CharacterHelper.GiveCharacterWeapon(ciCops[i].GO, WeaponsKinds.G_17, 1);

                ciCops[i].CombatControl.Target = Player.Info.TF;
                // Sets the aim input fully on while the player is the combat target.
                ciCops[i].CombatControl.InputData.Aim = 1.0f;
            }
        }

        public void GoZedGo()
        {
            StartCoroutine(DefferedZed());
        }

        private IEnumerator DefferedZed()
        {
            // The bot is enabled three seconds after GoZedGo is called. Disabling this object
            // before then stops the coroutine.
            yield return new WaitForSeconds(3.0f);

            m_ZedIBot.enabled = true;
        }

        public void DestroyZed()
        {
            if (m_Zed != null)
            {
                Destroy(m_Zed.gameObject);
            }
        }

        public void TheEnd()
        {
            // A static event with no default handler, hence the null check.
            if (EndCutscene != null)
            {
                EndCutscene();
            }
        }
    }
}
