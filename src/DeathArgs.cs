/*
 * Event arguments carrying one DamageArgs in DeathInfo, null until assigned.
 */
using System;

    public class DeathArgs : EventArgs
    {
        public DamageArgs DeathInfo;
        public DeathArgs()
        {
        }
    }
