namespace UserMessages
{
    /// <summary>
    /// Request for UIUserOfferMessage. Type selects which container is shown.
    /// </summary>
    [System.Serializable]
    public class UserOfferMessageUIParams : DefaultUserMessageUIParams
    {
        public TypeOffer Type;
        public ShowTypeOffer ShowType;
        public string ButtonAcceptMessage;
    }
}
