using System;

/// <summary>
/// The state carried by an ActiveEventHandler event.
/// </summary>
public class ActiveEventArgs : EventArgs
{
    public bool Active;
}
