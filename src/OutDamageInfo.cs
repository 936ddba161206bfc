    /// <summary>
    /// Value record of a damage result: the incoming, received and receiver amounts, the armor and
    /// health parts, an armor-bypass flag, the source and the owner. Because it is a struct, its
    /// setters change only the copy they are called on.
    /// </summary>
    public struct OutDamageInfo
    {
        public float InDmg;
        public float ReceivedDmg;
        public float ReceiverDmg;
        public float DmgArmor;
        public float DmgHealth;
        public bool IgnoreArmor;

        public object Source;
        public IOwner Owner;

        public void SetObjects(object source, IOwner owner)
        {
            Source = source;
            Owner = owner;
        }

        public void SetDamage(float inDmg, float receivedDmg, float receiverDmg)
        {
            InDmg = inDmg;
            ReceivedDmg = receivedDmg;
            ReceiverDmg = receiverDmg;
        }
    }
