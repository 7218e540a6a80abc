// Main type of the level the login screen loads.
public enum RoadMainType
{
    eMainType_Road,
}
