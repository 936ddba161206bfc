/*
 * Event data for health and armor changes. Each setter stores its value and raises its flag. Reset
 * clears only the flags, so old values stay until overwritten and readers should check the flags
 * first.
 */
using System;

    public class LifeArgs : EventArgs
    {
        public bool ChangeHealth;
        public bool ChangeArmor;
        
        public ValueInfo Health;
        public ValueInfo Armor;
        
        public LifeArgs()
        {
        }
        
        public void SetHealth(ref ValueInfo health)
        {
            Health = health;
            ChangeHealth = true;
        }
        
        public void SetArmor(ref ValueInfo armor)
        {
            Armor = armor;
            ChangeArmor = true;
        }
        
        public void Reset()
        {
            ChangeHealth = ChangeArmor = false;
        }
    }
