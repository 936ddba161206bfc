/*
 * Holds an offer's show type and message type, and passes Show to ShowModule with that message
 * type.
 */
namespace UserMessages
{
    public class OfferInfo
    {
        public ShowTypeOffer m_ShowType;
        public TypeUserMessage m_TypeMessage;
        public IShow ShowModule;

        public bool Show()
        {
            return ShowModule.Show(m_TypeMessage);
        }
    }
}
