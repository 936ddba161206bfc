/*
 * Routes a display request by message type to one of three assignable callbacks, each with its own
 * preset parameters.
 */
using UnityEngine;

namespace UserDialogMessage
{
    public class OfferShowModule : IShow
    {
        /// <summary>
        /// Preset payloads, one per message type, sent unchanged on every Show.
        /// </summary>
        public UserHintMessageControllerParams m_HintMessageParams;
        public UserDialogMessageControllerParams m_DialogMessageParams;
        public OfferParams m_OfferMessageParams;

        public System.Action<UserHintMessageControllerParams> ShowHintMessage;
        public System.Action<OfferParams> ShowOfferMessage;
        public System.Action<UserDialogMessageControllerParams> ShowDialogMessage;

        public OfferShowModule()
        {
        }

        /// <summary>
        /// Returns whether a callback existed for the type. None, or a type whose callback is
        /// unset, returns false without showing anything. The stored parameter object is passed as
        /// it is, even when null.
        /// </summary>
        public bool Show(TypeUserMessage TypeMessage)
        {
            bool result = false;
            switch (TypeMessage)
            {
                case TypeUserMessage.Dialog:
                    result = ShowDialogMessage != null;
                    if (result)
                    {
                        ShowDialogMessage.Invoke(m_DialogMessageParams);
                    }
                    break;
                case TypeUserMessage.Hint:
                    result = ShowHintMessage != null;
                    if (result)
                    {
                        ShowHintMessage.Invoke(m_HintMessageParams);
                    }
                    break;
                case TypeUserMessage.Offer:
                    result = ShowOfferMessage != null;
                    if (result)
                    {
                        ShowOfferMessage.Invoke(m_OfferMessageParams);
                    }
                    break;
            }
            return result;
        }
    }
}
