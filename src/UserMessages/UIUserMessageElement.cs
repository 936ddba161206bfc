/*
 * Base for a message panel tied to one TypeUserMessage; subclasses fill it in SetParameters and
 * call CallButtonStatus when a button is used.
 */
using System;
using UnityEngine;

namespace UserMessages
{
    /// <summary>
    /// A message panel of one TypeUserMessage. ButtonStatus reports the released button.
    /// </summary>
    public abstract class UIUserMessageElement : IPanelElementUI
    {
        [SerializeField] TypeUserMessage m_TypeMessage;

        public event Action<TypeUserMessage, TypeButton> ButtonStatus;

        public TypeUserMessage TypeMessage
        {
            get { return m_TypeMessage; }
            set { m_TypeMessage = value; }
        }

        public abstract bool SetParameters(DefaultUserMessageUIParams prmts);

        protected void CallButtonStatus(TypeButton type)
        {
            // The panel's message type is sent with the button, so one listener can serve many
            // panels.
            if (ButtonStatus != null)
                ButtonStatus(m_TypeMessage, type);
        }
    }
}
