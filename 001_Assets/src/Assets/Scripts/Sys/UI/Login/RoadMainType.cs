// Main type of the level the login screen loads.
public enum RoadMainType
{
    eMainType_Road = 12,    // the main scene's type, as UILogin and UILoadingProgress send it
}
