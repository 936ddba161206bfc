/*
 * Forwards Unity's renderer visibility callbacks to OnVisible, passing true when visible and false
 * when not.
 */
using System;
using UnityEngine;

namespace PrilaVan
{
    public class IsTargetVisible : MonoBehaviour
    {
        
        /// <summary>
        /// Starts as an empty lambda so it can be invoked without subscribers.
        /// </summary>
        public System.Action<bool> OnVisible = (b) => { };

        private static System.Action<bool> uz;

        private void OnBecameInvisible()
        {
            OnVisible(false);
        }
        private void OnBecameVisible()
        {
            Debug.LogError("fgjhfghfgh");
            OnVisible(true);
        }
    }
}
