/*
 * Message kinds the dialog system can show; None matches no display route.
 */
using UnityEngine;

namespace UserDialogMessage
{
    public enum TypeUserMessage
    {
        None,
        Dialog,
        Hint,
        Offer
    }
}
