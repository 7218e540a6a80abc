// Sub type of the level the login screen loads.
public enum RoadSubType
{
    eSubType_Road,
}
