// How a car is driven over the network.
public enum EGameCarNetType
{
    None,
    MainCharacter,
    MainCharacterRobot,
    OtherRobot,
    AI,
    Received,
}
