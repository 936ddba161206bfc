/*
 * Plain data for an offer message: type, show type, accept text and callbacks.
 */
using System;

namespace UserDialogMessage
{
    [System.Serializable]
    public class OfferParams
    {
        public TypeOffer Type;
        public ShowTypeOffer ShowType;
        public string ButtonAcceptMessage;
        public Action OnAccept;
        public Action OnCancel;
    }
}
