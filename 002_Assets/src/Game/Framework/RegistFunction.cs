/// <summary>
/// Event handler: takes the event argument; SendEvent ignores the returned object.
/// </summary>
public delegate object RegistFunction(object pSender = null);
