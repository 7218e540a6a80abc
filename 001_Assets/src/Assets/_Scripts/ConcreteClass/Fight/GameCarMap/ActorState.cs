// Whose car an event is about.
public enum ActorState
{
    /// <summary>
    /// This event concerns the player's own car.
    /// </summary>
    SELF,
}
