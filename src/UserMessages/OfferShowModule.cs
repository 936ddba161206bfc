/*
 * Implements IShow by keeping at most one DefaultUserMessageParams per TypeUserMessage and passing
 * the matching one to the ShowMessage delegate. Add replaces any entry of the same type and
 * returns this for chaining.
 */
using System;
using System.Collections.Generic;

namespace UserMessages
{
    public class OfferShowModule : IShow
    {
        List<DefaultUserMessageParams> m_MessagesParams = new List<DefaultUserMessageParams>(5);
        
        public Action<DefaultUserMessageParams> ShowMessage;
        
        private bool GetParams(TypeUserMessage type, out DefaultUserMessageParams prmts)
		{
            for (int a = m_MessagesParams.Count - 1; a >= 0; a--)
                if (m_MessagesParams[a].TypeMessage == type)
                {
                    prmts = m_MessagesParams[a];
                    // Add never stores null, so a match always yields true.
                    return prmts != null;
				}

            prmts = null;
            return false;
		}

        public bool Show(TypeUserMessage TypeMessage)
        {
            // False when no ShowMessage handler is set or no params are registered for the type.
            bool result = ShowMessage != null;
            DefaultUserMessageParams prmts;
            if (result)
			{
                result = GetParams(TypeMessage, out prmts);
                if (result)
                    ShowMessage(prmts);
            }

            return result;
        }

        public OfferShowModule Add(DefaultUserMessageParams prmts)
		{
            // Null params are ignored, and the builder is still returned for chaining.
            if (prmts == null)
                return this;

            var type = prmts.TypeMessage;
            for (int a = m_MessagesParams.Count - 1; a >= 0; a--)
                if (m_MessagesParams[a].TypeMessage == type)
				{
                    m_MessagesParams[a] = prmts;
                    return this;
				}

            m_MessagesParams.Add(prmts);
            return this;
		}
    }
}
