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

        /// <summary>
        /// These ids must match the ids that the panel's buttons report. iCancel defaults to 0.
        /// </summary>
        [SerializeField] protected int iCancel;
        [SerializeField] protected int iAccept = 1;
        [SerializeField] protected int iExit = 2;

        public abstract bool SetParameters(DefaultUserMessageUIParams prmts);

        /// <summary>
        /// Only a release (state false) counts; a press is ignored. The panel hides before
        /// listeners run, so a listener may open it again.
        /// </summary>
        protected void OnClickButtonsExtraHelp(int id, bool state)
        {
            if (state)
                return;
            Active(false);
            // An id that matches none of the three ids is reported as Error.
            TypeButton type = TypeButton.Error;
            if (id == iAccept)
            {
                type = TypeButton.Accept;
            }
            else if (id == iCancel)
            {
                type = TypeButton.Cancel;
            }
            else if (id == iExit)
            {
                type = TypeButton.Exit;
            }
            CallButtonStatus(type);
        }

        protected void CallButtonStatus(TypeButton type)
        {
            if (ButtonStatus != null)
                ButtonStatus(m_TypeMessage, type);
        }
    }
}
