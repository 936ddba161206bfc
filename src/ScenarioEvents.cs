/// <summary>
/// Event handler shape taking a sender object and ActiveEventArgs.
/// </summary>
public delegate void ActiveEventHandler(object sender, ActiveEventArgs args);
