/*
 * Binds an offer's message type to the module that displays it.
 */
namespace UserDialogMessage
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
