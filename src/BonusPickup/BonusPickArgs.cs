using System;

namespace BonusPickup
{
    /// <summary>
    /// A listener sets Callback to true when it carried the bonus out.
    /// </summary>
    public class BonusPickArgs : EventArgs
    {
        public bool Callback;
    }
}
